/*
 * Connects version V16 to its own serializer, parser, default settings, checker and report. Every
 * member V15 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V16Driver : Encs3mV2V15Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V16; }
        }

        /// <summary>
        /// Same 175192 bytes as V15, so the length alone does not tell V15 and V16 images apart;
        /// the version picks the serializer.
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 175192; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V16Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V16Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V16DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V16Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V16Report();
        }
    }
}

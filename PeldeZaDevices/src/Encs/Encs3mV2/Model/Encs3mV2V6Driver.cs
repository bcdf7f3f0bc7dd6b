
/*
 * Connects version V06 to its own serializer, parser, default settings, checker and report. Every
 * member V05 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V6Driver: Encs3mV2V5Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V06; }
        }

        public override int ConfigurationLength
        {
            // Same 109592 bytes as V05.
            get { return 109592; }
        }

        /// <summary>
        /// V06 keeps V05's length but has its own serializer and parser, so images of the same size
        /// are decoded by different classes depending on the version.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V6Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V6Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V6DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V6Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V6Report();
        }
    }
}

/*
 * Connects version V03 to its own serializer, parser, default settings, checker and report. Every
 * member V02 overrides is overridden again here, including the report, which gains a
 * version-specific class.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V3Driver:Encs3mV2V2Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V03; }
        }

        /// <summary>
        /// 408 bytes longer than V02 (97320 against 96912).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 97320; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V3Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V3Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V3DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V3Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V3Report();
        }
    }
}

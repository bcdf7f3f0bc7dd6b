/*
 * Connects version V18 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V17 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver and above.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V18Driver : Encs3mV3V17Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V18; }
        }

        /// <summary>
        /// 2048 bytes longer than V17 (696676 against 694628).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 696676; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V18Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V18Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V18DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V18Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V18Report();
        }
    }
}

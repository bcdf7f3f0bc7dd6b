/*
 * Connects version V17 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V16 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver and above.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V17Driver : Encs3mV3V16Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V17; }
        }

        /// <summary>
        /// 519436 bytes longer than V16 (694628 against 175192).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 694628; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V17Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V17Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V17DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V17Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V17Report();
        }
    }
}

/*
 * Connects version V19 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V18 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver and above.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V19Driver : Encs3mV3V18Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V19; }
        }

        /// <summary>
        /// Same 696676 bytes as V18; only the version tells the two layouts apart.
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 696676; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V19Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V19Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V19DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V19Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V19Report();
        }
    }
}

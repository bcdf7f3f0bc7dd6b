/*
 * Connects version V21 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V20 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver and above.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V21Driver : Encs3mV3V20Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V21; }
        }

        /// <summary>
        /// Same 697636 bytes as V20; only the version tells the two layouts apart.
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 697636; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V21Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V21Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V21DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V21Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V21Report();
        }
    }
}

/*
 * Connects version V20 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V19 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver and above.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V20Driver : Encs3mV3V19Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V20; }
        }

        /// <summary>
        /// 960 bytes longer than V19 (697636 against 696676).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 697636; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V20Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V20Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V20DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V20Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V20Report();
        }
    }
}

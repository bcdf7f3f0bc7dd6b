/*
 * Connects version V27 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V26 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver and above.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V27Driver : Encs3mV3V26Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V27; }
        }

        /// <summary>
        /// 9136 bytes shorter than V26 (761384 against 770520). This is the only step among these
        /// drivers where the configuration length shrinks.
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 761384; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V27Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V27Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V27DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V27Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V27Report();
        }
    }
}

/*
 * Connects version V22 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V21 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver and above.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V22Driver : Encs3mV3V21Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V22; }
        }

        /// <summary>
        /// 8192 bytes longer than V21 (705828 against 697636).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 705828; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V22Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V22Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V22DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V22Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V22Report();
        }
    }
}

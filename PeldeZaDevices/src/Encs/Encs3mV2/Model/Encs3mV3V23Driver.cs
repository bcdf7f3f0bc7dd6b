
/*
 * Connects version V23 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V22 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V23Driver : Encs3mV3V22Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V23; }
        }

        /// <summary>
        /// 64512 bytes longer than V22 (770340 against 705828).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 770340; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V23Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V23Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V23DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V23Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V23Report();
        }
    }
}

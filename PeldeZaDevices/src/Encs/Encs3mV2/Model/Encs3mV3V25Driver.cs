
/*
 * Connects version V25 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V24 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V25Driver : Encs3mV3V24Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V25; }
        }

        /// <summary>
        /// 128 bytes longer than V24 (770504 against 770376).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 770504; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V25Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V25Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V25DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V25Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V25Report();
        }
    }
}

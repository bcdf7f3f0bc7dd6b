
/*
 * Connects version V26 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V25 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V26Driver : Encs3mV3V25Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V26; }
        }

        /// <summary>
        /// 16 bytes longer than V25 (770520 against 770504).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 770520; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V26Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V26Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V26DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V26Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V26Report();
        }
    }
}

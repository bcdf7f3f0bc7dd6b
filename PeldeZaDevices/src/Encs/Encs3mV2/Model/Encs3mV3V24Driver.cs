
/*
 * Connects version V24 to its own Encs3mV3 serializer, parser, default settings, checker and
 * report. Every member V23 overrides is overridden again here, so what carries through comes from
 * Encs3mV3Driver.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V24Driver : Encs3mV3V23Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V24; }
        }

        /// <summary>
        /// 36 bytes longer than V23 (770376 against 770340).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 770376; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V24Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V24Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V24DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V24Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V24Report();
        }
    }
}

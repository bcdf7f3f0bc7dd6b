/*
 * Reuses all behaviour of the V16 driver and overrides only the version tag, the expected
 * configuration length of 175192 and the five factory methods. The serializer, parser, default
 * setting, checker and report used for V17 each come from their own V17 class.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V17Driver : Encs3mV2V16Driver
    {
        public override Encs3mV2Version Version => Encs3mV2Version.V17;

        public override int ConfigurationLength => 175192;

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V17Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V17Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V17DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V17Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V17Report();
        }
    }
}

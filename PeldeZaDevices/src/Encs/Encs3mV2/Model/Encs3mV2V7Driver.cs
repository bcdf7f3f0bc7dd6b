
/*
 * Connects version V07 to its own serializer, parser, default settings, checker and report. Every
 * member V06 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Driver for V07. It is the only version with the 144412-byte layout.
    /// </summary>
    public class Encs3mV2V7Driver : Encs3mV2V6Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V07; }
        }

        public override int ConfigurationLength
        {
            // 34820 bytes longer than V06 (144412 against 109592).
            get { return 144412; }
        }

        /// <summary>
        /// Each call returns a new serializer, and GetDeviceModel(byte[]) decodes images of the
        /// 144412-byte layout with it.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V7Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V7Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V7DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V7Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V7Report();
        }
    }
}

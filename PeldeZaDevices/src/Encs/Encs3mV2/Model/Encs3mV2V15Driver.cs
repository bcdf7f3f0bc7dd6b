/*
 * Connects version V15 to its own serializer, parser, default settings, checker and report, with a
 * 175192-byte configuration. Every member V14 overrides is overridden again here, so only the
 * shared Encs3mV2Driver methods carry through.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V15Driver : Encs3mV2V14Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V15; }
        }

        public override int ConfigurationLength
        {
            // 16384 bytes longer than V14 (175192 against 158808).
            get { return 175192; }
        }

        /// <summary>
        /// Each call returns a new V15 serializer, and GetDeviceModel(byte[]) decodes images with
        /// it.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V15Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V15Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V15DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V15Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V15Report();
        }
    }
}

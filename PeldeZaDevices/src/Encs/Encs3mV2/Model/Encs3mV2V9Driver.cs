/*
 * Connects version V09 to its own serializer, parser, default settings, checker and report. Every
 * member V08 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V9Driver : Encs3mV2V8Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V09; }
        }

        public override int ConfigurationLength
        {
            // Same 153624 bytes as V08 and V09: V07's sections and a 9216-byte coefficient block.
            get { return 153624; }
        }

        /// <summary>
        /// V09 shares V08's length but gets its own serializer and parser, so the version, not the
        /// size, decides which classes decode an image.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V9Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V9Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V9DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V9Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V9Report();
        }
    }
}

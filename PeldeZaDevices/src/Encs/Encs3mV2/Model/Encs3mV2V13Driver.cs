/*
 * Connects version V13, the last of the 156696-byte versions, to its own serializer, parser,
 * default settings, checker and report. Every member overridden in V12 is overridden again here.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V13Driver : Encs3mV2V12Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V13; }
        }

        public override int ConfigurationLength
        {
            // Same 156696 bytes as V10 to V12.
            get { return 156696; }
        }

        /// <summary>
        /// A new serializer is made for each call, and GetDeviceModel(byte[]) decodes V13 images
        /// with it.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V13Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V13Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V13DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V13Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V13Report();
        }
    }
}

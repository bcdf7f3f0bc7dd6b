/*
 * Connects version V10 to V10's serializer, parser, default settings, checker and report. Every
 * member V09 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V10Driver : Encs3mV2V9Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V10; }
        }

        public override int ConfigurationLength
        {
            // Same 156696 bytes as V10 to V13: groups of 108 bytes, 3072 more than V09.
            get { return 156696; }
        }

        /// <summary>
        /// Each factory call builds a new object, and the shared methods in Encs3mV2Driver reach
        /// these V10 classes only through these overrides.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V10Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V10Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V10DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V10Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V10Report();
        }
    }
}

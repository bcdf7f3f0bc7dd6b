/*
 * Connects version V12 to its own serializer, parser, default settings, checker and report. Every
 * member V11 overrides is replaced again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V12Driver : Encs3mV2V11Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V12; }
        }

        public override int ConfigurationLength
        {
            // 156696 is shared by V10 through V13, so the size alone cannot pick the version.
            get { return 156696; }
        }

        /// <summary>
        /// Each call returns a new object. GetDeviceViewModel and GetDefaultDeviceViewModel obtain
        /// the V12 parser and default settings through these overrides.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V12Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V12Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V12DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V12Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V12Report();
        }
    }
}

/*
 * Driver for V04, derived from V03. It replaces the serializer, parser, default setting, checker
 * and report with V04 ones and keeps the V01 initializer and error-code translator.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV04Driver : Encs3mEXV03Driver
    {
        public override Encs3mEXVersion Version { get => Encs3mEXVersion.V04; }

        /// <summary>
        /// This is the last version in the chain to keep the length of 692444; V05 raises it.
        /// </summary>
        public override int ConfigurationLength { get => 692444; }

        public override Encs3mEXSerializer CreateSettingsSerializer()
        {
            return new Encs3mEXV04Serializer();
        }

        public override Encs3mEXParser CreateSettingsParser()
        {
            return new Encs3mEXV04Parser();
        }

        public override Encs3mEXDefaultSetting CreateDefaultSetting()
        {
            return new Encs3mEXV04DefaultSetting();
        }

        public override Encs3mEXChecker CreateSettingsChecker()
        {
            return new Encs3mEXV04Checker();
        }

        public override Encs3mEXReport CreateSettingsReport()
        {
            return new Encs3mEXV04Report();
        }
    }
}

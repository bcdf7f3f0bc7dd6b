/*
 * Driver for V07, derived from V06, with a V07 serializer, parser, default setting, checker and
 * report; the initializer and error-code translator come from V01.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV07Driver : Encs3mEXV06Driver
    {
        public override Encs3mEXVersion Version { get => Encs3mEXVersion.V07; }

        /// <summary>
        /// 729532 is 9136 less than the V06 length, so the lengths do not rise with every version.
        /// </summary>
        public override int ConfigurationLength { get => 729532; }

        public override Encs3mEXSerializer CreateSettingsSerializer()
        {
            return new Encs3mEXV07Serializer();
        }

        public override Encs3mEXParser CreateSettingsParser()
        {
            return new Encs3mEXV07Parser();
        }

        public override Encs3mEXDefaultSetting CreateDefaultSetting()
        {
            return new Encs3mEXV07DefaultSetting();
        }

        public override Encs3mEXChecker CreateSettingsChecker()
        {
            return new Encs3mEXV07Checker();
        }

        public override Encs3mEXReport CreateSettingsReport()
        {
            return new Encs3mEXV07Report();
        }
    }
}

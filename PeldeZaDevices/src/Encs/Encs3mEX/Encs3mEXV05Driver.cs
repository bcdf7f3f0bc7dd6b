/*
 * Driver for V05, derived from V04, supplying a V05 serializer, parser, default setting, checker
 * and report; the initializer and error-code translator stay those of V01.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV05Driver : Encs3mEXV04Driver
    {
        public override Encs3mEXVersion Version { get => Encs3mEXVersion.V05; }

        /// <summary>
        /// This is the first length change in the chain: 697668 is 5224 more than the 692444 of V01
        /// to V04.
        /// </summary>
        public override int ConfigurationLength { get => 697668; }

        public override Encs3mEXSerializer CreateSettingsSerializer()
        {
            return new Encs3mEXV05Serializer();
        }

        public override Encs3mEXParser CreateSettingsParser()
        {
            return new Encs3mEXV05Parser();
        }

        public override Encs3mEXDefaultSetting CreateDefaultSetting()
        {
            return new Encs3mEXV05DefaultSetting();
        }

        public override Encs3mEXChecker CreateSettingsChecker()
        {
            return new Encs3mEXV05Checker();
        }

        public override Encs3mEXReport CreateSettingsReport()
        {
            return new Encs3mEXV05Report();
        }
    }
}

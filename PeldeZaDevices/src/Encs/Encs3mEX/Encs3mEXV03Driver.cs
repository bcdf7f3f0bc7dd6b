/*
 * Driver for V03, derived from V02, with its own serializer, parser, default setting, checker and
 * report; the initializer and error-code translator still come from V01 through the chain of base
 * classes.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// GetDriver and CreateDriver return this class for Encs3mEXVersion.V03.
    /// </summary>
    public class Encs3mEXV03Driver : Encs3mEXV02Driver
    {
        public override Encs3mEXVersion Version { get => Encs3mEXVersion.V03; }

        public override int ConfigurationLength { get => 692444; }

        public override Encs3mEXSerializer CreateSettingsSerializer()
        {
            return new Encs3mEXV03Serializer();
        }

        public override Encs3mEXParser CreateSettingsParser()
        {
            return new Encs3mEXV03Parser();
        }

        public override Encs3mEXDefaultSetting CreateDefaultSetting()
        {
            return new Encs3mEXV03DefaultSetting();
        }

        public override Encs3mEXChecker CreateSettingsChecker()
        {
            return new Encs3mEXV03Checker();
        }

        public override Encs3mEXReport CreateSettingsReport()
        {
            return new Encs3mEXV03Report();
        }
    }
}

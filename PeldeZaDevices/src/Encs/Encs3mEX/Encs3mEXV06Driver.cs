/*
 * Driver for V06, derived from V05; its five per-version factories return V06 objects, and the
 * initializer and error-code translator are still inherited from V01.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// CreateDriver maps Encs3mEXVersion.V06 to this class.
    /// </summary>
    public class Encs3mEXV06Driver : Encs3mEXV05Driver
    {
        public override Encs3mEXVersion Version { get => Encs3mEXVersion.V06; }

        /// <summary>
        /// 738668 is 41000 more than the V05 length.
        /// </summary>
        public override int ConfigurationLength { get => 738668; }

        public override Encs3mEXSerializer CreateSettingsSerializer()
        {
            return new Encs3mEXV06Serializer();
        }

        public override Encs3mEXParser CreateSettingsParser()
        {
            return new Encs3mEXV06Parser();
        }

        public override Encs3mEXDefaultSetting CreateDefaultSetting()
        {
            return new Encs3mEXV06DefaultSetting();
        }

        public override Encs3mEXChecker CreateSettingsChecker()
        {
            return new Encs3mEXV06Checker();
        }

        public override Encs3mEXReport CreateSettingsReport()
        {
            return new Encs3mEXV06Report();
        }
    }
}

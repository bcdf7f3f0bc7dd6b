using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.Report;
using PeldeZa.Devices.Bkv.Initializer;

namespace PeldeZa.Devices.Bkv
{
    /// <summary>
    /// V02 driver: every factory here returns a V02 component, so the whole chain uses the same
    /// 752-byte layout (the V01 one with a second LAN and the PTP block).
    /// </summary>
    public class BkvV02Driver : BkvV01Driver
    {
        public override BkvVersion Version => BkvVersion.V02;

        /// <summary>
        /// Byte size of the V02 settings image: the 752-byte layout and the unit's 4-byte closing
        /// word, as the factory records end. Derived drivers override this whenever their layout
        /// grows.
        /// </summary>
        public override int ConfigurationLength => 756;

        /// <summary>
        /// Derived drivers that do not override this method inherit this initializer as well.
        /// </summary>
        public override BkvInitializer CreateSettingsInitializer()
        {
            return new BkvV2Initializer();
        }
        public override BkvBinarySerializer CreateSettingsSerializer()
        {
            return new BkvV02Serializer();
        }
        public override BkvParser CreateSettingsParser()
        {
            return new BkvV02Parser();
        }
        public override BkvDefaultSetting CreateDefaultSetting()
        {
            return new BkvV02DefaultSetting();
        }
        public override BkvReport CreateSettingsReport()
        {
            return new BkvV02Report();
        }
    }
}

using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.Report;

namespace PeldeZa.Devices.Bkv
{
    /// <summary>
    /// V03 keeps the V02 initializer but replaces the serializer, parser, defaults and report. All
    /// of these must agree with the 752-byte layout.
    /// </summary>
    public class BkvV03Driver : BkvV02Driver
    {
        public override BkvVersion Version => BkvVersion.V03;

        /// <summary>
        /// Byte size of the V03 settings image: what BkvV03Serializer writes (752 bytes) and the
        /// unit's 4-byte closing word, as BkvV03DefaultSetting holds it.
        /// </summary>
        public override int ConfigurationLength => 756;

        public override BkvBinarySerializer CreateSettingsSerializer()
        {
            return new BkvV03Serializer();
        }
        public override BkvParser CreateSettingsParser()
        {
            return new BkvV03Parser();
        }
        public override BkvDefaultSetting CreateDefaultSetting()
        {
            return new BkvV03DefaultSetting();
        }
        public override BkvReport CreateSettingsReport()
        {
            return new BkvV03Report();
        }
    }
}

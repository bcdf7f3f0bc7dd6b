using PeldeZa.Devices.Bkv.Initializer;
using PeldeZa.Devices.Bkv.Model;

namespace PeldeZa.Devices.Bkv
{
    /// <summary>
    /// V04 keeps the V03 parser and report. Its layout is the V03 one plus the debug GPS block
    /// (6 bytes) after a Global104 block that lost its 2 filler bytes, so it is 4 bytes longer.
    /// </summary>
    public class BkvV04Driver : BkvV03Driver
    {
        public override BkvVersion Version => BkvVersion.V04;

        public override int ConfigurationLength => 760;

        public override BkvInitializer CreateSettingsInitializer()
        {
            return new BkvV4Initializer();
        }
        public override BkvBinarySerializer CreateSettingsSerializer()
        {
            return new BkvV04Serializer();
        }
        public override BkvDefaultSetting CreateDefaultSetting()
        {
            return new BkvV04DefaultSetting();
        }
    }
}

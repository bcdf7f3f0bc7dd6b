/*
 * Ties firmware version V03 to its own serializer, parser, default-setting and report classes.
 * CreateSettingsInitializer is not overridden, so V03 builds its model with the BkvV2Initializer
 * inherited from BkvV2Driver. The configuration length is the same as V02's.
 */
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.Report;
using PeldeZa.Devices.Bkv.ViewModel;

namespace PeldeZa.Devices.Bkv
{
    public class BkvV3Driver : BkvV2Driver
    {
        public override BkvVersion Version => BkvVersion.V03;
      
        public override int ConfigurationLength => 756;

        public override BkvBinarySerializer CreateSettingsSerializer()
        {
            return new BkvV3Serializer();
        }

        public override BkvParser CreateSettingsParser()
        {
            return new BkvV3Parser();
        }
        
        public override BkvDefaultSetting CreateDefaultSetting()
        {
            return new BkvV3DefaultSetting();
        }
        
        public override BkvReport CreateSettingsReport()
        {
            return new BkvV3Report();
        }
    }
}

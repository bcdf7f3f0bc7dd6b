/*
 * Ties firmware version V02 to its own initializer, serializer, parser, default-setting and report
 * classes by overriding the factory methods inherited from BkvV1Driver. Anything not overridden
 * keeps the V1 behavior. Callers get a matched set of version-specific helpers by calling these
 * factories instead of constructing the classes directly.
 */
using EncsCommon.Interfaces.InterfaceIPort;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.Report;

namespace PeldeZa.Devices.Bkv
{
    public class BkvV2Driver : BkvV1Driver
    {
        public override BkvVersion Version => BkvVersion.V02;
      
        /// <summary>
        /// The configuration length for V02; BkvV3Driver reports the same value.
        /// </summary>
        public override int ConfigurationLength => 756;
        
        public override BkvInitializer CreateSettingsInitializer()
        {
            return new BkvV2Initializer();
        }

        public override BkvBinarySerializer CreateSettingsSerializer()
        {
            return new BkvV2Serializer();
        }

        public override BkvParser CreateSettingsParser()
        {
            return new BkvV2Parser();
        }
        
        public override BkvDefaultSetting CreateDefaultSetting()
        {
            return new BkvV2DefaultSetting();
        }
        
        public override BkvReport CreateSettingsReport()
        {
            return new BkvV2Report();
        }
    }
}

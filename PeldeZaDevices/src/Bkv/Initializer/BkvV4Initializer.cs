using PeldeZa.Devices.Bkv.Model;

namespace PeldeZa.Devices.Bkv.Initializer
{
    /// <summary>
    /// V4 uses the V2 defaults and adds the debug GPS address that the V04 image carries
    /// (0.0.0.0; the debug GPS output is off).
    /// </summary>
    public class BkvV4Initializer : BkvV2Initializer
    {
        public override BkvModel Init()
        {
            var model = base.Init();
            model.DebugGPS_IP = new IpAddress2(new byte[4]);
            return model;
        }
    }
}

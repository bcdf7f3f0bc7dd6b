using System.Collections.Generic;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Bkv
{
    /// <summary>
    /// V04 has no factory records of its own: its defaults are the V03 factory image, read by the
    /// V03 serializer and written by the V04 serializer as a firmware 4 image (debug GPS address
    /// 0.0.0.0, no fixed coordinates).
    /// </summary>
    public class BkvV04DefaultSetting : BkvV03DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            var hex = new HexFile(base.GetDefaultSetting());
            var model = new BkvV03Serializer().Deserialize(hex.GetBytes());
            model.deviceInfo.version.ver_proshivka = (uint)BkvVersion.V04;
            model.DebugGPS_IP = new IpAddress2(new byte[4]);
            return GetHexLines(new BkvV04Serializer().Serialize(model));
        }
    }
}

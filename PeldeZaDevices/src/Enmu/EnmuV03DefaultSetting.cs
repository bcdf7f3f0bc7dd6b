using System.Collections.Generic;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Default settings of V03: the V01 defaults in the V03 layout (see EnmuDefaultSetting).
    /// </summary>
    public class EnmuV03DefaultSetting : EnmuDefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return GetDefaultSetting(EnmuVersion.V03);
        }
    }
}

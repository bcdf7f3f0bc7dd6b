using System.Collections.Generic;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Default settings of V06: the V01 defaults in the V06 layout (see EnmuDefaultSetting).
    /// </summary>
    public class EnmuV06DefaultSetting : EnmuDefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return GetDefaultSetting(EnmuVersion.V06);
        }
    }
}

using System.Collections.Generic;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Default settings of V04: the V01 defaults in the V04 layout (see EnmuDefaultSetting).
    /// </summary>
    public class EnmuV04DefaultSetting : EnmuDefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return GetDefaultSetting(EnmuVersion.V04);
        }
    }
}

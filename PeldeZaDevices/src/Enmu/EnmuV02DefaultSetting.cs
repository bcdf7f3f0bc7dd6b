using System.Collections.Generic;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Default settings of V02: the V01 defaults in the V02 layout (see EnmuDefaultSetting).
    /// </summary>
    public class EnmuV02DefaultSetting : EnmuDefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return GetDefaultSetting(EnmuVersion.V02);
        }
    }
}

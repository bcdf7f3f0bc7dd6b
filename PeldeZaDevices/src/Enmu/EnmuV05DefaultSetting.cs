using System.Collections.Generic;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Default settings of V05: the V01 defaults in the V05 layout (see EnmuDefaultSetting).
    /// </summary>
    public class EnmuV05DefaultSetting : EnmuDefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return GetDefaultSetting(EnmuVersion.V05);
        }
    }
}

using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Default configuration of a version as Intel HEX lines; each version's class returns its
    /// own image.
    /// </summary>
    public abstract class Encs3mV2DefaultSetting
    {
        public abstract List<string> GetDefaultSetting();
    }
}

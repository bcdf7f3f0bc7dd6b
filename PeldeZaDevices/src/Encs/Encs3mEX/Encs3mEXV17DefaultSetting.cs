using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V17: the initializer's model written by the V17 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV17DefaultSetting : Encs3mEXV16DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V17;
    }
}

using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V16: the initializer's model written by the V16 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV16DefaultSetting : Encs3mEXV15DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V16;
    }
}

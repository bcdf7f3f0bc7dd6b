using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V07: the initializer's model written by the V07 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV07DefaultSetting : Encs3mEXV06DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V07;
    }
}

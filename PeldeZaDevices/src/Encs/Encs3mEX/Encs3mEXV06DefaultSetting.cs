using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V06: the initializer's model written by the V06 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV06DefaultSetting : Encs3mEXV05DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V06;
    }
}

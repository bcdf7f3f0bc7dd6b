using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V04: the initializer's model written by the V04 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV04DefaultSetting : Encs3mEXV03DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V04;
    }
}

using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V03: the initializer's model written by the V03 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV03DefaultSetting : Encs3mEXV02DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V03;
    }
}

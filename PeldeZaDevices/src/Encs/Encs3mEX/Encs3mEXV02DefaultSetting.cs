using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V02: the initializer's model written by the V02 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV02DefaultSetting : Encs3mEXV01DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V02;
    }
}

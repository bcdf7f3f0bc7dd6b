using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V01: the initializer's model written by the V01 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV01DefaultSetting : Encs3mEXDefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V01;
    }
}

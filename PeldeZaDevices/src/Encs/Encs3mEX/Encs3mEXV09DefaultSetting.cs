using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V09: the initializer's model written by the V09 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV09DefaultSetting : Encs3mEXV07DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V09;
    }
}

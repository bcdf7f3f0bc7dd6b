using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V05: the initializer's model written by the V05 serializer (see
    /// Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV05DefaultSetting : Encs3mEXV04DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V05;
    }
}

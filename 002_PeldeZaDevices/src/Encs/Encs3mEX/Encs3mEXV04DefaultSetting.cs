using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V04: the blank V04 image (see Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV04DefaultSetting : Encs3mEXV03DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V04;
    }
}

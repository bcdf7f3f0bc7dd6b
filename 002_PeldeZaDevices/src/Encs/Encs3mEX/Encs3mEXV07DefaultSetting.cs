using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V07: the blank V07 image (see Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV07DefaultSetting : Encs3mEXV06DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V07;
    }
}

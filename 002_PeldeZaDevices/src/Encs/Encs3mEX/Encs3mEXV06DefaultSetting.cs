using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of V06: the blank V06 image (see Encs3mEXDefaultSetting).
    /// </summary>
    public class Encs3mEXV06DefaultSetting : Encs3mEXV05DefaultSetting
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V06;
    }
}

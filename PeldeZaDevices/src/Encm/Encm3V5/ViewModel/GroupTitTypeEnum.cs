using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Explicit values 0 to 2; the labels are lowercase type words, not the member names.
    /// </summary>
    public enum GroupTitTypeEnum
    {
        // Величины, присоединенные к группе кодов опроса, имеют данные:
        // целого типа: 1,2 или 4 байт
        [Description("short")]
        tit_short = 0,
        // целого типа длиной 8 байт
        [Description("long")]
        tit_long = 1,
        // с плавающей запятой
        [Description("float")]
        tit_float = 2,

        // Float values under the names the feature lists use.
        Float = tit_float,
        ShortFloat = tit_float,
    }
}

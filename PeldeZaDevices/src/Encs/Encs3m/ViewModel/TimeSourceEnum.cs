/*
 * Time sources IEC101_104 0 and GPS 1; GPS takes the key GnssGtModule, not GNSS.
 */
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public enum TimeSourceEnum
    {
        [LocalizableDescription("Iec101Or104", typeof(Localization))]
        IEC101_104 = 0,
        [LocalizableDescription("GnssGtModule", typeof(Localization))]
        GPS = 1
    }
}

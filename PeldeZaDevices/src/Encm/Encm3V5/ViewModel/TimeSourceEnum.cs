/*
 * Time sources IEC101_104 0 and GPS 1; GPS is described by the key GNSS.
 */
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum TimeSourceEnum
    {
        [LocalizableDescription("Iec101Or104", typeof(Localization))]
        IEC101_104 = 0,
        [LocalizableDescription("GNSS", typeof(Localization))]
        GPS = 1
    }
}

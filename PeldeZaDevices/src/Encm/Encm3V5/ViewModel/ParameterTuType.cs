/*
 * Single 0 and Double 1; both carry the same Tu localization key, so their descriptions match.
 */
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ParameterTuType
    {
        [LocalizableDescription("Tu", typeof(Localization))]
        Single = 0,
        [LocalizableDescription("Tu", typeof(Localization))]
        Double = 1
    }
}

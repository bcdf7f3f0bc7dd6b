/*
 * Parameter types Tu 0, Ts 1 and Ti 2 with Localization keys; the Encm3V5 ParameterTypeEnum
 * numbers them Ts 0, Ti 1 and Tu 2, so raw codes do not carry over.
 */
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public enum ParameterTypeEnum
    {
        [LocalizableDescription("Tu", typeof(Localization))]
        Tu = 0,
        [LocalizableDescription("Ts", typeof(Localization))]
        Ts = 1,
        [LocalizableDescription("Ti", typeof(Localization))]
        Ti = 2
    }
}

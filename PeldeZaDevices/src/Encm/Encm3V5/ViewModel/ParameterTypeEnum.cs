/*
 * Parameter types coded 0 to 5, each described by a Localization key.
 */
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ParameterTypeEnum
    {
        [LocalizableDescription("Ts", typeof(Localization))]
        Ts = 0,
        [LocalizableDescription("Ti", typeof(Localization))]
        Ti = 1,
        [LocalizableDescription("Tu", typeof(Localization))]
        Tu = 2,
        /// <summary>
        /// Keys may differ from member names: Sp uses SetPoint and TsOprosa uses TsState.
        /// </summary>
        [LocalizableDescription("SetPoint", typeof(Localization))]
        Sp = 3,
        [LocalizableDescription("TsState", typeof(Localization))]
        TsOprosa = 4,
        /// <summary>
        /// All is 5, after every single type.
        /// </summary>
        [LocalizableDescription("All", typeof(Localization))]
        All = 5 // в этом списке
    }
}

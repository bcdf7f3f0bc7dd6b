using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Label keys differ from member names (DoubleTs uses DoublePointInd, IntegrSumm uses
    /// IntegralValue), so search by key, not by member.
    /// </summary>
    public enum GroupTypeEnum
    {        
        [LocalizableDescription("Ts", typeof(Localization))]
        Ts = 0,
        [LocalizableDescription("DoublePointInd", typeof(Localization))]
        DoubleTs = 1,
        [LocalizableDescription("DiscreteInformation", typeof(Localization))]
        DiscreteInformation = 2,
        [LocalizableDescription("ScaleValue", typeof(Localization))]
        ScalableSumm = 3,
        [LocalizableDescription("IntegralValue", typeof(Localization))]
        IntegrSumm = 4,
        [LocalizableDescription("Bitstring32", typeof(Localization))]
        Bitstring32 = 5,

        // Names of the same codes used by the parsers: a double-point group, and the integral
        // groups that carry a TI type.
        DoublePos = DoubleTs,
        ModTit = IntegrSumm,
        Condition = IntegrSumm,
    }
}

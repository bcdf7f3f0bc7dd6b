/*
 * Enums for the Encm3V5 view model: parameter kinds, polled device types and time source.
 */
using EnsCommon;
using PeldeZa.Properties;
using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum EncsParameterType
    {
        [LocalizableDescription("Tu", typeof(Localization))]
        Tu,
        [LocalizableDescription("Ts", typeof(Localization))]
        Ts,
        [LocalizableDescription("TsState", typeof(Localization))]
        TsOprosa,
        [LocalizableDescription("Ti", typeof(Localization))]
        Ti,
        [LocalizableDescription("All", typeof(Localization))]
        All,
        /// <summary>
        /// Sp uses a fixed Description string, not a Localization key like the other members.
        /// </summary>
        [Description("Уставка")]
        Sp
    }

    /// <summary>
    /// No attributes; values are implicit, from Iec101Ied = 0 to Ce6850m = 27, so inserting a
    /// member shifts every later one.
    /// </summary>
    public enum EncsTypePoolingDevice
    {
        Iec101Ied,

        Ipc3,

        Ipc17,

        Ms1202,

        Mercury,

        Set,

        Aet,

        Ms1220,

        Ms1218,

        Ms1210,

        Ms1201,

        Enip,

        Enmv,

        ModbusIed,

        A1800,

        Avr,

        Goose,

        Bzp0203,

        Bzp01,

        AbbEkip,
        
        GrandElectro,

        Iec103Ied,

        Sirius,

        Internal,

        Sepam,

        Bmrz,

        SumInternal,

        Ce6850m

    }

    public enum TimeSource
    {
        [LocalizableDescription("Iec101Or104", typeof(Localization))]
        IEC101_104,
        [LocalizableDescription("GlonassGpsGtModule", typeof(Localization))]
        GPS
    }
}

/*
 * Defines the option sets for Encs3mEX device settings: socket role, LAN port, kadr number,
 * parameter kind, polled protocol, polled device and time source. Most members carry a caption
 * attribute, either a fixed System.ComponentModel Description text or a
 * LocalizableDescriptionAttribute that takes a key and the Localization resource type. Members
 * with no explicit value are numbered from 0 in declaration order, so inserting one mid-list
 * shifts every later number.
 */
using System.ComponentModel;
using PeldeZa.Properties;
using EnsCommon;
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable InconsistentNaming

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    //Socket state      
    public enum EncsSocketState
    {
        [LocalizableDescriptionAttribute("Server", typeof(Localization))]
        Server,

        [LocalizableDescriptionAttribute("Client", typeof(Localization))]
        Client
    }

    public enum EncsLanPort
    {
        /// <summary>
        /// The only member, so Lan1 (0) is also the default value of this type.
        /// </summary>
        [Description("LAN-1")] Lan1,
    }

    //kadr channel
    public enum EncsKadrType
    {
        /// <summary>
        /// Each value equals its caption number, so (int)Kadr13 is 13; numbers such as 2 or 16 are
        /// not defined here, and casting them gives an unnamed value.
        /// </summary>
        [Description("1")] Kadr1 = 1,
        [Description("3")] Kadr3 = 3,
        [Description("5")] Kadr5 = 5,
        [Description("7")] Kadr7 = 7,
        [Description("9")] Kadr9 = 9,
        [Description("11")] Kadr11 = 11,
        [Description("13")] Kadr13 = 13,
        [Description("15")] Kadr15 = 15,

        [Description("30")] Kadr30 = 30,
        [Description("31")] Kadr31 = 31,
        [Description("32")] Kadr32 = 32,
        [Description("33")] Kadr33 = 33,
        [Description("34")] Kadr34 = 34,

        [Description("35")] Kadr35 = 35,

        [Description("36")] Kadr36 = 36,
        [Description("37")] Kadr37 = 37,
    }

    //data type     
    public enum EncsParameterType
    {
        [LocalizableDescriptionAttribute("Tu", typeof(Localization))]
        Tu,

        [LocalizableDescriptionAttribute("Ts", typeof(Localization))]
        Ts,

        [LocalizableDescriptionAttribute("TsState", typeof(Localization))]
        TsOprosa,

        [LocalizableDescriptionAttribute("Ti", typeof(Localization))]
        Ti,

        [LocalizableDescriptionAttribute("All", typeof(Localization))]
        All,

        /// <summary>
        /// Takes its text from a plain Description string rather than a Localization key; numbered
        /// 5 after Tu 0 through All 4.
        /// </summary>
        [Description("Уставка")] Sp,
    }

    //pooling
    //protocols
    public enum EncsTypePoolingProtocol
    {
        /// <summary>
        /// None is 0, so a default-initialized value means no protocol.
        /// </summary>
        None,
        IEC101,
        FT3,
        MODBUS,
        A1800,
        GOOSE,
        IEC104,
        IEC103,
    }

    //devices
    public enum EncsTypePoolingDevice
    {
        /// <summary>
        /// Numbered 0 to 24 in this order, e.g. Ipc3 is 1, ModbusIed is 13 and Bmrz is 24.
        /// </summary>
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
        Sepam,
        Bmrz,
    }

    //Time source
    public enum TimeSource
    {
        [LocalizableDescriptionAttribute("Iec101Or104", typeof(Localization))]
        IEC101_104,

        [LocalizableDescriptionAttribute("GlonassGpsGtModule", typeof(Localization))]
        GPS,
    }
}

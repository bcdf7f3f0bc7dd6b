/*
 * Defines the option sets for Encs3mV2 device settings: channel protocol, interface, parity,
 * direction, socket role, LAN port, kadr number, group and parameter kinds, integral group width,
 * group polling algorithm, polled protocol, polled device and time source. Compared with the
 * Encs3mEX sets it adds Lan2, CE850M, SumInternal and Ce6850m, each after the members it shares
 * with them. Because the additions come last, the shared members keep the same numbers in both
 * namespaces.
 */
using System.ComponentModel;
using PeldeZa.Properties;
using EnsCommon;
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable InconsistentNaming

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    //protocols
    public enum EncsChannelProtocol
    {
        [LocalizableDescriptionAttribute("Iec101Iec104", typeof(Localization))]
        IEC_101_104,

        [Description("Modbus, TcpModbus")] Modbus,

        [LocalizableDescriptionAttribute("ThroughMode", typeof(Localization))]
        ThroughMode,

        [Description("Iec 61850 (MMS)")] Iec_61850_MMS,

        [LocalizableDescriptionAttribute("Iec104Master", typeof(Localization))]
        Iec_104_Master = 3,

        [Description("TCP Modbus Master")] TcpModbus_Master,
    }

    //interfaces
    public enum EncsChannelInterface
    {
        /// <summary>
        /// Ethernet is 0 and None is 2, so a default-initialized value is Ethernet, not None.
        /// </summary>
        [Description("Ethernet")] Ethernet,
        [Description("Uart")] Uart,
        [Description("None")] None,
    }

    //uart parity
    public enum DeviceParity
    {
        /// <summary>
        /// Numbered None 0, Even 1, Odd 2.
        /// </summary>
        [Description("None")] None,
        [Description("Even")] Even,
        [Description("Odd")] Odd,
    }
    
    //channels direction
    public enum EncsChannelDirection
    {
        /// <summary>
        /// Up is 0 and therefore the default direction.
        /// </summary>
        [Description("Up")] Up,
        [Description("Down")] Down,
    }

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
        [Description("LAN-1")] Lan1,
        /// <summary>
        /// Lan2 is 1, following Lan1 at 0.
        /// </summary>
        [Description("LAN-2")] Lan2,
    }

    //kadr channel
    public enum EncsKadrType
    {
        /// <summary>
        /// Values match the caption numbers, e.g. Kadr30 is 30; numbers between listed members have
        /// no name.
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

    //data group type                                               
    public enum EncsGroupType
    {
        [LocalizableDescriptionAttribute("Ts", typeof(Localization))]
        Ts,

        /// <summary>
        /// Sitting at 1, DoubleTs moves DiscreteInformation to 2, ScalableSumm to 3, IntegrSumm to
        /// 4 and Bitstring32 to 5.
        /// </summary>
        [LocalizableDescriptionAttribute("DoublePointInd", typeof(Localization))]
        DoubleTs,

        [LocalizableDescriptionAttribute("DiscreteInformation", typeof(Localization))]
        DiscreteInformation,

        [LocalizableDescriptionAttribute("ScaleValue", typeof(Localization))]
        ScalableSumm,

        [LocalizableDescriptionAttribute("IntegralValue", typeof(Localization))]
        IntegrSumm,

        [LocalizableDescriptionAttribute("Bitstring32", typeof(Localization))]
        Bitstring32,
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
        /// Fixed Description text instead of a Localization key; value 5.
        /// </summary>
        [Description("Уставка")] Sp,
    }

    public enum EncsGroupTiiType
    {
        /// <summary>
        /// Numbered tii_short 0, tii_long 1, tii_float 2.
        /// </summary>
        [Description("short")] tii_short,
        [Description("long")] tii_long,
        [Description("float")] tii_float
    }

    //Адаптивная 
    //Периодическая
    //Фоновая
    //Команда 100(Запрос)
    //Команда 101(Запрос счетчиков)
    public enum EncsGroupsTypeAlgoritms
    {
        /// <summary>
        /// Numbered Adaptive 0 through Command101 4 in this order.
        /// </summary>
        Adaptive,
        Periodic,
        Background,
        Command100,
        Command101,
    }

    //pooling
    //protocols
    public enum EncsTypePoolingProtocol
    {
        None,
        IEC101,
        FT3,
        MODBUS,
        A1800,
        GOOSE,
        IEC104,
        IEC103,
        /// <summary>
        /// CE850M is 8, after IEC103 at 7, so the other protocol numbers match the Encs3mEX set.
        /// </summary>
        CE850M,
    }

    //devices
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

        Sepam,
        Bmrz,
        /// <summary>
        /// SumInternal is 25 and Ce6850m 26, after Bmrz at 24.
        /// </summary>
        SumInternal,
        Ce6850m,
    }

    public enum TimeSource
    {
        /// <summary>
        /// IEC101_104 is 0 and thus the default source; GPS is 1.
        /// </summary>
        [LocalizableDescriptionAttribute("Iec101Or104", typeof(Localization))]
        IEC101_104,

        [LocalizableDescriptionAttribute("GlonassGpsGtModule", typeof(Localization))]
        GPS,
    }
}

/*
 * Enums for the Encm3V5 view model: channel interface and ports, socket role, channel protocol,
 * polling protocol, group and algorithm kinds, parity and frame (Kadr) numbers. Members carry
 * either a fixed Description string or a LocalizableDescription, which takes a key name and the
 * Localization type instead of literal text. Members without explicit numbers count up from the
 * one before, so reordering or inserting members changes the numeric values of later ones.
 */
using System.ComponentModel;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum Encm3V5ChannelInterface
    {
        [Description("Ethernet")]
        Ethernet, [Description("Uart")]
        Uart,
        [Description("None")]
        None
    }
    public enum Encm3V5ChannelInterfaceEthernetPort
    {
        /// <summary>
        /// Локальная сеть
        /// </summary>
        [Description("LAN")]
        LAN,
        /// <summary>
        /// 3G/GPRS
        /// </summary>
        [Description("3G/GPRS")]
        GPRS
    }
    public enum Encm3V5ChannelInterfaceUartPort
    {
        /// <summary>
        /// Numbering starts at 1, so RS485_1 is 2, RS485_2 is 3, USB is 4 and RING is 5, and the
        /// default value 0 names no member.
        /// </summary>
        [Description("RS-232-1")]
        RS232_1 = 1,

         [Description("RS-485-1")]
        RS485_1,

        [Description("RS-485-2")]
        RS485_2,

         [Description("USB")]
        USB,

        [Description("RING")]
        RING
    }
    public enum Encm3V5LanPort
    {
        /// <summary>
        /// Lan1 is shown as LAN and Lan2 as 3G/GPRS.
        /// </summary>
        [Description("LAN")]
        Lan1,
        [Description("3G/GPRS")]
        Lan2
    }
    public enum Encm3V5SocketState
    {
        /// <summary>
        /// Сервер
        /// </summary>
        [LocalizableDescription("Server", typeof(Localization))]
        Server,
        /// <summary>
        /// This attribute sits above the doc comment but still applies to Client.
        /// </summary>
        [LocalizableDescription("Client", typeof(Localization))]
        /// <summary>
        /// Клиент
        /// </summary>
        Client
    }

    public enum Encm3V5ChannelProtocol
    {
        /// <summary>
        /// МЭК 101/ 104 
        /// </summary>
        [LocalizableDescription("Iec101Iec104", typeof(Localization))]
        IEC_101_104,

        [Description("Modbus, TcpModbus")]
        Modbus,

        /// <summary>
        /// Сквозной режим
        /// </summary>
        [LocalizableDescription("ThroughMode", typeof(Localization))]
        ThroughMode,
        [Description("Iec 61850 (MMS)")]
        Iec_61850_MMS,
        /// <summary>
        /// МЭК-104 мастер
        /// </summary>
        [LocalizableDescription("Iec104Master", typeof(Localization))]
        Iec_104_Master = 3,
        /// <summary>
        /// TCP Modbus мастер
        /// </summary>
        [Description("TCP Modbus Master")]
        TcpModbus_Master
    }

    /// <summary>
    /// No attributes here, so any display falls back to the member name; values run from None = 0
    /// to CE850M = 8.
    /// </summary>
    public enum Encm3V5TypePoolingProtocol
    {

        None,
        IEC101,
        FT3,
        MODBUS,
        A1800,
        GOOSE,
        IEC104,
        IEC103,
        CE850M
    }

    public enum EncsGroupTiiType
    {
        [Description("short")]
        tii_short,
        [Description("long")]
        tii_long,
        [Description("float")]
        tii_float
    }

    public enum EncsGroupType
    {
        /// <summary>
        /// Телесигнал
        /// </summary>
        [LocalizableDescription("Ts", typeof(Localization))]
        Ts,
        [LocalizableDescription("DoublePointInd", typeof(Localization))]
        DoubleTs,
        [LocalizableDescription("DiscreteInformation", typeof(Localization))]
        DiscreteInformation,

        /// <summary>
        /// Масштабированное значение
        /// </summary>
        [LocalizableDescription("ScaleValue", typeof(Localization))]
        ScalableSumm,
        /// <summary>
        /// Интегральная сумма
        /// </summary>       
        [LocalizableDescription("IntegralValue", typeof(Localization))]
        IntegrSumm,
        [LocalizableDescription("Bitstring32", typeof(Localization))]
        Bitstring32,


    }

    /// <summary>
    /// No attributes; values run from Adaptive = 0 to Command101 = 4.
    /// </summary>
    public enum EncsGroupsTypeAlgoritms
    {
        Adaptive,
        Periodic,
        Background,
        Command100,
        Command101
    }

    /// <summary>
    /// Explicit values None 0, Even 1 and Odd 2 match the parity enums in the Bkv and Encs3m files.
    /// </summary>
    public enum DeviceParity
    {
        [Description("None")]
        None = 0,
        [Description("Even")]
        Even = 1,
        [Description("Odd")]
        Odd = 2
    }

    /// <summary>
    /// Each value equals the number in its Description, so Kadr30 = 30 is shown as 30. Values jump
    /// from 15 to 30, and 0 is not a member.
    /// </summary>
    public enum Encm3V5KadrType
    {
        [Description("1")]
        Kadr1 = 1,
        [Description("3")]
        Kadr3 = 3,
        [Description("5")]
        Kadr5 = 5,
        [Description("7")]
        Kadr7 = 7,
        [Description("9")]
        Kadr9 = 9,
        [Description("11")]
        Kadr11 = 11,
        [Description("13")]
        Kadr13 = 13,

        [Description("15")]
        Kadr15 = 15,

        [Description("30")]
        Kadr30 = 30,

        [Description("31")]
        Kadr31 = 31,
        [Description("32")]
        Kadr32 = 32,
        [Description("33")]
        Kadr33 = 33,
        [Description("34")]
        Kadr34 = 34,
        [Description("35")]
        Kadr35 = 35,
        [Description("36")]
        Kadr36 = 36,
        [Description("37")]
        Kadr37 = 37
    }
}

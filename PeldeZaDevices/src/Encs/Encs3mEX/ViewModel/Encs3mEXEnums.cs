/*
 * Enums for the Encs3mEX view model: channel interface, channel protocol, measurement group types,
 * polling algorithms and parity. Several names and members match types in the Encm3V5 namespace.
 * Being separate types, they do not convert to each other implicitly, and their numeric values can
 * differ.
 */
using System.ComponentModel;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public enum EncsChannelInterface
    {
        [Description("Ethernet")]
        Ethernet,

        [Description("Uart")]
        Uart,

        [Description("None")]
        None
    }
    /// <summary>
    /// Members count up from IEC_101_104 = 0 to Iec_61850_MMS = 5. This order differs from
    /// Encm3V5ChannelProtocol, so convert between the two by name.
    /// </summary>
    public enum EncsChannelProtocol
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
        /// <summary>
        /// МЭК-104 мастер
        /// </summary>
        [LocalizableDescription("Iec104Master", typeof(Localization))]
        Iec_104_Master,
        /// <summary>
        /// TCP Modbus мастер
        /// </summary>
        [Description("TCP Modbus Master")]
        TcpModbus_Master,
        [Description("Iec 61850 (MMS)")]
        Iec_61850_MMS,
    }

    /// <summary>
    /// The short, long and float descriptions are the texts shown for each value type.
    /// </summary>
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
    /// No attributes, so display falls back to the member names Adaptive = 0 through Command101 =
    /// 4.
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
    /// Explicit values 0, 1 and 2 match the parity enums in the other files.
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
}

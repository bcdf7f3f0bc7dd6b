using System.ComponentModel;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Тип модулей ABB Ekip
    /// </summary>
    public enum AbbEkipModel
    {
        /// <summary>
        /// Values are explicit from 1 to 5, so 0 is not a named member. EMAX2_2_withControl (2) and
        /// EMAX2_2 (3) are separate models.
        /// </summary>
        EMAX2 = 0x01,
        EMAX2_2_withControl = 0x02, 
        EMAX2_2 = 0x03,
        TMAX_XT = 0x04,
        TMAX_T5 = 0x05
    }

    /// <summary>
    /// Тип модулей в сборке АЭТ
    /// </summary>
    public enum AetModel
    {
        /// <summary>
        /// Модуль АЭТ 100
        /// </summary>
        AET100 = 0x0b,

        /// <summary>
        /// Модуль АЭТ 200
        /// </summary>
        AET200 = 0x0f,

        /// <summary>
        /// Модуль АЭТ 300
        /// </summary>
        AET300 = 0x1a,

        /// <summary>
        /// Модуль АЭТ 400
        /// </summary>
        AET400 = 0x1b
    }

    /// <summary>
    /// Up is 0 and Down is 1. The Description text is what appears in lists.
    /// </summary>
    public enum ChannelDirectionEnum
    {
        [Description("Up")]
        Up,

        [Description("Down")]
        Down
    };

    /// <summary>
    /// Интерфейс сигнала канала
    /// </summary>
    public enum ChannelInterfaceEnum
    {
        /// <summary>
        /// Explicit 0 to 2, the same values as the Encs3mEX ChannelInterfaceEnum.
        /// </summary>
        [Description("Ethernet")]
        Ethernet = 0,

        [Description("Uart")]
        Uart = 1,

        [Description("None")]
        None = 2
    };

    /// <summary>
    /// Порт Ethernet проводного интерфейса
    /// </summary>
    public enum ChannelInterfaceEthernetPortSequenceEnum
    {
        /// <summary>
        /// ЛАН-1
        /// </summary>
        [Description("LAN-1")]
        LAN1 = 0,

        /// <summary>
        /// ЛАН-2
        /// </summary>
        [Description("LAN-2")]
        LAN2,

        /// <summary>
        /// ЛАН-1 (UDP)
        /// </summary>
        [Description("LAN-1 (UDP)")]
        LAN1_UDP,

        /// <summary>
        /// ЛАН-2 (UDP)
        /// </summary>
        [Description("LAN-2 (UDP)")]
        LAN2_UDP,

        /// <summary>
        /// 4G/3G/GSM
        /// </summary>
        [Description("4G/3G/GSM")]
        GPRS
    }

    /// <summary>
    /// Протоколы для порта
    /// </summary>
    public enum ChannelProtocolSequenceEnum
    {
        /// <summary>
        /// IEC-101/104
        /// </summary>
        [LocalizableDescription("Iec101Iec104", typeof (Localization))]
        IEC_101_104,

        /// <summary>
        /// Протокол Modbus
        /// </summary>
        [Description("Modbus, TcpModbus")]
        Modbus,

        /// <summary>
        /// Сквозной режим
        /// </summary>
        [LocalizableDescription("ThroughMode", typeof(Localization))]
        ThroughMode,

        /// <summary>
        /// Iec 61850 MMS
        /// </summary>
        [Description("IEC61850 (MMS)")]
        Iec_61850_MMS,

        /// <summary>
        /// IEC-104 ведущий
        /// </summary>
        [LocalizableDescription("Iec104Master",typeof(Localization))]
        Iec_104_Master,

        /// <summary>
        /// TCP Modbus master
        /// </summary>
        [Description("TCP Modbus Master")]
        TcpModbus_Master
    }

    /// <summary>
    /// Четность слова
    /// </summary>
    public enum DeviceParityEnum
    {
        /// <summary>
        /// Не указана
        /// </summary>
        [Description("None")]
        None = 0,

        /// <summary>
        /// Четное
        /// </summary>
        [Description("Even")]
        Even = 1,

        /// <summary>
        /// Нечетная
        /// </summary>
        [Description("Odd")]
        Odd = 2
    };

    /// <summary>
    /// Тип запроса для устройств DNP3
    /// </summary>
    public enum Dnp3RequestTypeEnum
    {
        /// <summary>
        /// Ts is 0 and Ti is 1.
        /// </summary>
        Ts,
        Ti
    };

    /// <summary>
    /// Типы данных телеизмерений
    /// </summary>
    public enum GroupTitTypeEnum
    {
        /// <summary>
        /// Короткий
        /// </summary>
        [Description("short")]
        tit_short,

        /// <summary>
        /// Длинный
        /// </summary>
        [Description("long")]
        tit_long,

        /// <summary>
        /// С плавающей точкой
        /// </summary>
        [Description("float")]
        tit_float
    };

    /// <summary>
    /// Типы групп
    /// </summary>
    public enum GroupTypeEnum
    {
        /// <summary>
        /// Телесигнализация<br />
        /// 0
        /// </summary>
        [LocalizableDescription("Ts", typeof (Localization))]
        Ts,

        /// <summary>
        /// Группа двойной телесигнализации
        /// 1
        /// </summary>
        [LocalizableDescription("DoublePointInd", typeof (Localization))]
        DoubleTs,

        /// <summary>
        /// Дискретная информация (дешифратор)
        /// 2
        /// </summary>
        [LocalizableDescription("DiscreteInformation", typeof (Localization))]
        DiscreteInformation,

        /// <summary>
        /// Масштабированное значение (ТИИ 16 бит)
        /// 3
        /// </summary>
        [LocalizableDescription("ScaleValue", typeof (Localization))]
        ScalableSumm,

        /// <summary>
        /// Интегральное значение (ТИИ 32 бит)
        /// 4
        /// </summary>
        [LocalizableDescription("IntegralValue", typeof (Localization))]
        IntegrSumm,

        /// <summary>
        /// Сложное 32 битное значение
        /// 5
        /// </summary>
        [LocalizableDescription("Bitstring32", typeof (Localization))]
        Bitstring32,

        /// <summary>
        /// The double TS group (two sequential bits) under its earlier name.
        /// </summary>
        Posled2Bit = DoubleTs,
    };

    /// <summary>
    /// Типы алгоритмов описывающие типы и периоды опроса каналов 
    /// </summary>
    public enum GroupsTypeAlgoritmsEnum
    {
        /// <summary>
        /// Адаптивный алгоритм
        /// </summary>
        Adaptive = 0,

        /// <summary>
        /// Периодический алгоритм
        /// </summary>
        Periodic = 1,

        /// <summary>
        /// Фоновый алгоритм
        /// </summary>
        Background = 2,

        /// <summary>
        /// Алгоритм команды 100
        /// </summary>
        Command100 = 3,

        /// <summary>
        /// Алгоритм команды 101
        /// </summary>
        Command101 = 4
    };

    /// <summary>
    /// Тип запросов в стеке
    /// </summary>
    public enum Iec101RequestTypeEnum
    {
        /// <summary>
        /// Ts is 0, Ti 1 and TsState 2, the same as the Encs3mEX copy.
        /// </summary>
        Ts,
        Ti,
        TsState
    };
}

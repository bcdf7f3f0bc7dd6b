using System.ComponentModel;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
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
    /// Интерфейс сигнала канала
    /// </summary>
    public enum ChannelInterfaceEnum
    {
        /// <summary>
        /// Values are implicit: Ethernet is 0, Uart 1 and None 2. These match the explicit values
        /// of the Encs3mV2 copy of this enum, so reordering the members here breaks that match.
        /// </summary>
        [Description("Ethernet")]
        Ethernet,

        /// <summary>
        /// Uart is 1. The Description text is what appears in lists, not the member name.
        /// </summary>
        [Description("Uart")]
        Uart,

        /// <summary>
        /// None is the last member (2), so a new interface inserted above it would renumber it.
        /// </summary>
        [Description("None")]
        None
    };

    /// <summary>
    /// Порт Ethernet проводного интерфейса
    /// </summary>
    public enum ChannelInterfaceEthernetPortSequenceEnum
    {
        /// <summary>
        /// TCP ПОрт
        /// </summary>
        [Description("LAN")]
        LAN=0,

        /// <summary>
        /// UDP порт
        /// </summary>
        [Description("LAN (UDP)")]
        LAN_UDP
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
        /// IEC-104 ведущий
        /// </summary>
        [LocalizableDescription("Iec104Master",typeof(Localization))]
        Iec_104_Master,

        /// <summary>
        /// TCP Modbus master
        /// </summary>
        [Description("TCP Modbus Master")]
        TcpModbus_Master,

        /// <summary>
        /// Iec 61850 MMS
        /// </summary>
        [Description("IEC61850 (MMS)")]
        Iec_61850_MMS,

        /// <summary>
        /// ThroughModeModbus is 6, and new protocols should go after it to keep the numbers. The
        /// order here differs from the Encs3mV2 enum of the same name: here Iec_104_Master is 3,
        /// TcpModbus_Master 4 and Iec_61850_MMS 5, while there Iec_61850_MMS is 3, Iec_104_Master 4
        /// and TcpModbus_Master 5. Converting between the two by int gives the wrong protocol.
        /// </summary>
        [Description("ThroughModeModbus")]
        ThroughModeModbus,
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
        None,

        /// <summary>
        /// Четное
        /// </summary>
        [Description("Even")]
        Even,

        /// <summary>
        /// Нечетная
        /// </summary>
        [Description("Odd")]
        Odd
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
        [LocalizableDescription("Ts",typeof(Localization))]
        Ts,

        /// <summary>
        /// Группа двойной телесигнализации
        /// 1
        /// </summary>
        [LocalizableDescription("DoublePointInd",typeof(Localization))]
        DoubleTs,

        /// <summary>
        /// Дискретная информация (дешифратор)
        /// 2
        /// </summary>
        [LocalizableDescription("DiscreteInformation",typeof(Localization))]
        DiscreteInformation,

        /// <summary>
        /// Масштабированное значение (ТИИ 16 бит)
        /// 3
        /// </summary>
        [LocalizableDescription("ScaleValue",typeof(Localization))]
        ScalableSumm,

        /// <summary>
        /// Интегральное значение (ТИИ 32 бит)
        /// 4
        /// </summary>
        [LocalizableDescription("IntegralValue",typeof(Localization))]
        IntegrSumm,

        /// <summary>
        /// Сложное 32 битное значение
        /// 5
        /// </summary>
        [LocalizableDescription("Bitstring32",typeof(Localization))]
        Bitstring32
    };

    /// <summary>
    /// Типы алгоритмов описывающие типы и периоды опроса каналов 
    /// </summary>
    public enum GroupsTypeAlgoritmsEnum
    {
        /// <summary>
        /// Адаптивный алгоритм
        /// </summary>
        Adaptive,

        /// <summary>
        /// Периодический алгоритм
        /// </summary>
        Periodic,

        /// <summary>
        /// Фоновый алгоритм
        /// </summary>
        Background,

        /// <summary>
        /// Алгоритм команды 100
        /// </summary>
        Command100,

        /// <summary>
        /// Алгоритм команды 101
        /// </summary>
        Command101
    };

    /// <summary>
    /// Тип запросов в стеке
    /// </summary>
    public enum Iec101RequestTypeEnum
    {
        /// <summary>
        /// Ts is 0, Ti 1 and TsState 2, the same as the Encs3mV2 copy.
        /// </summary>
        Ts,
        Ti,
        TsState
    };

    /// <summary>
    /// Each value equals the number in its Description, for example Kadr13 = 13. Numbers between
    /// the members (0, 2, 4 … 14, 16 … 29) have no name, and default(KadrTypeEnum) is 0, which is
    /// not a defined member.
    /// </summary>
    public enum KadrTypeEnum
    {
        [Description("1")]
        Kadr1=1,

        [Description("3")]
        Kadr3=3,

        [Description("5")]
        Kadr5=5,

        [Description("7")]
        Kadr7=7,

        [Description("9")]
        Kadr9=9,

        [Description("11")]
        Kadr11=11,

        [Description("13")]
        Kadr13=13,

        [Description("15")]
        Kadr15=15,

        [Description("30")]
        Kadr30=30,

        /// <summary>
        /// Kadr31 through Kadr37 take 31 to 37 only because they follow Kadr30 = 30. A member
        /// without an explicit value inserted after Kadr30 would shift them off their Descriptions.
        /// </summary>
        [Description("31")]
        Kadr31,

        [Description("32")]
        Kadr32,

        [Description("33")]
        Kadr33,

        [Description("34")]
        Kadr34,

        [Description("35")]
        Kadr35,

        [Description("36")]
        Kadr36,

        [Description("37")]
        Kadr37
    }
    /// <summary>
    /// Порт идентификации проводного LAN-интерфейса
    /// </summary>
    public enum LanPortEnum
    {
        /// <summary>
        /// 1 порт
        /// </summary>
        [Description("LAN-1")]
        LAN1 = 0,

        /// <summary>
        /// 2 порт
        /// </summary>
        [Description("LAN-2")]
        LAN2
    }

    /// <summary>
    /// Порядок чтения двойного регистра для входного ТИ
    /// </summary>
    public enum ModbusDeviceDoubleRegisterOrderTiEnum
    {
        /// <summary>
        /// 4-3-2-1
        /// </summary>
        [Description("4-3-2-1")]
        order4321 = 0,

        /// <summary>
        /// 2-1-4-3
        /// </summary>
        [Description("2-1-4-3")]
        order2143 = 1,

        /// <summary>
        /// 3-4-1-2
        /// </summary>
        [Description("3-4-1-2")]
        order3412 = 2,

        /// <summary>
        /// 1-2-3-4
        /// </summary>
        [Description("1-2-3-4")]
        order1234 = 3
    };

    /// <summary>
    /// Порядок чтения регистра для входного ТИ
    /// </summary>
    public enum ModbusDeviceRegisterOrderTiEnum
    {
        /// <summary>
        /// 2-1
        /// </summary>
        [Description("2-1")]
        order21 = 0,

        /// <summary>
        /// 1-2
        /// </summary>
        [Description("1-2")]
        order12 = 1
    };

    /// <summary>
    /// Ts is 0 and Ti is 1.
    /// </summary>
    public enum ModbusNewRequestTypeEnum
    {
        Ts,
        Ti
    };

    /// <summary>
    /// Типы ТУ
    /// </summary>
    public enum ParameterTuType
    {
        /// <summary>
        /// Single and Double share the "Tu" description key, so both show the same text. A lookup
        /// from description back to member cannot tell them apart.
        /// </summary>
        [LocalizableDescription("Tu",typeof(Localization))]
        Single,

        [LocalizableDescription("Tu", typeof(Localization))]
        Double
    }

    /// <summary>
    /// Типы параметра
    /// </summary>
    public enum ParameterTypeEnum
    {
        /// <summary>
        /// Values are implicit: Ts 0, Ti 1, Tu 2, Sp 3, TsOprosa 4, All 5. TsOprosa is displayed
        /// through the "TsState" key.
        /// </summary>
        [LocalizableDescription("Ts",typeof(Localization))]
        Ts,

        [LocalizableDescription("Ti",typeof(Localization))]
        Ti,

        [LocalizableDescription("Tu",typeof(Localization))]
        Tu,

        [LocalizableDescription("SetPoint",typeof(Localization))]
        Sp,

        [LocalizableDescription("TsState",typeof(Localization))]
        TsOprosa,

        /// <summary>
        /// All is the last member (5). A parameter type added before it would change its number.
        /// </summary>
        [LocalizableDescription("All", typeof(Localization))]
        All
    }

    /// <summary>
    /// Состояния сокета
    /// </summary>
    public enum SocketStateEnum
    {
        /// <summary>
        /// Server
        /// </summary>
        [LocalizableDescription("Server",typeof(Localization))]
        Server,

        /// <summary>
        /// Client
        /// </summary>
        [LocalizableDescription("Client",typeof(Localization))]
        Client
    }

    /// <summary>
    /// Типы запросов для устройств SPABus
    /// </summary>
    public enum SpaBusRequestTypeEnum
    {
        /// <summary>
        /// Ts is 0, DoubleTs 1 and Ti 2. DoubleTs sits between the other two, unlike the Dnp3 and
        /// Modbus request enums where Ti is 1.
        /// </summary>
        Ts,
        DoubleTs,
        Ti
    };

    /// <summary>
    /// Системные параметры внутреннего логического устройства “Cуммирование”
    /// </summary>
    public enum SumInternalDeviceParameterAddressDelayType
    {
        /// <summary>
        /// Фиксированный импульс
        /// </summary>
        fixedImpulse,

        /// <summary>
        /// Минимальный импульс
        /// </summary>
        minimalImpulse,

        /// <summary>
        /// Удлиняющий импульс
        /// </summary>
        prolongImpulse,

        /// <summary>
        /// Задержка на
        /// </summary>
        delayBy,

        /// <summary>
        /// Освобождение входа
        /// </summary>
        releaseInput
    }

    /// <summary>
    /// Тип логического преобразования
    /// </summary>
    public enum SumInternalDeviceParameterAddressLogicalType
    {
        /// <summary>
        /// Explicit values 0 to 5 fix each logic type's number regardless of member order.
        /// </summary>
        OR = 0,
        AND = 1,
        XOR = 2,
        CMP = 3,
        RsTrigger = 4,
        DoubleDi = 5
    }

    /// <summary>
    /// Тип телесигнала для параметра DI
    /// </summary>
    public enum SumInternalDeviceParameterAddressTsType
    {
        /// <summary>
        /// Logical is 0 and Delay is 1.
        /// </summary>
        Logical,
        Delay
    }

    /// <summary>
    /// IEC101_104 is 0 and GPS is 1. GPS is shown through the "GnssGtModule" key.
    /// </summary>
    public enum TimeSourceEnum
    {
        [LocalizableDescription("Iec101Or104",typeof(Localization))]
        IEC101_104,

        [LocalizableDescription("GnssGtModule",typeof(Localization))]
        GPS
    };

    /// <summary>
    /// Описывает Тип модуля на котором опрашивается канал
    /// </summary>
    public enum TypePollingDeviceEnum
    {
        /// <summary>
        /// "Модуль опроса ТМ IEC-101 слейв"
        /// </summary>
        Iec101Ied,
        /// <summary>
        /// "Модуль опроса ТМ Ipc 3 (Системреле) и ЭКРА"
        /// </summary>
        Ipc3,
        /// <summary>
        /// "Модуль опроса ТМ Ipc 17 (Энергомера)"
        /// </summary>
        Ipc17,
        /// <summary>
        /// "Модуль опроса ТМ СЭТ-1202(Ставрополь)"
        /// </summary>
        Ms1202,

        /// <summary>
        /// "Модуль опроса ТМ МERCURY"
        /// </summary>
        Mercury,

        /// <summary>
        /// "Модуль опроса ТМ SET-4TM/SET-4TM_NN
        /// </summary>
        Set,

        /// <summary>
        /// "Модуль опроса сборки АЭТ"
        /// </summary>
        Aet,

        /// <summary>
        /// "Модуль опроса Ms 1220T"
        /// </summary>
        Ms1220,

        /// <summary>
        /// "Модуль опроса Ms 1218 LCD"
        /// </summary>
        Ms1218,

        /// <summary>
        /// "Модуль опроса Ms 1210T"
        /// </summary>
        Ms1210,

        /// <summary>
        /// "Модуль опроса Ms 1201"
        /// </summary>
        Ms1201,

        /// <summary>
        /// "Модуль опроса Протокол ENIP для общения с ПЛК Allen Bradley"
        /// </summary>
        Enip,

        /// <summary>
        /// "Модуль опроса А1300"
        /// </summary>
        Enmv,

        /// <summary>
        /// "Модуль опроса ТМ Modbus слейв"
        /// </summary>
        ModbusIed,

        /// <summary>
        /// "Модуль опроса А1800"
        /// </summary>
        A1800,

        /// <summary>
        /// "Модуль опроса АВР"
        /// </summary>
        Avr,
        /// <summary>
        /// Numbering continues implicitly from the documented members. Avr is 15, so Goose is 16,
        /// Bzp0203 17 and so on up to Mirtek at 33.
        /// </summary>
        Goose,
        Bzp0203,
        Bzp01,
        AbbEkip,
        GrandElectro,
        Iec103Ied,
        Sirius,
        Sepam,
        Bmrz,
        SumInternal,
        LogicDO,
        Iec61850,
        ModbusNew,
        Snmp,
        Spodes,
        BuuCheaz,
        SpaBus,
        Mirtek,

        /// <summary>
        /// KeyDO is 34 and Set3 is 35. Inserting a member anywhere above renumbers everything after
        /// it.
        /// </summary>
        KeyDO,
        Set3,
        /// <summary>
        /// Dnp3 is the last member (36). New polling module types go after it.
        /// </summary>
        Dnp3
    };

    /// <summary>
    /// Описывает Тип протокола по которому выполняется опрос канала.<br/>
    /// None - без протокола. Нужно для отобрадния неготового функционала модулей
    /// </summary>
    public enum TypePollingProtocolEnum
    {
        /// <summary>
        /// Отсутствует.Нужно для модулей которые опрашивают по интерфейсам (I2C)
        /// </summary>
        None,
        /// <summary>
        /// "Протокол МЭК-60870-5-101"
        /// </summary>
        IEC101,
        /// <summary>
        /// "Протокол обмена ИВК системы Линия-1"
        /// </summary>
        FT3,
        /// <summary>
        /// "Протокол MODBUS"
        /// </summary>
        MODBUS,
        /// <summary>
        /// "Протокол СКУЭ ЭЛЬСТЕР 1200"
        /// </summary>
        A1800,
        /// <summary>
        /// "Протокол GOOSE"
        /// </summary>
        GOOSE,
        /// <summary>
        /// "Протокол МЭК-60870-5-104"
        /// </summary>
        IEC104,
        /// <summary>
        /// "Протокол МЭК-60870-5-103"
        /// </summary>
        IEC103,
        /// <summary>
        /// "Протокол МЭК-61850-8.1"
        /// </summary>
        IEC61850,
        /// <summary>
        /// "Протокол SNMP"
        /// </summary>
        SNMP,
        /// <summary>
        /// "Протокол SPODES 3"
        /// </summary>
        Spodes,
        /// <summary>
        /// "Протокол обмена с устройствами SPABus"
        /// </summary>
        SPABus,
        /// <summary>
        /// "Протокол обмена ТМ со счетчиками Мирток"
        /// </summary>
        Mirtek,
        /// <summary>
        /// Протокол обмена DNP3
        /// </summary>
        DNP3
    };
}

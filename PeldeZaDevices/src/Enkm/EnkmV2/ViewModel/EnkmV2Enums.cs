/*
 * Defines the option sets for EnkmV2 device settings: channel protocol and interface, socket role,
 * kadr number, parameter and group kinds, group polling algorithm, polled protocol and polled
 * device. These are separate types from the Encs sets with fewer members, so a member with the
 * same name can have another number: Ti is 2 here but 3 in EncsParameterType, and ModbusIed is 14
 * here but 13 in EncsTypePoolingDevice.
 */
using System.ComponentModel;
using PeldeZa.Properties;
using EnsCommon;
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable InconsistentNaming

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    //protocols
    public enum EnkmV2ChannelProtocol
    {
        [LocalizableDescriptionAttribute("Iec104", typeof(Localization))]
        IEC_104,

        [LocalizableDescriptionAttribute("ThroughMode", typeof(Localization))]
        ThroughMode,
    }

    //interfaces
    public enum EnkmV2ChannelInterface
    {
        [Description("Ethernet")] Ethernet,
        /// <summary>
        /// None is 1, so a default-initialized value is Ethernet.
        /// </summary>
        [Description("None")] None,
    }

    //Socket state      
    public enum EnkmV2SocketState
    {
        [LocalizableDescriptionAttribute("Server", typeof(Localization))]
        Server,

        [LocalizableDescriptionAttribute("Client", typeof(Localization))]
        Client
    }

    //kadr channel
    public enum EnkmV2KadrType
    {
        /// <summary>
        /// A different kadr list from the Encs one, e.g. 2, 6, 12 and 16 exist here while 3, 7 and
        /// 13 do not; values equal their captions.
        /// </summary>
        [Description("1")] Kadr1 = 1,
        [Description("2")] Kadr2 = 2,
        [Description("5")] Kadr5 = 5,
        [Description("6")] Kadr6 = 6,
        [Description("11")] Kadr11 = 11,
        [Description("12")] Kadr12 = 12,
        [Description("15")] Kadr15 = 15,
        [Description("16")] Kadr16 = 16,

        [Description("30")] Kadr30 = 30,
        [Description("32")] Kadr32 = 32,

        [Description("35")] Kadr35 = 35,
        [Description("37")] Kadr37 = 37,
    }

    //data type     
    public enum EnkmV2ParameterType
    {
        [LocalizableDescriptionAttribute("Tu", typeof(Localization))]
        Tu,

        [LocalizableDescriptionAttribute("Ts", typeof(Localization))]
        Ts,
        [LocalizableDescriptionAttribute("Ti", typeof(Localization))]
        Ti,
        [LocalizableDescriptionAttribute("All", typeof(Localization))]
        All,
    }

    //data group type                                               
    public enum EnkmV2GroupType
    {
        /// <summary>
        /// Without DoubleTs, DiscreteInformation is 1 and IntegrSumm is 3 here.
        /// </summary>
        [LocalizableDescriptionAttribute("Ts", typeof(Localization))]
        Ts,

        [LocalizableDescriptionAttribute("DiscreteInformation", typeof(Localization))]
        DiscreteInformation,

        [LocalizableDescriptionAttribute("ScaleValue", typeof(Localization))]
        ScalableSumm,

        [LocalizableDescriptionAttribute("IntegralValue", typeof(Localization))]
        IntegrSumm,
    }

    //Адаптивная по абсолюту 
    //Адаптивная по относительному изменению 
    //Адаптивная по выходу
    //Периодическая
    //Фоновая
    //Команда 100(Запрос)
    //Команда 101(Запрос счетчиков)
    public enum EnkmV2GroupsTypeAlgoritms
    {
        /// <summary>
        /// Three adaptive variants come first, so Periodic is 3 and Command101 is 6.
        /// </summary>
        AbsoluteAdaptive,
        RelativeAdaptive,
        LimitAdaptive,
        Periodic,
        Background,
        Command100,
        Command101,
    }

    //pooling
    //protocols
    public enum EnkmV2TypePoolingProtocol
    {
        /// <summary>
        /// Same numbers as the Encs protocol sets for every shared name, e.g. IEC104 is 6.
        /// </summary>
        None,
        IEC101,
        FT3,
        MODBUS,
        A1800,
        GOOSE,
        IEC104,
    }

    //devices
    public enum EnkmV2TypePoolingDevice
    {
        /// <summary>
        /// Starts at 1, so 0, the default value of this type, has no name; counting on, MR300 is
        /// 13, ModbusIed 14 and A1800 17.
        /// </summary>
        Ipc3 = 1,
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
        MR300,


        ModbusIed,

        Enkm,
        TuOrionRTZ,
        A1800,
    }
}

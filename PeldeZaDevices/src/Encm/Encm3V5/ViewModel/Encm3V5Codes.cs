namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Идентификаторы типов ASDU МЭК 60870-5-104 в направлении контроля (значение - номер типа)
    /// </summary>
    public enum IecTypeMD
    {
        M_SP_NA_TYPE_1 = 1,
        M_DP_NA_TYPE_3 = 3,
        M_ST_NA_TYPE_5 = 5,
        M_BO_NA_TYPE_7 = 7,
        M_ME_NA_TYPE_9 = 9,
        M_ME_NB_TYPE_11 = 11,
        M_ME_NC_TYPE_13 = 13,
        M_IT_NA_TYPE_15 = 15,
        M_SP_TB_TYPE_30 = 30,
        M_DP_TB_TYPE_31 = 31,
        M_ST_TB_TYPE_32 = 32,
        M_BO_TB_TYPE_33 = 33,
        M_ME_TD_TYPE_34 = 34,
        M_ME_TE_TYPE_35 = 35,
        M_ME_TF_TYPE_36 = 36,
        M_IT_TB_TYPE_37 = 37,
    }

    /// <summary>
    /// Что берет подписчик GOOSE из набора данных (EnumIndex списка параметров)
    /// </summary>
    public enum GooseSubscriberIdExternalParametersEnum
    {
        StValQT = 0,
        Spx = 1,
        Dpx = 2,
        FQT = 3,
        IQT = 4,
    }

    /// <summary>
    /// Порядок регистров 32-битного значения Modbus (EnumIndex списка): от 4-3-2-1 бит 4 меняет
    /// местами регистры, бит 5 - байты в регистре
    /// </summary>
    public enum ModbusDeviceDoublePointTsOrderEnum
    {
        DirectSequence = 0,
        ResorderSequenceA = 1,
        ResorderSequenceB = 2,
        ResorderSequenceC = 3,
    }

    /// <summary>
    /// Порядок байтов 16-битного регистра Modbus (бит 5 - перестановка)
    /// </summary>
    public enum ModbusDeviceSinglePointTsOrderEnum
    {
        DirectSequence = 0,
        ResorderSequenceB = 1,
    }

    /// <summary>
    /// Позиция типа кадра каждого алгоритма передачи в наборе ТИ группы
    /// </summary>
    public enum AlgotitmSenderIndex
    {
        PeriodicAlgorithm = 0,
        BackGroundAlgorithm = 1,
        AdittitionalAlgorithm = 2,
        Command100 = 3,
        Command101 = 4,
    }

    /// <summary>
    /// Режим устройства МЭК 101 (Mode): обычный или режим Смоленск
    /// </summary>
    public enum Iec101ModeEnum
    {
        Normal = 0,
        Smolensk = 1,
    }
}

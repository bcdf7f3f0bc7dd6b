namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Версии конфигурации энкс 
    /// </summary>
    public enum Encs3mV2Version
    {
        /// <summary>
        /// Each value equals its version number written in hex, for example V10 = 0x0A = 10 and V16
        /// = 0x010 = 16. There is no V00 or V01.
        /// </summary>
        V02 = 0x02,
        V03 = 0x03,
        V04 = 0x04,
        V05 = 0x05,
        V06 = 0x06,
        V07 = 0x07,
        V08 = 0x08,
        V09 = 0x09,
        V10 = 0x0A,
        V11 = 0x0B,
        V12 = 0x0C,
        V13 = 0x0D,
        V14 = 0x0E,
        V15 = 0x0F,
        V16 = 0x010,
        V17 = 0x011,
        V18 = 0x012,
        V19 = 0x013,
        V20 = 0x014,
        V21 = 0x015,
        V22 = 0x016,
        V23 = 0x017,
        V24 = 0x018,
        V25 = 0x019,
        V26 = 0x01A,
        V27 = 0x01B,
        V28 = 0x01C,
        V29 = 0x01D,
        V30 = 0x01E,

        V31 = 0x01f,
        V32 = 0x020,

        /// <summary>
        /// LastV2 equals V17 (0x11) and LastV3 equals V32 (0x20). Because they are aliases,
        /// ToString on 0x11 or 0x20 may return either name.
        /// </summary>
        LastV2 = 0x11,
        LastV3 = 0x20,
        /// <summary>
        /// The names the constants compare with: Encs3mV2_ver_N and vN (vNtest) stand for VNN.
        /// v33 to v45 lie past the newest version here, so their branches are not reached; so does
        /// TcpHardwareMaxPortFromHeadNode, whose version is not in this tree.
        /// </summary>
        Encs3mV2_ver_3 = V03,
        Encs3mV2_ver_4 = V04,
        Encs3mV2_ver_5 = V05,
        Encs3mV2_ver_6 = V06,
        Encs3mV2_ver_9 = V09,
        Encs3mV2_ver_10 = V10,
        Encs3mV2_ver_13 = V13,
        Encs3mV2_ver_14 = V14,
        Encs3mV2_ver_16 = V16,
        Encs3mV2_ver_17 = V17,
        v5 = V05,
        v20 = V20,
        v22 = V22,
        v23 = V23,
        v24 = V24,
        v26 = V26,
        v29 = V29,
        v30 = V30,
        v32 = V32,
        v10test = V10,
        v15test = V15,
        v16test = V16,
        v18test = V18,
        v19test = V19,
        v33 = 0x021,
        v34 = 0x022,
        v37 = 0x025,
        v38 = 0x026,
        v40 = 0x028,
        v43 = 0x02B,
        v44 = 0x02C,
        v45 = 0x02D,
        TcpHardwareMaxPortFromHeadNode = 0x100
    }

    /// <summary>
    /// Explicit values 0 to 4 fix each id regardless of member order.
    /// </summary>
    public enum IdExternalParameter
    {
        /// <summary>
        /// ИД для входа 1.качество
        /// </summary>
        idExtDi_Sqt = 0,

        /// <summary>
        /// ИД для входа 1.SPS
        /// </summary>
        idExtDi_SPS = 1,

        /// <summary>
        /// ИД для входа 2.DPC
        /// </summary>
        idExtDi_DPC = 2,

        /// <summary>
        /// ИД для входа 3.Fqt (4 части, 1 параметр)
        /// </summary>
        idExtAi_fqt = 3,

        /// <summary>
        /// ИД для входа 3.Iqt (4 части, 1 параметр)
        /// </summary>
        idExtAi_iqt = 4
    }


    /// <summary>
    /// Edition_1 is 0 and Edition_2_0 is 1, the same numbers as EditionEnum. Edition_Last aliases
    /// 1.
    /// </summary>
    public enum Iec61850EditionEnum
    {
        Edition_1 = 0,
        Edition1 = Edition_1,

        Edition_2_0 = 1,
        Edition_Last = Edition_2_0
    }

    /// <summary>
    /// Тип данных для HMI.
    /// </summary>
    public enum TIec61850ModelCDC_DataTypeEnum
    {
        /// <summary>
        /// Values run None 0 to Currency 19 in the same order as MappingDataTypeEnum.
        /// </summary>
        None,

        BOOLEAN,

        INT8,

        INT16,

        INT24,

        INT32,

        INT64,

        INT128,

        INT8U,

        INT16U,

        INT24U,

        INT32U,

        FLOAT32,

        FLOAT64,

        ENUMERATED,

        CODED_ENUM,

        OCTET_STRING,

        VISIBLE_STRING,

        UNICODE_STRING,

        Currency
    }

    /// <summary>
    /// Тип основного дерева модели.
    /// </summary>
    public enum TIec61850ModelCDC_NodeTypeEnum
    {
        /// <summary>
        /// DO is 0 and DA is 1.
        /// </summary>
        DO = 0,

        DA = 1
    }
}

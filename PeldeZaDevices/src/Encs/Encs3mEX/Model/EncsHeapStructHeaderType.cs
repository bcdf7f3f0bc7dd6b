namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Type byte of a structure in the settings heap (after the 0x6405 marker and the count
    /// byte); the values are those the sibling ENCS images use for the same structures.
    /// </summary>
    public enum EncsHeapStructHeaderType : byte
    {
        TASDU_Spabus = 0x13,
        TSpodes = 0x18,

        // The device-heap kinds below are not named by any surviving code; they follow the
        // numbering the Encs3mV2 family uses for the same structures (HeapStructureDescriptionList)
        // and must be checked against a device image. Iec101New_DIpoll shares 0x13 with
        // TASDU_Spabus; the two are told apart by the device type.
        SumInternalTiSettings = 6,
        SumInternalTiSetting = 7,
        SumInternalTsSettings = 8,
        SumInternalTsSetting = 9,
        LogicDO_TsFromTu = 11,
        LogicDO_TiFromTu = 12,
        LogicDO_StarterTu = 13,
        SnmpTi = 14,
        ModbusNew = 16,
        Iec101New_DI = 17,
        Iec101New_AI = 18,
        Iec101New_DIpoll = 19,
        Iec61850Client = 20
    }
}

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum TypePollingDeviceEnum
    {
        Iec101Ied = 0,
        Ipc3 = 1,
        Ipc17 = 2,
        Ms1202 = 3,
        Mercury = 4,
        Set = 5,
        Aet = 6,
        Ms1220 = 7,
        Ms1218 = 8,
        Ms1210 = 9,
        Ms1201 = 10,
        Enip = 11,
        Enmv = 12,
        ModbusIed = 13,
        A1800 = 14,
        Avr = 15,
        Goose = 16,
        Bzp0203 = 17,
        Bzp01 = 18,
        AbbEkip = 19,
        GrandElectro = 20,
        Iec103Ied = 21,
        Sirius = 22,
        Internal = 23,
        Sepam = 24,
        Bmrz = 25,
        SumInternal = 26,
        Ce6850m = 27,
        SyredorDevice = 28,
        Mercury20x = 29,
        LogicDO = 30,
        /// <summary>
        /// Iec61850, Ce30x and Snmp carry no explicit number and take 31, 32, 33 after LogicDO =
        /// 30; SpaBus = 34 continues that run, so moving these three shifts their values.
        /// </summary>
        Iec61850,
        Ce30x,
        Snmp,
        SpaBus = 34,
        ModbusNew = 35,
        Osdp = 36,
        InternalPD = 37,
        SnaiderNSX = 38,
        Spodes = 39,
        Orion_PT3_3 = 40,
        Inter = 41,
        Mirtek = 42,
        Do04 = 43,
        Set3 = 44,

        // Meters of the A1700 line: polled only by other firmware; the TS state is always off.
        A1700 = 45,
        A1700T = 46,

        // The IEC 101/104 device (cast to Iec101Device) under its short names.
        Iec101 = Iec101Ied,
        Eth = Iec101Ied,
    }
}

namespace SNMPDiagWPF
{
    /// <summary>
    /// OID strings for the device error flags and the discrete-input prefixes. Each error flag
    /// reads 1 while its fault is present.
    /// </summary>
    public static class Monitor
    {
        public static string enipErrorADC = "1.3.6.1.4.1.45031.1.1.1.0"; //1 - ошибка АЦП.
        public static string enipErrorEth = "1.3.6.1.4.1.45031.1.1.2.0"; //1 - ошибка большого канала Ethernet, БМК.
        public static string enipErroRTC = "1.3.6.1.4.1.45031.1.1.3.0"; //1 - ошибка часов реального времени.
        public static string enipErrorBAT = "1.3.6.1.4.1.45031.1.1.4.0"; //1 - батарея часов реального времени неисправна.
        public static string enipErrorAuth = "1.3.6.1.4.1.45031.1.1.5.0"; //1 - ошибка аутентификации.
        public static string enipError2ETH = "1.3.6.1.4.1.45031.1.1.6.0"; //1 - ошибка малого канала Ethernet.
        public static string enipErrorSync = "1.3.6.1.4.1.45031.1.1.7.0"; //1 - ошибка синхронизации с GSM\GPS GLONASS.
        public static string enipErrorExt = "1.3.6.1.4.1.45031.1.1.8.0"; //1 - ошибка внешний \внутренний источник тактового сигнала любой.
        public static string enipErrorDO = "1.3.6.1.4.1.45031.1.1.9.0"; //1 - ошибка выхода ТС 1PPS/1PPM/10MHz.
        //enipDIO DIGITAL INPUT-OUTPUT ECS*PRO PTP
        public static string enipDIO = "1.3.6.1.4.1.45031.1.2.";//(1- ЕСТЬ НАПРЯЖЕНИЕ) 1 INT, 2 EXT1, 3 EXT2, 4 EXT3, 5 EXT4, 6 T1, 7 T2, 8 T3, 9 T4
        /// <summary>
        /// This prefix ends with a dot, so the caller must append the trailing sub-identifiers
        /// before a query. On its own it names no scalar instance.
        /// </summary>
        public static string enmvDIO = "1.3.6.1.4.1.45031.2.2.1.";
    }
}

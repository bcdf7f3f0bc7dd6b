namespace SNMPDiagWPF
{
    /// <summary>
    /// Timing settings of the diagnostics, in milliseconds: Delay between polls, TimeOut of one SNMP
    /// request, RespTimeOut of the device search. SettingSaveLoad keeps them between runs.
    /// </summary>
    public static class Settings
    {
        public static int Delay = 1000;
        public static int TimeOut = 1000;
        public static int RespTimeOut = 500;
    }
}

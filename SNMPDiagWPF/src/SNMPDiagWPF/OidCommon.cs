namespace SNMPDiagWPF
{
    public static class OidCommon
    {
        public static string oidCommonName = "1.3.6.1.2.1.1.1.0"; // sysDescr: "Имя Серийный_номер Hardware(a.b.c.d)"
        public static string oidESUpOfTime = "1.3.6.1.2.1.1.3.0"; // sysUpTime TimeTicks
    }
}

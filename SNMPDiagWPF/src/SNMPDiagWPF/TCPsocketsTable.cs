namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the TCP socket table.
    /// </summary>
    public class TCPsocketsTable
    {
        public int DevType;
        public int TCPsocketsIndex { get; set; }
        public string TCPsocketsString { get; set; } = string.Empty;
        public string InOctetsInSession { get; set; } = string.Empty;
        public string OutOctetsInSession { get; set; } = string.Empty;
        public string LocalIP { get; set; } = string.Empty;
        public string LocalPort { get; set; } = string.Empty;
        public string RemoteIP { get; set; } = string.Empty;
        public string RemotePort { get; set; } = string.Empty;
        public int TCPsocketsState { get; set; }
        public string ReOpenCount { get; set; } = string.Empty;
        public string InOctets { get; set; } = string.Empty;
        public string OutOctets { get; set; } = string.Empty;
    }
}

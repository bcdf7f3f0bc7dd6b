namespace SNMPDiagWPF
{
    /// <summary>
    /// Desynchronisation of the device time against GPS, IEC 60870-5-103 and NTP.
    /// </summary>
    public class SynhSNMP
    {
        public string DiagGPSsynch { get; set; } = string.Empty;
        public string Diag103Synch { get; set; } = string.Empty;
        public string DiagNTPSynch { get; set; } = string.Empty;
    }
}

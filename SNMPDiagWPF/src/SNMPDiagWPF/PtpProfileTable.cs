namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the ENMU-A PTP profile table (column 1 is the index). Values are kept as the replies came.
    /// </summary>
    public class PtpProfileTable
    {
        public int ptpProfileIndex { get; set; }
        public object ptpProfileEnable { get; set; }
        public object ptpProfileVid { get; set; }
        public object ptpProfileVlanCos { get; set; }
        public object ptpProfileClockIdent { get; set; }
        public object ptpProfileDomein { get; set; }
        public object ptpProfileAnnonceInterv { get; set; }
        public object ptpProfileDelayInterval { get; set; }
        public object ptpProfileLogDelayReqInterval { get; set; }
        public object ptpProfileMac { get; set; }
    }
}

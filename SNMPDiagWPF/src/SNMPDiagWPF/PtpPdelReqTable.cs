namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the ENMU-A PTP peer delay request table (column 1 is the index). Values are kept as the raw hex the replies came as.
    /// </summary>
    public class PtpPdelReqTable
    {
        public int ptpPdelReqIndex { get; set; }
        public object ptpReceivePdelReq { get; set; }
        public object ptpSendPdelReq { get; set; }
    }
}

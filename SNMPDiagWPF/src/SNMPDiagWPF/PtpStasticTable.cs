namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the ENMU-A PTP statistics table (column 1 is the index). Values are kept as the replies came.
    /// </summary>
    public class PtpStasticTable
    {
        public int ptpStatisticIndex { get; set; }
        public object ethPTPreceive { get; set; }
        public object ethPeerDelayReceive { get; set; }
        public object pdelReqSend { get; set; }
        public object pdelReqReceive { get; set; }
        public object pdelRespSend { get; set; }
        public object pdelRespReceive { get; set; }
        public object pDelayRespNotReceive { get; set; }
        public object pdelRespFollowUpSend { get; set; }
        public object pdelRespFollowUpReceive { get; set; }
        public object pdelTimeStampProcess { get; set; }
        public object syncSend { get; set; }
        public object syncReceive { get; set; }
        public object syncProcess { get; set; }
        public object followUpSend { get; set; }
        public object followUpReceive { get; set; }
        public object followUpProcess { get; set; }
        public object delReqSend { get; set; }
        public object delReqReceive { get; set; }
        public object delRespSend { get; set; }
        public object delRespReceive { get; set; }
        public object delRespProcess { get; set; }
        public object delRespNotReceive { get; set; }
        public object annonceSend { get; set; }
        public object annonceReceive { get; set; }
    }
}

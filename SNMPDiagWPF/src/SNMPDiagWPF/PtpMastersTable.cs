namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the ENMU-A PTP masters table (column 1 is the index). Values are kept as the replies came.
    /// </summary>
    public class PtpMastersTable
    {
        public int ptpMastersIndex { get; set; }
        public object ptpMastersPredIndex { get; set; }
        public object ptpMastersNextIndex { get; set; }
        public object ptpMastersAnnonceCounter { get; set; }
        public object ptpMastersRxTime { get; set; }
        public object ptpMastersRxPort { get; set; }
        public object ptpMastersMAC { get; set; }
        public object ptpMastersMask { get; set; }
        public object ptpMastersUTCoffset { get; set; }
        public object ptpMastersPortIdent { get; set; }
        public object ptpMastersPriority1 { get; set; }
        public object ptpMastersClockQuality { get; set; }
        public object ptpMastersPriority2 { get; set; }
        public object ptpMastersGrandmasterIdentity { get; set; }
        public object ptpMastersStepsRemoved { get; set; }
        public object ptpMastersFlagField { get; set; }
    }
}

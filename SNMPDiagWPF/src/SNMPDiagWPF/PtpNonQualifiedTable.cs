namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the ENMU-A table of non-qualified PTP masters (column 1 is the index). Values are kept as the replies came.
    /// </summary>
    public class PtpNonQualifiedTable
    {
        public int ptpNonQualifiedIndex { get; set; }
        public object ptpNonQualifiedPredIndex { get; set; }
        public object ptpNonQualifiedNextIndex { get; set; }
        public object ptpNonQualifiedAnnonceCounter { get; set; }
        public object ptpNonQualifiedRxTime { get; set; }
        public object ptpNonQualifiedRxPort { get; set; }
        public object ptpNonQualifiedMAC { get; set; }
        public object ptpNonQualifiedMask { get; set; }
        public object ptpNonQualifiedUTCoffset { get; set; }
        public object ptpNonQualifiedPortIdent { get; set; }
        public object ptpNonQualifiedPriority1 { get; set; }
        public object ptpNonQualifiedClockQuality { get; set; }
        public object ptpNonQualifiedPriority2 { get; set; }
        public object ptpNonQualifiedGrandmasterIdentity { get; set; }
        public object ptpNonQualifiedStepsRemoved { get; set; }
        public object ptpNonQualifiedFlagField { get; set; }
    }
}

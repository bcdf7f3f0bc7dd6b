namespace SNMPDiagWPF
{
    /// <summary>
    /// One row of the interface table (ifTable).
    /// </summary>
    public class Interface
    {
        public int DevType;
        public int IfIndex { get; set; }
        public string IfDescr { get; set; } = string.Empty;
        public string IfPhysAddress { get; set; } = string.Empty;
        public string IfInOctets { get; set; } = string.Empty;
        public string IfOutOctets { get; set; } = string.Empty;
    }
}

namespace SNMPDiagWPF
{
    /// <summary>
    /// Fast and slow memory of an ENKM/ENCS in KB: free, in use and the size.
    /// </summary>
    public class MemorySNMP
    {
        public double fastMemory { get; set; }
        public double fastMemoryInUse { get; set; }
        public double fastMemorySize { get; set; }
        public double slowMemory { get; set; }
        public double slowMemoryInUse { get; set; }
        public double slowMemorySize { get; set; }
    }
}

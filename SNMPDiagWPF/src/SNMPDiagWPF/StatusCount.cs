namespace SNMPDiagWPF
{
    /// <summary>
    /// How many times a GSM connection status was entered.
    /// </summary>
    public class StatusCount
    {
        public StatusCount() { }

        public StatusCount(double status, int count)
        {
            Status = status;
            Count = count;
        }

        public double Status { get; set; }
        public int Count { get; set; }
    }
}

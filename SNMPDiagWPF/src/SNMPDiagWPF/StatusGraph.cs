using System;

namespace SNMPDiagWPF
{
    /// <summary>
    /// One run of equal GSM connection status and how long it lasted.
    /// </summary>
    public class StatusGraph
    {
        public StatusGraph() { }

        public StatusGraph(TimeSpan time, double status)
        {
            Time = time;
            Status = status;
        }

        public TimeSpan Time { get; set; }
        public double Status { get; set; } = -1;
    }
}

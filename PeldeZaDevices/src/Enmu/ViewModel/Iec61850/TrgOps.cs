namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// The trigger options of a report (IEC 61850-7-2 TrgOps).
    /// </summary>
    public class TrgOps
    {
        public bool general_interrogation { get; set; }
        public bool integrity { get; set; }
        public bool data_update { get; set; }
        public bool quality_change { get; set; }
        public bool data_change { get; set; }
    }
}

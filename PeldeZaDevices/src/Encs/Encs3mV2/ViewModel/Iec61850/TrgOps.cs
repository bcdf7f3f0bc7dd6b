namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Trigger options of a report (IEC 61850-7-2).
    /// </summary>
    public class TrgOps
    {
        public bool data_change { get; set; }
        public bool quality_change { get; set; }
        public bool data_update { get; set; }
        public bool integrity { get; set; }
        public bool general_interrogation { get; set; }

        public void Copy(TrgOps trgOps)
        {
            data_change = trgOps.data_change;
            quality_change = trgOps.quality_change;
            data_update = trgOps.data_update;
            integrity = trgOps.integrity;
            general_interrogation = trgOps.general_interrogation;
        }
    }
}

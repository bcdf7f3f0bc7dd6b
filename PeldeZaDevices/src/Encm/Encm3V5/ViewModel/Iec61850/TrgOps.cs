namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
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
    
        public void Copy(TrgOps trgOps)
        {
            general_interrogation = trgOps.general_interrogation;
            integrity = trgOps.integrity;
            data_update = trgOps.data_update;
            quality_change = trgOps.quality_change;
            data_change = trgOps.data_change;
        }
    }
}

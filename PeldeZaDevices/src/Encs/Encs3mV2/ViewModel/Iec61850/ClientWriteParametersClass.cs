/*
 * Six boolean flags, named after ClientReportClass settings (with none for ConfRev), are held by a
 * report as WriteParameters. Copy overwrites all six from the argument, so a null argument throws.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ClientWriteParametersClass
    {
        public bool RptID { get; set; }
        public bool DatSet { get; set; }
        public bool OptFlds { get; set; }
        public bool BufTm { get; set; }
        public bool TrgOps { get; set; }
        public bool IntgPd { get; set; }

        public void Copy(ClientWriteParametersClass parameters)
        {
            RptID = parameters.RptID;
            DatSet = parameters.DatSet;
            OptFlds = parameters.OptFlds;
            BufTm = parameters.BufTm;
            TrgOps = parameters.TrgOps;
            IntgPd = parameters.IntgPd;
        }
    }
}

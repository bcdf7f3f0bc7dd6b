/*
 * Holds six flags, one per named report-control field, and lets one instance take all six values
 * from another through Copy.
 */
#region Using Directives


#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ClientWriteParametersClass
    {
        public bool RptID { get; set; }
        public bool DatSet { get; set; }
        public bool OptFlds { get; set; }
        public bool BufTm { get; set; }
        public bool TrgOps { get; set; }
        public bool IntgPd { get; set; }

        /// <summary>
        /// Copies each flag into this instance, so the two objects stay separate afterwards; a null
        /// argument throws NullReferenceException on the first read.
        /// </summary>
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

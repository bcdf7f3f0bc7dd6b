namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// External equipment health of the second edition (EEHealth of TCTR): an enumerated status
    /// whose values are those of EEHealth.
    /// </summary>
    public class IXSANIX : ENS
    {
        public IXSANIX(ModelNode parentNode, string name) : base(parentNode, name)
        {
        }
    }
}

/*
 * Exposes 32 boolean I/O flags as a bindable array. Only replacing the whole array raises a
 * notification; changing one element does not.
 */
namespace SNMPDiagWPF
{
    public class EnipSNMP : NotifyPropertyChanged
    {
        private bool[] DIO = new bool[32];

        public bool[] DIOList
        {
            get { return DIO; }
            set { DIO = value; OnPropertyChanged("DIOList"); }
        }
    }
}

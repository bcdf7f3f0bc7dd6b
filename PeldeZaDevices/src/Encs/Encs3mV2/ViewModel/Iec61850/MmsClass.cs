namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// MMS addressing of the server: OSI selectors and application title and qualifier.
    /// </summary>
    public class MmsClass : NotifyPropertyChanged
    {
        private string _apTitle;

        public MmsClass()
        {
            P_Selector = 1;
            S_Selector = 1;
            T_Selector = 1;
            AP_Title = "1,1,1,999,1";
            AE_Qualifer = 12;
        }

        public uint P_Selector { get; set; }

        public ushort S_Selector { get; set; }

        public ushort T_Selector { get; set; }

        public string AP_Title
        {
            get { return _apTitle; }
            set
            {
                _apTitle = Encs3mV2Features.Iec61850_Validation_ApTitle(value);
                OnPropertyChanged(nameof(AP_Title));
            }
        }

        public ushort AE_Qualifer { get; set; }

        public void Copy(MmsClass mms)
        {
            P_Selector = mms.P_Selector;
            S_Selector = mms.S_Selector;
            T_Selector = mms.T_Selector;
            AP_Title = mms.AP_Title;
            AE_Qualifer = mms.AE_Qualifer;
        }
    }
}

using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// The MMS addressing of the access point: OSI selectors, AP title and AE qualifier.
    /// </summary>
    public class MmsClass : NotifyPropertyChanged
    {
        private uint _pSelector;
        private ushort _sSelector;
        private ushort _tSelector;
        private string _apTitle;
        private ushort _aeQualifer;

        public uint P_Selector { get { return _pSelector; } set { _pSelector = value; OnPropertyChanged(nameof(P_Selector)); } }

        public ushort S_Selector { get { return _sSelector; } set { _sSelector = value; OnPropertyChanged(nameof(S_Selector)); } }

        public ushort T_Selector { get { return _tSelector; } set { _tSelector = value; OnPropertyChanged(nameof(T_Selector)); } }

        public string AP_Title
        {
            get { return _apTitle; }
            set
            {
                _apTitle = EnmuFeatures.Iec61850_Validation_ApTitle(value);
                OnPropertyChanged(nameof(AP_Title));
            }
        }

        public ushort AE_Qualifer { get { return _aeQualifer; } set { _aeQualifer = value; OnPropertyChanged(nameof(AE_Qualifer)); } }
    }
}

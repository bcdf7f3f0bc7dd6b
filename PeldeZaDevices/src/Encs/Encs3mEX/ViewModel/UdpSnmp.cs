namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// SNMP agent of one Ethernet port: its community (empty keeps the standard one).
    /// </summary>
    public class UdpSnmp : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public UdpSnmp(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private string _community;
        public string Community
        {
            get { return _community; }
            set
            {
                _community = value;
                OnPropertyChanged(nameof(Community));
                OnPropertyChanged(nameof(IsEmptyCommunity));
            }
        }

        public bool IsEmptyCommunity => string.IsNullOrEmpty(Community);
    }
}

/*
 * Holds the SNMP community string for a UDP setting, with fixed description, tooltip and default
 * texts, and notifies bindings when the community or its emptiness changes.
 */
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class UdpSnmp : NotifyPropertyChanged
    {
        string _community;

        protected Encs3mV2ViewModel _viewModel { get; set; }

        /// <summary>
        /// True for both null and the empty string.
        /// </summary>
        public bool IsEmptyCommunity { get { return string.IsNullOrEmpty(Community); } }

        public string CommunityDescription
        {
            get
            {
                return "SNMP Community";
            }
        }

        public string CommunityToolTip { get { return CommunityDescription; } }

        public string Community
        {
            get
            {
                return _community;
            }
            set
            {
                _community = value;

                // Raises change notifications for Community and IsEmptyCommunity together, since
                // the latter is derived from the former.
                UpdateCommunity();
            }
        }

        public string DefaultCommunity { get { return "default all/public"; } }

        void UpdateCommunity()
        {
            OnPropertyChanged("Community");
            OnPropertyChanged("IsEmptyCommunity");
        }
    
        public UdpSnmp(Encs3mV2ViewModel viewModel) : base()
        {
            _viewModel = viewModel;
        }
    }
}

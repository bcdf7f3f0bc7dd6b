/*
 * Holds one NTP client entry for data binding: the Ethernet interface it uses, whether it sends
 * time requests, and the server address and port. The interface choices are rebuilt from
 * Encs3mEXFeatures.GetListEthernetPort on each read. NetWorkLans calls UpdateEthPort after LAN
 * names change, so both the list and the selection are read again.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Ntp : NotifyPropertyChanged
    {
        protected Encs3mEXViewModel _viewModel { get; set; }

        public string Name { get; set; }


        public string EthPortDescription => Properties.Localization.Interface;
        public string EthPortToolTip => EthPortDescription;
        /// <summary>
        /// A fresh list is made on every read, so it follows the current LAN configuration.
        /// </summary>
        public List<EnumDescriptor> EthPortList => Encs3mEXFeatures.GetListEthernetPort(_viewModel);

        private EnumDescriptor _ethPort;

        public EnumDescriptor EthPort
        {
            get { return _ethPort; }
            set
            {
                _ethPort = value;
                OnPropertyChanged("EthPort");
            }
        }

        /// <summary>
        /// Raises both names so bindings fetch the rebuilt list and then match the selected port
        /// against it.
        /// </summary>
        public void UpdateEthPort()
        {
            OnPropertyChanged("EthPortList");
            OnPropertyChanged("EthPort");
        }

        /// <summary>
        /// Collapsed while time requests are off; the SendTimeRequest setter raises this property
        /// too.
        /// </summary>
        public Visibility SendTimeRequestVisibility => !_sendTimeRequest ? Visibility.Collapsed : Visibility.Visible;
        public string SendTimeRequestDescription => Properties.Localization.SntpSynchronizeTime;
        public string SendTimeRequestToolTip => SendTimeRequestDescription;

        private bool _sendTimeRequest;

        public bool SendTimeRequest
        {
            get { return _sendTimeRequest; }
            set
            {
                _sendTimeRequest = value;
                OnPropertyChanged("SendTimeRequest");
                OnPropertyChanged(nameof(SendTimeRequestVisibility));
            }
        }

        public string IpNtpServerDescription => "IP Address";
        public string IpNtpServerToolTip => IpNtpServerDescription;
        public IpAddress2 IpNtpServer
        {
            get { return _ipNtpServer; }
            set
            {
                _ipNtpServer = value;
                OnPropertyChanged(nameof(IpNtpServer));
            }
        }

        public string NtpPortDescription => "Port";
        public string NtpPortToolTip => NtpPortDescription;

        private ushort _ntpPort;

        public ushort NtpPort
        {
            get { return _ntpPort; }
            set
            {
                _ntpPort = value;
                OnPropertyChanged(nameof(NtpPort));
                OnPropertyChanged(nameof(NtpPortString));
            }
        }

        /// <summary>
        /// Text view of NtpPort. The setter converts the text with InputValueValidator, passing the
        /// current port along, and raises the text property again so the box shows the stored
        /// value.
        /// </summary>
        public string NtpPortString
        {
            get { return NtpPort.ToString(); }
            set
            {
                NtpPort = InputValueValidator.ConvertToUint16Valid(value, NtpPort);
                OnPropertyChanged(nameof(NtpPortString));
            }
        }


        /// <summary>
        /// These plain auto-properties raise no change notification, so a change here does not
        /// refresh bindings.
        /// </summary>
        public bool ReceiveMulticastNtpTime { get; set; }
        public ushort IntervalToSendTimeRequest { get; set; }
        public IpAddress2 IpMulticast { get; set; }
        public MAC_adr MacMulticast { get; set; }
        public IpAddress2 _ipNtpServer { get; set; }

        public Ntp(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void UpdateVersion()
        {
        }
    }
}

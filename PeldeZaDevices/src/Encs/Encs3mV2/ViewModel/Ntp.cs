/*
 * View model for NTP time settings: interface choice, time-request flag, server address and port,
 * plus plain multicast and interval fields. The interface options come from Encs3mV2Features on
 * every read, and UpdateEthPort tells bindings to re-read the list and then the selection. The
 * port is edited through a string twin. UpdateVersion has an empty body.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Ntp : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel { get; set; }
        public string Name { get; set; }

        #region Ethernet Port
        public string EthPortDescription { get { return Localization.Interface; } }
        public string EthPortToolTip { get { return EthPortDescription; } }
        /// <summary>
        /// Builds the list anew on every read from the current view model state. Bindings pick up a
        /// change only after UpdateEthPort raises a notification.
        /// </summary>
        public List<EnumDescriptor> EthPortList { get { return Encs3mV2Features.GetListEthernetPort(_viewModel); } }

        private EnumDescriptor _ethPort;
        public EnumDescriptor EthPort
        {
            get { return _ethPort; }
            set
            {
                _ethPort = value;
                OnPropertyChanged(nameof(EthPort));
            }
        }
        /// <summary>
        /// Notifies the list first and then the selection, so the selection is matched against the
        /// freshly read options.
        /// </summary>
        public void UpdateEthPort()
        {
            OnPropertyChanged(nameof(EthPortList));
            OnPropertyChanged(nameof(EthPort));
        }
        #endregion

        #region Send Time Request
        /// <summary>
        /// Visible only while SendTimeRequest is true. The SendTimeRequest setter raises both names
        /// so this value stays in step.
        /// </summary>
        public Visibility SendTimeRequestVisibility
        {
            get { return _sendTimeRequest ? Visibility.Visible : Visibility.Collapsed; }
        }
        public string SendTimeRequestDescription { get { return Localization.SntpSynchronizeTime; } }
        public string SendTimeRequestToolTip { get { return SendTimeRequestDescription; } }

        private bool _sendTimeRequest;
        public bool SendTimeRequest
        {
            get { return _sendTimeRequest; }
            set
            {
                _sendTimeRequest = value;
                OnPropertyChanged(nameof(SendTimeRequest));
                OnPropertyChanged(nameof(SendTimeRequestVisibility));
            }
        }
        #endregion

        #region Ip NTP Server
        public string IpNtpServerDescription { get { return "IP Address"; } }
        public string IpNtpServerToolTip { get { return IpNtpServerDescription; } }

        /// <summary>
        /// This backing property is public, so writing it directly bypasses the IpNtpServer change
        /// notification.
        /// </summary>
        public IpAddress2 _ipNtpServer { get; set; }
        public IpAddress2 IpNtpServer
        {
            get { return _ipNtpServer; }
            set
            {
                _ipNtpServer = value;
                OnPropertyChanged(nameof(IpNtpServer));
            }
        }
        #endregion

        #region NTP Port
        public string NtpPortDescription { get { return "Port"; } }
        public string NtpPortToolTip { get { return NtpPortDescription; } }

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
        /// The ushort type bounds the port to 0–65535. Text is converted with the current port
        /// passed alongside, then written through NtpPort.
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
        #endregion

        /// <summary>
        /// These are plain auto-properties and raise no change notifications.
        /// </summary>
        public bool ReceiveMulticastNtpTime { get; set; }
        public ushort IntervalToSendTimeRequest { get; set; }
        public IpAddress2 IpMulticast { get; set; }
        public MAC_adr MacMulticast { get; set; }

        public Ntp(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public void UpdateVersion()
        {

        }
    }
}

/*
 * Holds the SNTP time settings of the device: the LAN port to use, whether to send time requests,
 * the server address and port, and the offset from UTC. Most values have a backing field, a setter
 * that raises change notifications, and label and tooltip texts. The numeric values also have
 * string twins that are fed through InputValueValidator. SendTimeRequest additionally drives a
 * Visibility value, so bound controls can be collapsed while requests are off.
 */
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{ 
    public class EncsNtp:NotifyPropertyChanged
    {
        public string Name { get; set; }    
        public string EthPortDescription
        {
            get { return Localization.Interface; }
        }
        public string EthPortToolTip
        {
            get { return EthPortDescription; }
        }
        private EncsLanPort _ethPort;
        public EncsLanPort EthPort
        {
            get { return _ethPort; }
            set
            {
                _ethPort = value;
                OnPropertyChanged("EthPort");
            }
        }

        /// <summary>
        /// Returns Collapsed while SendTimeRequest is false and Visible while it is true. It reads
        /// the field directly, so the view learns of a change only when the SendTimeRequest setter
        /// raises its name.
        /// </summary>
        public Visibility SendTimeRequestVisibility
        {
            get
            {
                  if (_sendTimeRequest == false)
                        return Visibility.Collapsed;
                    
                  return Visibility.Visible;               
            }
        }
        public string SendTimeRequestDescription
        {
            get { return Localization.SntpSynchronizeTime; }
        }
        public string SendTimeRequestToolTip
        {
            get { return SendTimeRequestDescription; }
        }
        private bool _sendTimeRequest;
        public bool SendTimeRequest
        {
            get { return _sendTimeRequest; }
            set
            {
                _sendTimeRequest = value;
                OnPropertyChanged("SendTimeRequest");
                OnPropertyChanged("SendTimeRequestVisibility");
            }
        }

        public string IpNtpServerDescription
        {
            get { return "IP Address"; }
        }
        public string IpNtpServerToolTip
        {
            get { return IpNtpServerDescription; }
        }
        /// <summary>
        /// The backing value is a public auto-property; writing it directly bypasses the
        /// IpNtpServer setter and raises no notification.
        /// </summary>
        public IP_adr _ipNtpServer { get; set; }
        public IP_adr IpNtpServer
        {
            get { return _ipNtpServer; }
            set
            {
                _ipNtpServer = value;
                OnPropertyChanged("IpNtpServer");
            }
        }
       
        public string NtpPortDescription
        {
            get { return "Port"; }
        }
        public string NtpPortToolTip
        {
            get { return NtpPortDescription; }
        }
        private ushort _ntpPort;
        public ushort NtpPort
        {
            get { return _ntpPort; }
            set
            {
                _ntpPort = value;
                OnPropertyChanged("NtpPort");
                OnPropertyChanged("NtpPortString");
            }
        }
        public string NtpPortString
        {
            get { return NtpPort.ToString(); }
            set
            {
                NtpPort = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, NtpPort); 
                OnPropertyChanged("NtpPortString");
            }
        }

        public string ShiftFromUtcDescription
        {
            get { return Localization.TimeZone; }
        }
        public string ShiftFromUtcToolTip
        {
            get { return ShiftFromUtcDescription; }
        }
        private byte _shiftFromUtc;
        public byte ShiftFromUtc
        {
            get { return _shiftFromUtc; }
            set  // c корректировкой
            {
              // Values above 24 are clamped: 30 is stored as 24, while 0 to 24 are kept as given.
              // A byte cannot hold a negative offset.
              _shiftFromUtc = (value <= 24) ? value : (byte)24;  // корректировка по максимальному значению временной зоны UTC
              OnPropertyChanged("ShiftFromUtc");
              OnPropertyChanged("ShiftFromUtcString");
            }
        }
        public string ShiftFromUtcString
        {
            get { return ShiftFromUtc.ToString(); }
            set
            {
                // The converted byte passes through the ShiftFromUtc setter, so typed text gets
                // the same clamp: a converted value of 200 ends up as 24.
                ShiftFromUtc = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, ShiftFromUtc);
                OnPropertyChanged("ShiftFromUtcString");
            }
        }
         
        

        /// <summary>
        /// These four are plain auto-properties that raise no change notification, so a view bound
        /// to them does not refresh when code sets them.
        /// </summary>
        public bool ReceiveMulticastNtpTime { get; set; }

        public ushort IntervalToSendTimeRequest { get; set; }

        public IP_adr IpMulticast { get; set; }

        public MAC_adr MacMulticast { get; set; }

        public void UpdateVersion()
        {

        }
    }
}

/*
 * Holds the time synchronization settings of one interface: the Ethernet port, whether SNTP time
 * requests are sent, the server address and port, multicast options and the UTC offset. Properties
 * that views edit raise change notices, and the numeric port and offset have text twins that write
 * back through the typed setter. Several multicast and interval values are plain auto-properties
 * that announce nothing. SendTimeRequest also drives a Visibility value so that dependent controls
 * can be hidden.
 */
using System;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5Ntp : NotifyPropertyChanged
    {
        public string Name { get; set; }

        private Encm3V5LanPort _ethPort;
        public string EthPortDescription { get { return Localization.Interface; } }
        public string EthPortToolTip { get { return EthPortDescription; } }
        public Encm3V5LanPort EthPort
        {
            get { return _ethPort; }
            set
            {
                _ethPort = value;
                this.OnPropertyChanged("EthPort");
            }
        }

        private bool _sendTimeRequest;
        /// <summary>
        /// Collapsed when requests are off and Visible when they are on. Collapsed, unlike Hidden,
        /// makes the dependent controls take no layout space.
        /// </summary>
        public Visibility SendTimeRequestVisibility { get { if (! _sendTimeRequest) return Visibility.Collapsed; else return Visibility.Visible; } }
        public string SendTimeRequestDescription { get { return Localization.SntpSynchronizeTime; } }
        public string SendTimeRequestToolTip { get { return SendTimeRequestDescription; } }
        public bool SendTimeRequest
        {
            get { return _sendTimeRequest; }
            set
            {
                _sendTimeRequest = value;
                this.OnPropertyChanged("SendTimeRequest");
                // The Visibility value is derived from this flag, so it is announced together with
                // it.
                this.OnPropertyChanged("SendTimeRequestVisibility");
            }
        }

        /// <summary>
        /// These auto-properties raise no change notice, so a view bound to them is not refreshed
        /// when code sets them.
        /// </summary>
        public bool ReceiveMulticastNtpTime { get; set; }

        public UInt16 IntervalToSendTimeRequest { get; set; }

        public IP_adr _ipNtpServer { get; set; }
        /// <summary>
        /// A literal caption, not localized, like the port caption below.
        /// </summary>
        public string IpNtpServerDescription { get { return "IP Address"; } }
        public string IpNtpServerToolTip { get { return IpNtpServerDescription; } }
        public IP_adr IpNtpServer
        {
            get { return _ipNtpServer; }
            set
            {
                _ipNtpServer = value;
                this.OnPropertyChanged("IpNtpServer");
            }
        }

        public string NtpPortDescription { get { return "Port"; } }
        public string NtpPortToolTip { get { return NtpPortDescription; } }
        private ushort _ntpPort;
        public ushort NtpPort {
            get { return _ntpPort; }
            set
            {
                _ntpPort = value;
                this.OnPropertyChanged("NtpPort");
                this.OnPropertyChanged("NtpPortString");
            }
        }
        public string NtpPortString
        {
            get { return NtpPort.ToString(); }
            set
            {
                // Text input uses the 16-bit converter and is stored without further limits,
                // within the ushort range of 0 to 65535.
                NtpPort = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, NtpPort);
                this.OnPropertyChanged("NtpPortString");
            }
        }

        public IP_adr IpMulticast { get; set; }

        public MAC_adr MacMulticast { get; set; }

        private byte _shiftFromUtc;
        public string ShiftFromUtcDescription { get { return Localization.TimeZone; } }
        public string ShiftFromUtcToolTip { get { return ShiftFromUtcDescription; } }
        public byte ShiftFromUtc
        {
            get { return _shiftFromUtc; }
            set
            {
                // Only an upper limit is applied: 30 is stored as 24, and 0 to 24 are unchanged.
                // As a byte, the value cannot be negative.
                _shiftFromUtc = value > 24 ? ((byte)((byte)24)) : value;
                this.OnPropertyChanged("ShiftFromUtc");
                this.OnPropertyChanged("ShiftFromUtcString");
            }
        }
        public string ShiftFromUtcString
        {
            get { return ShiftFromUtc.ToString(); }
            set
            {
                // Goes through ShiftFromUtc, so text input is capped at 24 in the same way.
                ShiftFromUtc = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, ShiftFromUtc);
                this.OnPropertyChanged("ShiftFromUtcString");
            }
        }

        public void UpdateVersion()
        {
        }
    }
}

/*
 * Holds the time synchronization settings: the interface used, whether time requests are sent, the
 * NTP server address and port, and the multicast options. The request flag also drives a derived
 * Visibility, so dependent fields show only while requests are on. The port has a text twin parsed
 * through InputValueValidator. The multicast and interval properties are plain auto-properties
 * that raise no change notice.
 */
using System;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Ntp : NotifyPropertyChanged
    {
        private LanPortEnum _ethPort;
        private bool _sendTimeRequest;
        private ushort _ntpPort;

        public string Name { get; set; }

        public string EthPortDescription => PeldeZa.Properties.Localization.Interface;
        public string EthPortToolTip => EthPortDescription;
        public LanPortEnum EthPort
        {
            get { return _ethPort; }
            set
            {
                _ethPort = value;
                OnPropertyChanged("EthPort");
            }
        }

        /// <summary>
        /// Visible while requests are on and Collapsed otherwise, so hidden fields take no layout
        /// space.
        /// </summary>
        public Visibility SendTimeRequestVisibility => _sendTimeRequest ? Visibility.Visible : Visibility.Collapsed;

        public string SendTimeRequestDescription => PeldeZa.Properties.Localization.SntpSynchronizeTime;
        public string SendTimeRequestToolTip => SendTimeRequestDescription;
        public bool SendTimeRequest
        {
            get { return _sendTimeRequest; }
            set
            {
                _sendTimeRequest = value;
                OnPropertyChanged("SendTimeRequest");
                // Announced together with the flag, since the visibility is computed from it.
                OnPropertyChanged("SendTimeRequestVisibility");
            }
        }

        public string IpNtpServerDescription => "IP Address";
        public string IpNtpServerToolTip => IpNtpServerDescription;
        /// <summary>
        /// A public backing property: writing it directly bypasses the notice raised by
        /// IpNtpServer.
        /// </summary>
        public IpAddress2 _ipNtpServer { get; set; }
        public IpAddress2 IpNtpServer
        {
            get { return _ipNtpServer; }
            set
            {
                _ipNtpServer = value;
                OnPropertyChanged("IpNtpServer");
            }
        }

        public string NtpPortDescription => "Port";
        public string NtpPortToolTip => NtpPortDescription;
        public UInt16 NtpPort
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
                // Parsed as a 16-bit unsigned value, so any port from 0 to 65535 can be stored.
                NtpPort = InputValueValidator.ConvertToUint16Valid(value, NtpPort);
                OnPropertyChanged("NtpPortString");
            }
        }

        // (v.2.0.0A) ping, ntp по multicast

        /// <summary>
        /// (v.2.0.0A) включить получение NTP multicast сообщений от сервера может 1 клиент
        /// </summary>
        public bool ReceiveMulticastNtpTime { get; set; }

        /// <summary>
        /// (v.2.0.0A) период отправки NTP Time Request
        /// </summary>
        public UInt16 IntervalToSendTimeRequest { get; set; }
        
        /// <summary>
        /// (v.2.0.0A) IP address группы multicast
        /// </summary>
        public IpAddress2 IpMulticast { get; set; }

        /// <summary>
        /// Like the multicast properties above, set without a change notice.
        /// </summary>
        public MAC_adr MacMulticast { get; set; }

        public void UpdateVersion()
        {
            
        }
    }
}

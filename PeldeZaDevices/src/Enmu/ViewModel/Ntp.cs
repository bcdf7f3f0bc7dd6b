/*
 * Holds one device's NTP/SNTP time settings for data binding, with a label and tooltip beside each
 * value. Every setter stores its value and then raises change notifications for itself and for any
 * string or visibility property derived from it. The Ethernet port choices are fetched from
 * EnmuFeatures on each read, so after that list may have changed, call UpdateEthPort to re-check
 * the current selection. Each numeric value has a typed property and a string twin. The string
 * setter converts text through InputValueValidator, handing it the current value, and then assigns
 * through the typed setter, which clamps the value where a range applies.
 */
using PeldeZa.Encs.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using EnsCommon;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Ntp : NotifyPropertyChanged
    {
        protected EnmuViewModel _viewModel { get; set; }

        public String Name { get; set; }

        public String EthPortDescription { get { return Localization.Interface; } }
        public String EthPortToolTip { get { return EthPortDescription; } }
        /// <summary>
        /// Calls GetListEthernetPort with the view model on every read, so bound views and
        /// UpdateEthPort see whatever port list the view model reports at that moment.
        /// </summary>
        public List<EnumDescriptor> EthPortList { get { return EnmuFeatures.GetListEthernetPort(_viewModel); } }

        EnumDescriptor _ethPort;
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
        /// If the current EthPort is not in the list (including when it is still null), this
        /// selects the first entry, and First throws if the list is empty. Both notifications are
        /// raised afterwards, so the view re-reads the list and the selection even when the
        /// selection did not change.
        /// </summary>
        public void UpdateEthPort()
        {
            if (EthPortList.IndexOf(EthPort) < 0)
            {
                EthPort = EthPortList.First();
            }

            OnPropertyChanged("EthPort");
            OnPropertyChanged("EthPortList");
        }

        bool _sendTimeRequest;
        /// <summary>
        /// Derived from the same flag as SendTimeRequest, so the SendTimeRequest setter has to
        /// raise this name as well.
        /// </summary>
        public Visibility SendTimeRequestVisibility { get { return _sendTimeRequest ? Visibility.Visible : Visibility.Collapsed; } }

        public String SendTimeRequestDescription { get { return Localization.SntpSynchronizeTime; } }
        public String SendTimeRequestToolTip { get { return SendTimeRequestDescription; } }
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

        public String IpNtpServerDescription { get { return "IP Address"; } }
        public String IpNtpServerToolTip { get { return IpNtpServerDescription; } }
        /// <summary>
        /// Assigning this public backing property directly raises no notification, so go through
        /// IpNtpServer when bound views must update.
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

        public String NtpPortDescription { get { return "Port"; } }
        public String NtpPortToolTip { get { return NtpPortDescription; } }
        ushort _ntpPort;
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
        public String NtpPortString
        {
            get { return NtpPort.ToString(); }
            set
            {
                // The converted value goes through the NtpPort setter, which also announces
                // NtpPortString.
                NtpPort = InputValueValidator.ConvertToUint16Valid(value, NtpPort);
                OnPropertyChanged("NtpPortString");
            }
        }

        public String ShiftFromUtcDescription { get { return Localization.TimeZone; } }
        public String ShiftFromUtcToolTip { get { return ShiftFromUtcDescription; } }
        sbyte _shiftFromUtc;
        public sbyte ShiftFromUtc
        {
            get { return _shiftFromUtc; }
            set
            {
                // Clamps to the range -23 to 23, so 30 is stored as 23 and -40 as -23; values in
                // between are kept as given.
                _shiftFromUtc = (sbyte)((value > 23) ? 23 : ((value < -23) ? -23 : value));
                OnPropertyChanged("ShiftFromUtc");
                OnPropertyChanged("ShiftFromUtcString");
            }
        }
        public String ShiftFromUtcString
        {
            get { return ShiftFromUtc.ToString(); }
            set
            {
                // The converted number is then clamped by the ShiftFromUtc setter, so if the
                // validator yields 50, the stored value is 23.
                ShiftFromUtc = InputValueValidator.ConvertToInt8Valid(value, ShiftFromUtc);
                OnPropertyChanged("ShiftFromUtcString");
            }
        }

        /// <summary>
        /// These auto-properties raise no change notifications, so bound views are not told about
        /// changes made to them in code.
        /// </summary>
        public bool ReceiveMulticastNtpTime { get; set; }
        public ushort IntervalToSendTimeRequest { get; set; }
        public IpAddress2 IpMulticast { get; set; }
        public MAC_adr MacMulticast { get; set; }

        /// <summary>
        /// Stores the view model that EthPortList reads. EthPort and IpNtpServer start out null,
        /// and the numeric values start at 0.
        /// </summary>
        public Ntp(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void UpdateVersion()
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One UDP port: broadcast addresses, VLAN, local and remote ports and the IEC 101 field
    /// lengths carried over it.
    /// </summary>
    public class UdpPort : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public UdpPort(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            MAC_broadcast = new MAC_adr();
            IP_broadcast = new IpAddress2();
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private MAC_adr _mAC_broadcast;
        public MAC_adr MAC_broadcast
        {
            get { return _mAC_broadcast; }
            set
            {
                _mAC_broadcast = value;
                OnPropertyChanged(nameof(MAC_broadcast));
            }
        }

        private IpAddress2 _iP_broadcast;
        public IpAddress2 IP_broadcast
        {
            get { return _iP_broadcast; }
            set
            {
                _iP_broadcast = value;
                OnPropertyChanged(nameof(IP_broadcast));
            }
        }

        private bool _useVlan;
        public bool UseVlan
        {
            get { return _useVlan; }
            set
            {
                _useVlan = value;
                OnPropertyChanged(nameof(UseVlan));
            }
        }

        private ushort _vlan;
        public ushort Vlan
        {
            get { return _vlan; }
            set
            {
                _vlan = value;
                OnPropertyChanged(nameof(Vlan));
            }
        }

        private bool _synhronization;
        public bool Synhronization
        {
            get { return _synhronization; }
            set
            {
                _synhronization = value;
                OnPropertyChanged(nameof(Synhronization));
            }
        }

        private ushort _localPort;
        public ushort LocalPort
        {
            get { return _localPort; }
            set
            {
                _localPort = value;
                OnPropertyChanged(nameof(LocalPort));
                OnPropertyChanged(nameof(LocalPortString));
            }
        }

        private ushort _remotePort;
        public ushort RemotePort
        {
            get { return _remotePort; }
            set
            {
                _remotePort = value;
                OnPropertyChanged(nameof(RemotePort));
                OnPropertyChanged(nameof(RemotePortString));
            }
        }

        private bool _lenChannelAddress;
        public bool LenChannelAddress
        {
            get { return _lenChannelAddress; }
            set
            {
                _lenChannelAddress = value;
                OnPropertyChanged(nameof(LenChannelAddress));
            }
        }

        private bool _lenAsduAddress;
        public bool LenAsduAddress
        {
            get { return _lenAsduAddress; }
            set
            {
                _lenAsduAddress = value;
                OnPropertyChanged(nameof(LenAsduAddress));
            }
        }

        private bool _lenCOT;
        public bool LenCOT
        {
            get { return _lenCOT; }
            set
            {
                _lenCOT = value;
                OnPropertyChanged(nameof(LenCOT));
            }
        }

        private bool _lenElementAddress;
        public bool LenElementAddress
        {
            get { return _lenElementAddress; }
            set
            {
                _lenElementAddress = value;
                OnPropertyChanged(nameof(LenElementAddress));
            }
        }

        public string LocalPortString
        {
            get { return LocalPort.ToString(); }
            set { LocalPort = InputValueValidator.ConvertToUint16Valid(value, LocalPort); }
        }

        public string RemotePortString
        {
            get { return RemotePort.ToString(); }
            set { RemotePort = InputValueValidator.ConvertToUint16Valid(value, RemotePort); }
        }

        /// <summary>
        /// The LAN settings decide whether the port is offered.
        /// </summary>
        public void UpdateAvailable()
        {
            OnPropertyChanged(string.Empty);
        }
    }
}

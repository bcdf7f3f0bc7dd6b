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
    /// One UDP port used by SNMP.
    /// </summary>
    public class UdpSnmpPort : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public UdpSnmpPort(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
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

        private ushort _localPort;
        public ushort LocalPort
        {
            get { return _localPort; }
            set
            {
                _localPort = value;
                OnPropertyChanged(nameof(LocalPort));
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
            }
        }

    }
}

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
    /// The UDP ports used by SNMP.
    /// </summary>
    public class UdpSnmpPorts : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public UdpSnmpPorts(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListUdpSnmpPorts = new ObservableCollection<UdpSnmpPort>();
        }

        public ObservableCollection<UdpSnmpPort> ListUdpSnmpPorts { get; set; }
    }
}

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
    /// The UDP ports of the device.
    /// </summary>
    public class UdpPorts : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public UdpPorts(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListUdpPorts = new ObservableCollection<UdpPort>();
        }

        public ObservableCollection<UdpPort> ListUdpPorts { get; set; }

        public void UpdateVersion()
        {
            foreach (var port in ListUdpPorts)
            {
                port.UpdateAvailable();
            }
        }
    }
}

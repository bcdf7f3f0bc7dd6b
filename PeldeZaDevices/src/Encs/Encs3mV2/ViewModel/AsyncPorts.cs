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
    /// The serial ports (UARTs) of the device.
    /// </summary>
    public class AsyncPorts : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public AsyncPorts(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListAsyncPorts = new ObservableCollection<AsyncPort>();
        }

        public ObservableCollection<AsyncPort> ListAsyncPorts { get; set; }

        public void UpdateVersion()
        {
            foreach (var port in ListAsyncPorts)
            {
                port.UpdateVersion();
            }
        }
    }
}

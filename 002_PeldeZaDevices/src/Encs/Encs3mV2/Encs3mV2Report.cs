using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2Report : DeviceReport
    {
        protected Encs3mV2ViewModel _viewModel;

        public virtual void Init(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}

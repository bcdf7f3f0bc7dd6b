using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SmsSettings : NotifyPropertyChanged
    {
        public SmsSettings(Encm3V5ViewModel viewModel)
        {
        }
    }
}

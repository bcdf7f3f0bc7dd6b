/*
 * Code-behind for the LogicDoParameterTuTsHeader WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для LogicDoParameterTuTsHeader.xaml
    /// </summary>
    public partial class LogicDoParameterTuTsHeader : UserControl
    {
        public LogicDoParameterTuTsHeader()
        {
            // Code that reads named elements belongs after this call.
            InitializeComponent();
        }
    }
}

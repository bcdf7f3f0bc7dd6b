/*
 * Code-behind for the SiriusTuSetting WPF user control; its constructor only builds the declared
 * element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для SiriusTuSetting.xaml
    /// </summary>
    public partial class SiriusTuSetting : UserControl
    {
        public SiriusTuSetting()
        {
            // Named child elements are null until this call has run.
            InitializeComponent();
        }
    }
}

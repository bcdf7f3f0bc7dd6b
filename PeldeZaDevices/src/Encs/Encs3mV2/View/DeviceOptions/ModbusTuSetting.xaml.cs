/*
 * Code-behind for the ModbusTuSetting WPF user control; its constructor only builds the declared
 * element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusTuSetting.xaml
    /// </summary>
    public partial class ModbusTuSetting : UserControl
    {
        public ModbusTuSetting()
        {
            // Named child elements exist only once this call returns.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the ModbusRegisterOrderTi WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusDoubleRegisterOrderTi.xaml
    /// </summary>
    public partial class ModbusRegisterOrderTi : UserControl
    {
        public ModbusRegisterOrderTi()
        {
            // Named child elements exist only after this call returns.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the ModbusRegisterOrderTiHeader WPF user control; its constructor only builds
 * the declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusDoubleRegisterOrderTiHeader.xaml
    /// </summary>
    public partial class ModbusRegisterOrderTiHeader : UserControl
    {
        public ModbusRegisterOrderTiHeader()
        {
            // Setup that touches named elements must come after this call.
            InitializeComponent();
        }
    }
}

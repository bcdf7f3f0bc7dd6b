/*
 * Code-behind for the ModbusDoubleRegisterTi WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusDoubleRegisterTi.xaml
    /// </summary>
    public partial class ModbusDoubleRegisterTi : UserControl
    {
        public ModbusDoubleRegisterTi()
        {
            // Named child elements are null until this call has run.
            InitializeComponent();
        }
    }
}

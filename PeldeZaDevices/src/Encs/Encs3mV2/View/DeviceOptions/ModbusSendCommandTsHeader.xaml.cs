/*
 * Code-behind for the ModbusSendCommandTsHeader WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusSendCommandTsHeader.xaml
    /// </summary>
    public partial class ModbusSendCommandTsHeader : UserControl
    {
        public ModbusSendCommandTsHeader()
        {
            // Code that reads named elements belongs after this call.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the ModbusTuSettingHeader WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusTuSettingsHeader.xaml
    /// </summary>
    public partial class ModbusTuSettingHeader : UserControl
    {
        public ModbusTuSettingHeader()
        {
            // Any setup using named elements must follow this call.
            InitializeComponent();
        }
    }
}

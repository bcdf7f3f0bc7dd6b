/*
 * Code-behind for the SiriusTuSettingHeader WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для SiriusTuSettingHeader.xaml
    /// </summary>
    public partial class SiriusTuSettingHeader : UserControl
    {
        public SiriusTuSettingHeader()
        {
            // Keep this first, since named elements are created here.
            InitializeComponent();
        }
    }
}

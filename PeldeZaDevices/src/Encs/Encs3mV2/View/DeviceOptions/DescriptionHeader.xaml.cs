/*
 * Code-behind for the DescriptionHeader WPF user control; its constructor only builds the declared
 * element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для DescriptionHeader.xaml
    /// </summary>
    public partial class DescriptionHeader : UserControl
    {
        public DescriptionHeader()
        {
            // Named elements exist only after this call, so later setup must follow it.
            InitializeComponent();
        }
    }
}

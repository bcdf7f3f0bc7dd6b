/*
 * Code-behind for the TimeBeforePollHeader WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для TimeBeforePoolHeader.xaml
    /// </summary>
    public partial class TimeBeforePollHeader : UserControl
    {
        public TimeBeforePollHeader()
        {
            // Code that touches named elements has to come after this call.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the TimeBeforePoll WPF user control; its constructor only builds the declared
 * element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для TimeBeforePool.xaml
    /// </summary>
    public partial class TimeBeforePoll : UserControl
    {
        public TimeBeforePoll()
        {
            // Named child elements exist only after this call returns.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose layout and bindings are declared in its XAML.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для TimeoutAfterReceiveHeader.xaml
    /// </summary>
    public partial class TimeoutAfterReceiveHeader : UserControl
    {
        public TimeoutAfterReceiveHeader()
        {
            // Parses the markup and creates the child controls before the instance is shown.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для TimeoutAfterReceive.xaml
    /// </summary>
    public partial class TimeoutAfterReceive : UserControl
    {
        public TimeoutAfterReceive()
        {
            // Creates the elements declared in the markup and attaches any handlers named there.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose only work is loading its XAML markup.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ReservingHeader.xaml
    /// </summary>
    public partial class ReservingHeader : UserControl
    {
        public ReservingHeader()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }
    }
}

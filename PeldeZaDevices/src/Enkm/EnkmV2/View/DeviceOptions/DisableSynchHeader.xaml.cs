/*
 * Code-behind for a WPF header user control; its constructor only calls InitializeComponent to
 * build the layout declared in XAML.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View.DeviceOptions
{
    /// <summary>
    /// Interaction logic for DisableSynchHeader.xaml
    /// </summary>
    public partial class DisableSynchHeader : UserControl
    {
        
        public DisableSynchHeader()
        {
            InitializeComponent();
        }
    }
}

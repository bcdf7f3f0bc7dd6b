/*
 * WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    public partial class GprsMessagesSettingsView : UserControl
    {
        public GprsMessagesSettingsView()
        {
            InitializeComponent();
        }
    }
}

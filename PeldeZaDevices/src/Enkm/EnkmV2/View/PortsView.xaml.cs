using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// A page of the EnkmV2 tree; its DataContext is the EnkmV2 view model.
    /// </summary>
    public partial class PortsView : UserControl
    {
        public PortsView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3m.View
{
    /// <summary>
    /// The Ports node of an ENCS-3M: speed, parity, synchronisation and RS-485 timing of each
    /// serial port.
    /// </summary>
    public partial class PortsView : UserControl
    {
        public PortsView()
        {
            InitializeComponent();
        }
    }
}

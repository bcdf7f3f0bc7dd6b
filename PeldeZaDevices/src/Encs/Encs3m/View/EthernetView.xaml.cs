using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3m.View
{
    /// <summary>
    /// The Network node of an ENCS-3M: address, DHCP and NetBIOS name of each Ethernet interface.
    /// </summary>
    public partial class EthernetView : UserControl
    {
        public EthernetView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace PeldeZa.Devices.Bkv.View
{
    /// <summary>
    /// The LANs of the unit: address, NetBIOS name, DHCP and the NTP server of each.
    /// </summary>
    public partial class EthernetView : UserControl
    {
        public EthernetView()
        {
            InitializeComponent();
        }
    }
}

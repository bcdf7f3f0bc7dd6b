using System.Windows.Controls;

namespace PeldeZa.Devices.Bkv.View
{
    /// <summary>
    /// The RS-485-2 port: IRIG or PPS output, the IRIG type, the shifts from the GPS PPS and the pulse length.
    /// </summary>
    public partial class PortRs485_2View : UserControl
    {
        public PortRs485_2View()
        {
            InitializeComponent();
        }
    }
}

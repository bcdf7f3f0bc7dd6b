using System.Windows.Controls;

namespace PeldeZa.Devices.Bkv.View
{
    /// <summary>
    /// The unit's common settings: description, password, time zone, synchronisation without satellites, the GPS UART.
    /// </summary>
    public partial class CommonView : UserControl
    {
        public CommonView()
        {
            InitializeComponent();
        }
    }
}

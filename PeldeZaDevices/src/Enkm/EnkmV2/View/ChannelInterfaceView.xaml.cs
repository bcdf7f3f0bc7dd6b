/*
 * Code-behind that only loads this control's markup at construction.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    public partial class ChannelInterfaceView : UserControl
    {
        public ChannelInterfaceView()
        {
            this.InitializeComponent();
        }
    }
}

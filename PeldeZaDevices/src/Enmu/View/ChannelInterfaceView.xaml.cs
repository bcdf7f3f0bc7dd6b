/*
 * Code-behind that only loads the control's XAML.
 */
using System.Windows.Controls;


namespace PeldeZa.Devices.Enmu.View
{
    public partial class ChannelInterfaceView : UserControl
    {
        public ChannelInterfaceView()
        {
            this.InitializeComponent();
        }
    }
}

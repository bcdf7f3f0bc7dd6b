/*
 * Code-behind that only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu.View
{
    public partial class ChannelInterfaceHeaderView : UserControl
    {
        public ChannelInterfaceHeaderView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for the channel interface header control; it only loads the control's markup.
 */
using System.Windows.Controls;


namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для ChannelInterfaceHeaderView.xaml
    /// </summary>
    public partial class ChannelInterfaceHeaderView : UserControl
    {
        public ChannelInterfaceHeaderView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the channel interface control, which only loads its XAML markup.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для ChannelInterfaceView.xaml
    /// </summary>
    public partial class ChannelInterfaceView : UserControl
    {
        public ChannelInterfaceView()
        {
            InitializeComponent();
        }
    }
}

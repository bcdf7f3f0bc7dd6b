using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Interaction logic for ChannelView.xaml
    /// </summary>
    public partial class ChannelView
    {
        /// <summary>
        /// The layout is defined in the XAML file.
        /// </summary>
        public ChannelView()
        {
            InitializeComponent();
        }
    }
}

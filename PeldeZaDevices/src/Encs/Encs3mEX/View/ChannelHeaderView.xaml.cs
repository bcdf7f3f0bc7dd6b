using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Interaction logic for ChannelHeaderView.xaml
    /// </summary>
    public partial class ChannelHeaderView
    {
        /// <summary>
        /// The layout is defined in the XAML file.
        /// </summary>
        public ChannelHeaderView()
        {
            InitializeComponent();
        }
    }
}

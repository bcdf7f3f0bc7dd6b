using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3m.View
{
    /// <summary>
    /// The Channels node of an ENCS-3M: the settings of each transmission channel.
    /// </summary>
    public partial class ChannelsSettingsView : UserControl
    {
        public ChannelsSettingsView(Encs3mViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}

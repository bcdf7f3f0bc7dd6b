using System.Windows.Controls;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// The groups page of the EnkmV2 tree.
    /// </summary>
    public partial class GroupsView : UserControl
    {
        public GroupsView(EnkmV2ViewModel viewModel)
        {
            InitializeComponent();
            // The nested view gets the model before any user action, because its drag and drop
            // reads it.
            GroupsMainView.Init(viewModel);
        }
    }
}

/*
 * Hosts the groups main view and passes it the view model at construction, which its drag-and-drop
 * reordering needs.
 */
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;


namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    public partial class GroupsView : UserControl
    {
        public GroupsView(Encs3mV2ViewModel encsViewModel)
        {
            this.InitializeComponent();
            this.GroupsMainView.Init(encsViewModel);
        }
    }
}

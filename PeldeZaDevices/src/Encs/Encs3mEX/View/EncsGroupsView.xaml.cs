/*
 * Hosts the groups view and passes the shared view model to it at construction.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows.Controls;


namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public partial class EncsGroupsView : UserControl
    {
        public EncsGroupsView(Encs3mEXViewModel encsViewModel)
        {
            InitializeComponent();
            encsGroupsMainView.Init(encsViewModel);
        }
    }
}

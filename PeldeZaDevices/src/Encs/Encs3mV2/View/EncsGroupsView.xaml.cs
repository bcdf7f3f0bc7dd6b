/*
 * Hosts the groups editor and passes the shared view model to its inner encsGroupsMainView during
 * construction.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    ///     Interaction logic for EncsGroupsView.xaml
    /// </summary>
    public partial class EncsGroupsView : UserControl
    {
        public EncsGroupsView(Encs3mV2ViewModel encsViewModel)
        {
            InitializeComponent();
            encsGroupsMainView.Init(encsViewModel);
        }
    }
}

/*
 * Builds the groups view and gives the view model to its inner groups grid view.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View {
	public partial class EncsGroupsView : UserControl {
		public EncsGroupsView(Encm3V5ViewModel viewModel) {
			InitializeComponent();
			groupsMainView.Init(viewModel);
		}
	}
}

/*
 * Code-behind for a XAML view that is its own DataContext, so bindings reach the page object
 * through gooseDeviceParameterAssignPage, which stays null until assigned.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public partial class GooseDeviceParameterAssignPageView : UserControl
	{
		#region Properties
		private GooseDeviceParametersAssignPage _gooseDeviceParameterAssignPage;

		public GooseDeviceParametersAssignPage gooseDeviceParameterAssignPage
		{
			get { return _gooseDeviceParameterAssignPage; }
			set
			{
				_gooseDeviceParameterAssignPage = value;
				// Reassign the DataContext so bindings through
				// gooseDeviceParameterAssignPage pick up the new value.
				DataContext = null;
				// Clearing first forces a DataContext change even though the same object is set
				// again.
				DataContext = this;
			}
		}
		#endregion

		public GooseDeviceParameterAssignPageView()
		{
			InitializeComponent();
			this.DataContext = this;
		}
	}
}

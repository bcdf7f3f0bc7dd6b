using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public partial class GooseDeviceParameterAssignPageView : UserControl
	{
		#region Properties
		public GooseDeviceParametersAssignPage gooseDeviceParameterAssignPage { get; set; }
		#endregion

		public GooseDeviceParameterAssignPageView()
		{
			InitializeComponent();
			this.DataContext = this;
		}
	}
}

using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public partial class GooseDeviceParameterAssignPageView : UserControl
    {
        /// <summary>
        /// The view sets DataContext to itself, so bindings reach the page through this property.
        /// </summary>
        public GooseDeviceParametersAssignPage gooseDeviceParameterAssignPage { get; set; }
        public GooseDeviceParameterAssignPageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}

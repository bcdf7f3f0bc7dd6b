/*
 * Code-behind for the shared assignment view, which is its own DataContext. Its XAML reaches the
 * page through gooseDeviceParameterAssignPage.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public partial class GooseDeviceParameterAssignPageView : UserControl
    {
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
                DataContext = this;
            }
        }
        public GooseDeviceParameterAssignPageView()
        {
            InitializeComponent();
            // Set here as well, so bindings resolve at once; they see a null page until the
            // property setter runs.
            DataContext = this;
        }
    }
}

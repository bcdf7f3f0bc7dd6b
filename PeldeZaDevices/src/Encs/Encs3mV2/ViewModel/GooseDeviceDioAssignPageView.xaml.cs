/*
 * Code-behind that makes the control its own DataContext, so the XAML binds through the
 * gooseDeviceDioAssignPage property to the page.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public partial class GooseDeviceDioAssignPageView : UserControl
    {
        public GooseDeviceDioAssignPage gooseDeviceDioAssignPage { get; set; }
        public GooseDeviceDioAssignPageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}

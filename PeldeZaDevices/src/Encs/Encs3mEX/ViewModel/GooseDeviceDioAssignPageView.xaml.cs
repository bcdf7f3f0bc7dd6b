/*
 * Code-behind for the DI view, which is its own DataContext so its XAML binds through
 * gooseDeviceDioAssignPage.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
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

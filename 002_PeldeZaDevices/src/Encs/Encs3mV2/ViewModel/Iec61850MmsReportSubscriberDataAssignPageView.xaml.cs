using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// The rows of the data assignment page; the page is reached through parameterAssignPage.
    /// </summary>
    public partial class Iec61850MmsReportSubscriberDataAssignPageView : UserControl
    {
        public Iec61850MmsReportSubscriberDataAssignPage parameterAssignPage { get; set; }

        public Iec61850MmsReportSubscriberDataAssignPageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}

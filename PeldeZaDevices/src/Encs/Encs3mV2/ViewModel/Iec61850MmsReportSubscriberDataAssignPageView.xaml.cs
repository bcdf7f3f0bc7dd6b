using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// The rows of the data assignment page; the page is reached through parameterAssignPage.
    /// </summary>
    public partial class Iec61850MmsReportSubscriberDataAssignPageView : UserControl
    {
        private Iec61850MmsReportSubscriberDataAssignPage _parameterAssignPage;

        public Iec61850MmsReportSubscriberDataAssignPage parameterAssignPage
        {
            get { return _parameterAssignPage; }
            set
            {
                _parameterAssignPage = value;
                // Reassign the DataContext so bindings through parameterAssignPage pick up the
                // new value.
                DataContext = null;
                DataContext = this;
            }
        }

        public Iec61850MmsReportSubscriberDataAssignPageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}

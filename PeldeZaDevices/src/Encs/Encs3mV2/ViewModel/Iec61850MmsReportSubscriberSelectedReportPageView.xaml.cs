using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// The reports of the file; the selection goes to the shared importer.
    /// </summary>
    public partial class Iec61850MmsReportSubscriberSelectedReportPageView : UserControl
    {
        private Iec61850MmsReportSubscriberSelectedReportPage _subscriberSelectedReportPage;

        public Iec61850MmsReportSubscriberSelectedReportPage subscriberSelectedReportPage
        {
            get { return _subscriberSelectedReportPage; }
            set
            {
                _subscriberSelectedReportPage = value;
                // Reassign the DataContext so bindings through subscriberSelectedReportPage pick
                // up the new value.
                DataContext = null;
                DataContext = this;
            }
        }

        public Iec61850MmsReportSubscriberSelectedReportPageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}

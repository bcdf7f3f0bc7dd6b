using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// The reports of the file; the selection goes to the shared importer.
    /// </summary>
    public partial class Iec61850MmsReportSubscriberSelectedReportPageView : UserControl
    {
        public Iec61850MmsReportSubscriberSelectedReportPage subscriberSelectedReportPage { get; set; }

        public Iec61850MmsReportSubscriberSelectedReportPageView()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}

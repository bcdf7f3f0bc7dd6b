/*
 * Provides the second page of the MMS report wizard, which shows the importer's reports and allows
 * Next when a report is selected. Because SelectedReport falls back to the first report, any
 * non-empty load already satisfies it.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850MmsReportSubscriberSelectedReportPage : WizardPageControl
    {
        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }

        public Iec61850MmsReportSubscriberSelectedReportPage()
        {
            Control = new Iec61850MmsReportSubscriberSelectedReportPageView() { subscriberSelectedReportPage = this };
        }

        public override void AfterNavigate()
        {
            base.AfterNavigate();
            OnPropertyChanged("Importer");
        }

        public override bool ReadyNext()
        {
            return Importer != null ? Importer.SelectedReport != null : false;
        }
    }
}

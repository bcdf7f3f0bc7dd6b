using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Wizard page where the user picks one report from those loaded from the file.
    /// </summary>
    public class Iec61850MmsReportSubscriberSelectedReportPage : WizardPageControl
    {
        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }

        public Iec61850MmsReportSubscriberSelectedReportPage()
        {
            Control = new Iec61850MmsReportSubscriberSelectedReportPageView { subscriberSelectedReportPage = this };
        }

        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // The view re-reads the reports the file page loaded.
            OnPropertyChanged(nameof(Importer));
        }

        public override bool ReadyNext()
        {
            return Importer != null && Importer.SelectedReport != null;
        }
    }
}

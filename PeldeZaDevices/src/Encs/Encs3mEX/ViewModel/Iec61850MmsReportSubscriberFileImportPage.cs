/*
 * Provides the first page of the MMS report wizard. It loads reports into the shared importer from
 * the path shown in its view, and allows Next once at least one report is present.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Windows;
using EnsCommon;


namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850MmsReportSubscriberFileImportPage : WizardPageControl
    {


        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }


        public Iec61850MmsReportSubscriberFileImportPage()
        {
            Control = new Iec61850MmsReportSubscriberFileImportPageView() { subscriberFileImportPage = this };
        }

        public void TryImportReports()
        {
            if(Importer != null)
            {
                // Reads the path directly from the view's text box. The returned flag goes unused,
                // because ReadyNext checks Reports itself.
                bool result = Importer.TryLoadReports((((Iec61850MmsReportSubscriberFileImportPageView)Control).fileNameTextBox.Text));

            }
        }


        public override bool ReadyNext()
        {
            // A null or empty Reports collection blocks Next.
            return (Importer != null) ? (Importer.Reports?.Count > 0) : false;
        }

        public override void Reset()
        {
            base.Reset();
        }
    }
}

/*
 * Wraps an Iec61850FileImportPageView as a wizard page and hands the file name in the view's text
 * box to the importer, if one is set.
 */
namespace PeldeZa.Encs.Common
{
    public class Iec61850FileImportPage : WizardPageControl
    {
        public Iec61850FileImporter Importer { get; set; }

        public Iec61850FileImportPage(Iec61850FileImporter importer)
        {
            Importer = importer;
            Control = new Iec61850FileImportPageView() { fileImportPage = this };
        }

        public void TryImportIeds()
        {
            Importer?.TryImportIeds((Control as Iec61850FileImportPageView).fileNameTextBox.Text);
        }
    }
}

/*
 * First wizard page. It loads the GOOSE list from the file named in its view into the shared
 * importer, and lets the wizard move on only once at least one GOOSE has been loaded.
 */
using PeldeZa.Encs.Common;

using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberFileImportPage : WizardPageControl
    {
        public GooseSubscriberFileImporter Importer { get; set; }
        public GooseSubscriberFileImportPage()
        {
            Control = new GooseSubscriberFileImportPageView { gooseSubscriberFileImportPage = this };
        }

        public void TryImportGooses()
        {
            if (Importer != null) 
                Importer.TryLoadGooses(((GooseSubscriberFileImportPageView)Control).fileNameTextBox.Text);
        }
        public override bool ReadyNext()
        {
            // A null Gooses collection makes the lifted comparison false, so navigation stays
            // blocked.
            if (Importer != null)
                return Importer.Gooses?.Count > 0;
            else
                return false; 
        }
        public override void Reset()
        {
            base.Reset();
        }
    }
}

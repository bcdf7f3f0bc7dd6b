/*
 * First wizard page. It loads GOOSE control blocks through Importer from the file named in its
 * view. Moving on is allowed once at least one GOOSE is loaded.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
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
            {
                // Reads the path straight from the view's text box, so Control must still be the
                // GooseSubscriberFileImportPageView built in the constructor. The load result is
                // discarded.
                var unused = Importer.TryLoadGooses(((GooseSubscriberFileImportPageView)Control).fileNameTextBox.Text);
            }
        }

        public override bool ReadyNext()
        {
            // False when Importer or Gooses is null, or when Gooses is empty.
            return Importer != null && Importer.Gooses?.Count > 0;
        }

        public override void Reset()
        {
            base.Reset();
        }
    }
}

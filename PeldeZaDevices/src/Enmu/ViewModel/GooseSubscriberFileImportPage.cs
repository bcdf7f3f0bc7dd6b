/*
 * Wizard page that loads GOOSEs from the file named in its view's text box into Importer, and lets
 * the wizard move on only once at least one GOOSE is loaded.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GooseSubscriberFileImportPage : WizardPageControl
    {
        public GooseSubscriberFileImporter Importer { get; set; }

        public GooseSubscriberFileImportPage() : base()
        {
            Control = new GooseSubscriberFileImportPageView
            {
                gooseSubscriberFileImportPage = this
            };
        }

        public void TryImportGooses()
        {
            if (Importer != null)
            {
                // The file name is read straight from the view's text box, so Control must be a
                // GooseSubscriberFileImportPageView.
                var successful = Importer.TryLoadGooses(((GooseSubscriberFileImportPageView)Control).fileNameTextBox.Text);
            }
        }

        public override bool ReadyNext()
        {
            // A null Importer or Gooses list yields a null comparison, which is false.
            return Importer?.Gooses?.Count > 0;
        }

        public override void Reset()
        {
            base.Reset();

        }
    }
}

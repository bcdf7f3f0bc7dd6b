/*
 * Second wizard page, where a GOOSE is chosen from those loaded on the first page; Next is allowed
 * only when the shared importer holds a selection.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseSubscriberSelectedGoosePage : WizardPageControl
    {
        public GooseSubscriberFileImporter Importer { get; set; }
        public GooseSubscriberSelectedGoosePage()
        {
            Control = new GooseSubscriberSelectedGoosePageView { gooseSubscriberSelectedGoosePage = this };
        }
        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // Re-raises Importer so the view's bindings read the GOOSE list loaded on the previous
            // page.
            OnPropertyChanged(nameof(Importer));
        }
        public override bool ReadyNext()
        {
            if (Importer != null)
                return Importer.SelectedGoose != null;
            else
                return false;
        }
    }
}

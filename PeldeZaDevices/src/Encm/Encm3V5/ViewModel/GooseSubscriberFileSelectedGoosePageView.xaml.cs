/*
 * A wizard page and its WPF view let the user pick one goose entry from the list held by a shared
 * importer. The page builds its view and hands it a back reference, and the view, being its own
 * data context, reads and writes Gooses and SelectedGoose through the page's Importer. The page
 * allows moving on only once the importer has a selected goose.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Bradalia.Common.Iec61850.Cid;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GooseSubscriberSelectedGoosePage : WizardPageControl
    {
        public GooseSubscriberSelectedGoosePage() : base()
        {
            Control = new GooseSubscriberSelectedGoosePageView() { gooseSubscriberSelectedGoosePage = this };
        }
        public GooseSubscriberFileImporter Importer { get; set; }
        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // Raising a change for Importer after navigation makes bindings re-read the importer's
            // current list and selection when the page is shown.
            OnPropertyChanged("Importer");
        }

        public override bool ReadyNext()
        {
            if (Importer != null)
                return Importer.SelectedGoose != null;
            else
                return false;
        }
    }
    /// <summary>
    /// Interaction logic for GooseSubscriberSelectedGoosePageView.xaml
    /// </summary>
    public partial class GooseSubscriberSelectedGoosePageView : UserControl
    {
        public GooseSubscriberSelectedGoosePage gooseSubscriberSelectedGoosePage { get; set; }
        /// <summary>
        /// Both forwarding properties dereference the page and its Importer, so they are valid only
        /// after the page has assigned itself and its Importer is set.
        /// </summary>
        public ObservableCollection<Enip2MCidGoose> Gooses { get { return gooseSubscriberSelectedGoosePage.Importer.Gooses; } }
        public Enip2MCidGoose SelectedGoose { get { return gooseSubscriberSelectedGoosePage.Importer.SelectedGoose; } set { gooseSubscriberSelectedGoosePage.Importer.SelectedGoose = value; } }
        public GooseSubscriberSelectedGoosePageView()
        {
            InitializeComponent();
            this.DataContext = this;
        }
    }
}

/*
 * Provides a wizard page for choosing one GOOSE from a shared importer, together with the view
 * that shows that choice. The view is its own DataContext, and it passes the Gooses list and the
 * SelectedGoose value straight through to the page's Importer. The page raises a change for
 * Importer each time it is shown. Next is allowed only once the importer holds a selected goose.
 * The view's properties dereference the page and its Importer without null checks, so both must be
 * set before bindings read them.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Encs.Common;
using Bradalia.Common.Iec61850.Cid;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class GooseSubscriberSelectedGoosePage : WizardPageControl
    {
        public GooseSubscriberFileImporter Importer { get; set; }

        public GooseSubscriberSelectedGoosePage()
        {
            Control = new GooseSubscriberSelectedGoosePageView() { gooseSubscriberSelectedGoosePage = this };
        }

        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // Raised on every arrival at the page, so anything bound to Importer re-reads the
            // importer's current state.
            OnPropertyChanged("Importer");
        }

        public override bool ReadyNext()
        {
            // A missing importer blocks Next just as a missing selection does.
            return Importer != null ? Importer.SelectedGoose != null : false;
        }
    }
}
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Логика взаимодействия для GooseSubscriberSelectedGoosePageView.xaml
    /// </summary>
    public partial class GooseSubscriberSelectedGoosePageView : UserControl
    {
        public GooseSubscriberSelectedGoosePage gooseSubscriberSelectedGoosePage { get; set; }

        public ObservableCollection<Enip2MCidGoose> Gooses
        {
            get { return gooseSubscriberSelectedGoosePage.Importer.Gooses; }
        }

        public Enip2MCidGoose SelectedGoose
        {
            get { return gooseSubscriberSelectedGoosePage.Importer.SelectedGoose; }
            set
            {
                gooseSubscriberSelectedGoosePage.Importer.SelectedGoose = value;
            }
        }

        public GooseSubscriberSelectedGoosePageView()
        {
            InitializeComponent();
            // Bindings resolve against this view, so writing SelectedGoose from the UI stores the
            // value directly in the shared importer.
            this.DataContext = this;
        }
    }
}

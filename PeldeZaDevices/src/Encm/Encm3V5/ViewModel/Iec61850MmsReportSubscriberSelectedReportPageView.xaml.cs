/*
 * A wizard page and its WPF view let the user choose one report from the list in the shared
 * importer. The view is its own data context and forwards Reports and SelectedReport to the page's
 * Importer, so a selection change lands directly in the importer. The page allows moving on only
 * when a selected report exists, which the importer's getter supplies by default whenever its list
 * is non-empty.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Bradalia.Common.Iec61850.Cid;
using Belvovex.Common;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec61850MmsReportSubscriberSelectedReportPage : WizardPageControl
    {
        public Iec61850MmsReportSubscriberSelectedReportPage() : base()
        {
            Control = new Iec61850MmsReportSubscriberSelectedReportPageView() { subscriberSelectedReportPage = this };
        }
        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }

        public override void AfterNavigate()
        {
            base.AfterNavigate();
            // Raising a change for Importer after navigation makes bindings re-read the reports
            // loaded by the import page.
            OnPropertyChanged("Importer");
        }

        public override bool ReadyNext()
        {
            if (Importer != null)
                return Importer.SelectedReport != null;
            else
                return false;
        }

    }
    /// <summary>
    /// Interaction logic for Iec61850MmsReportSubscriberSelectedReportPageView.xaml
    /// </summary>
    public partial class Iec61850MmsReportSubscriberSelectedReportPageView : UserControl
    {
        public Iec61850MmsReportSubscriberSelectedReportPage subscriberSelectedReportPage { get; set; }
        public ObservableCollection<Enip2MCidReport> Reports { get { return subscriberSelectedReportPage.Importer.Reports; } }
        public Enip2MCidReport SelectedReport { get { return subscriberSelectedReportPage.Importer.SelectedReport; } set { subscriberSelectedReportPage.Importer.SelectedReport = value; } }
        public Iec61850MmsReportSubscriberSelectedReportPageView()
        {
            InitializeComponent();
            this.DataContext = this;
        }

    }
}

/*
 * Provides the view for report selection. It is its own DataContext and passes Reports and
 * SelectedReport through to the page's shared importer. A selection made in the UI is written into
 * the importer, which raises the change notification.
 */
using System.Windows;
using System.Windows.Controls;
using Bradalia.Common.Iec61850.Cid;
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Логика взаимодействия для Iec61850MmsReportSubscriberSelectedReportPageView.xaml
    /// </summary>
    public partial class Iec61850MmsReportSubscriberSelectedReportPageView : UserControl
    {
        /// <summary>
        /// Reports and SelectedReport dereference this page and its Importer without null checks.
        /// </summary>
        public Iec61850MmsReportSubscriberSelectedReportPage subscriberSelectedReportPage { get; set; }

        public ObservableCollection<Enip2MCidReport> Reports
        {
            get { return subscriberSelectedReportPage.Importer.Reports; }
        }

        public Enip2MCidReport SelectedReport
        {
            get { return subscriberSelectedReportPage.Importer.SelectedReport; }
            set
            {
                subscriberSelectedReportPage.Importer.SelectedReport = value;
            }
        }

        public Iec61850MmsReportSubscriberSelectedReportPageView()
        {
            InitializeComponent();
            this.DataContext = this;
        }
    }
}

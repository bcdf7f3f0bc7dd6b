/*
 * Provides the data assignment page's view. The view is its own DataContext and exposes its owning
 * page through parameterAssignPage, so the XAML reaches the page's parameter list and current
 * selection through that property. Assigning a new page resets the DataContext, so the bindings
 * re-evaluate.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Encs.Common;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Interaction logic for Iec61850MmsReportSubscriberDataAssignPageView.xaml
    /// </summary>
    public partial class Iec61850MmsReportSubscriberDataAssignPageView : UserControl
    {
        private Iec61850MmsReportSubscriberDataAssignPage _parameterAssignPage;

        public Iec61850MmsReportSubscriberDataAssignPage parameterAssignPage
        {
            get { return _parameterAssignPage; }
            set
            {
                _parameterAssignPage = value;
                // Reassign the DataContext so bindings through parameterAssignPage pick up the
                // new value.
                DataContext = null;
                DataContext = this;
            }
        }

        public Iec61850MmsReportSubscriberDataAssignPageView()
        {
            InitializeComponent();
            // Set here so bindings have a source before the page is assigned. The property setter
            // re-triggers them later.
            this.DataContext = this;
        }
    }
}

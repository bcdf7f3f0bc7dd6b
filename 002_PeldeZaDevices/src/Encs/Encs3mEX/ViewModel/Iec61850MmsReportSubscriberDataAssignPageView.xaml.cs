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
        /// <summary>
        /// Set by the page right after construction; the XAML reaches the page through this
        /// property.
        /// </summary>
        public Iec61850MmsReportSubscriberDataAssignPage parameterAssignPage { get; set; }

        public Iec61850MmsReportSubscriberDataAssignPageView()
        {
            InitializeComponent();
            this.DataContext = this;
        }
    }
}

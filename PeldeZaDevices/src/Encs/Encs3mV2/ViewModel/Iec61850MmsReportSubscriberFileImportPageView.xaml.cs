using EnsCommon;
using PeldeZa.Properties;
using System.Windows.Forms;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// First page of the report subscriber wizard: choosing the IEC 61850 configuration file.
    /// </summary>
    public partial class Iec61850MmsReportSubscriberFileImportPageView : System.Windows.Controls.UserControl
    {
        private readonly OpenFileDialog openFileDialog;

        public Iec61850MmsReportSubscriberFileImportPage subscriberFileImportPage { get; set; }

        public DelegateCommand OpenScl { get; set; }

        /// <summary>
        /// A chosen file is loaded at once; a cancelled dialog changes nothing.
        /// </summary>
        private void OpenSclAction()
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileNameTextBox.Text = openFileDialog.FileName;
                subscriberFileImportPage.TryImportReports();
            }
        }

        public Iec61850MmsReportSubscriberFileImportPageView()
        {
            InitializeComponent();
            openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "cid";
            openFileDialog.Filter = $"{Localization.ConfigurationFileIec61850} (*.cid, *.icd, *.scd, *.iid)|*.cid;*.icd;*.scd;*.iid";
            OpenScl = new DelegateCommand(a => OpenSclAction(), p => true);
            // Set after OpenScl exists: the button's Command binding reads it when DataContext is set.
            DataContext = this;
        }
    }
}

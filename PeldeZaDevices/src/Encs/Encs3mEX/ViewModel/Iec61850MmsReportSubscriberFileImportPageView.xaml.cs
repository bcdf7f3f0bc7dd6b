/*
 * Provides the view for the report file import page. Its OpenScl command opens a Windows Forms
 * file dialog that lists SCL configuration files. A chosen path is written into fileNameTextBox,
 * and the page is then asked to import it. The command's can-execute check is always true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using PeldeZa.Encs.Common;
using System.Windows.Forms;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Interaction logic for Iec61850MmsReportSubscriberFileImportPageView.xaml
    /// </summary>
    public partial class Iec61850MmsReportSubscriberFileImportPageView : System.Windows.Controls.UserControl
    {
        OpenFileDialog openFileDialog;

        public Iec61850MmsReportSubscriberFileImportPage subscriberFileImportPage { get; set; }

        public EnsCommon.DelegateCommand OpenScl { get; set; }

        private bool CanOpenScl() { return true; }

        private void OpenSclAction()
        {
            System.Windows.Forms.DialogResult dialogResult = openFileDialog.ShowDialog();
            // Cancelling leaves both the text box and the already loaded reports as they were.
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                fileNameTextBox.Text = openFileDialog.FileName;
                // subscriberFileImportPage is set by the page's constructor right after this view
                // is created, so it is available by the time the user clicks.
                subscriberFileImportPage.TryImportReports();
            }
        }

        public Iec61850MmsReportSubscriberFileImportPageView()
        {
            InitializeComponent();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.DefaultExt = "cid";
            // The Forms filter syntax is "label|patterns". Here the label is the localized text
            // followed by the extension list, and the pattern part is "*.cid;*.icd;*.scd;*.iid".
            openFileDialog.Filter = String.Format("{0} {1}", PeldeZa.Properties.Localization.ConfigurationFileIec61850, "(*.cid, *.icd, *.scd, *.iid)|*.cid;*.icd;*.scd;*.iid");
            OpenScl = new EnsCommon.DelegateCommand(a => OpenSclAction(), p => CanOpenScl());
            // Set after OpenScl exists: the button's Command binding reads it when DataContext is set.
            this.DataContext = this;
        }
    }
}

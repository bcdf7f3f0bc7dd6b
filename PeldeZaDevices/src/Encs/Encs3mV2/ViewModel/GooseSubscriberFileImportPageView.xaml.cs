/*
 * Code-behind for the file import view. Its open-file command shows a dialog limited to IEC 61850
 * configuration files, copies the chosen path into the text box and triggers the import on the
 * owning page. The command can always run.
 */
using EnsCommon;
using PeldeZa.Properties;

using System.Windows.Controls;
using System.Windows.Forms;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public partial class GooseSubscriberFileImportPageView : System.Windows.Controls.UserControl
    {
        private OpenFileDialog openFileDialog;
        public GooseSubscriberFileImportPage gooseSubscriberFileImportPage { get; set; }
        public DelegateCommand OpenScl { get; set; }

        private bool CanOpenScl()
        {
            return true;
        }

        private void OpenSclAction()
        {
            var dialogResult = openFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                fileNameTextBox.Text = openFileDialog.FileName;
                // This runs after the text box is filled because the page reads the path from that
                // box; on Cancel neither step happens and any earlier import stays.
                gooseSubscriberFileImportPage.TryImportGooses();
            }
        }
        public GooseSubscriberFileImportPageView()
        {
            InitializeComponent();
            openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "cid";
            // The text before the bar is shown in the dialog; the patterns after it, separated by
            // semicolons, decide which files are listed.
            openFileDialog.Filter = $"{Localization.ConfigurationFileIec61850} (*.cid, *.icd, *.scd, *.iid)|*.cid;*.icd;*.scd;*.iid";
            OpenScl = new DelegateCommand(a => OpenSclAction(), p => CanOpenScl());
            // Set after OpenScl exists: the button's Command binding reads it when DataContext is set.
            DataContext = this;
        }
    }
}

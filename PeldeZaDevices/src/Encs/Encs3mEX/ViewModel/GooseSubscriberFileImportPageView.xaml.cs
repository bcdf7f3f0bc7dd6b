/*
 * Code-behind for the import page. The OpenScl command shows a WinForms OpenFileDialog for SCL
 * files. On OK it puts the chosen path in the text box and asks the page to import it.
 */
using System.Windows.Controls;
using PeldeZa.Properties;
using System.Windows.Forms;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public partial class GooseSubscriberFileImportPageView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created once in the constructor and reused for every OpenScl invocation.
        /// </summary>
        private OpenFileDialog openFileDialog;
        public GooseSubscriberFileImportPage gooseSubscriberFileImportPage { get; set; }

        public DelegateCommand OpenScl { get; set; }
        bool CanOpenScl()
        {
            // Always enabled, so the button never greys out.
            return true;
        }
        void OpenSclAction()
        {
            DialogResult result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                fileNameTextBox.Text = openFileDialog.FileName;
                // Needs gooseSubscriberFileImportPage set; the page constructor assigns it.
                gooseSubscriberFileImportPage.TryImportGooses();
            }
        }

        public GooseSubscriberFileImportPageView()
        {
            InitializeComponent();
            openFileDialog = new OpenFileDialog
            {
                DefaultExt = "cid",
                Filter = $"{Localization.ConfigurationFileIec61850} {"(*.cid, *.icd, *.scd, *.iid)|*.cid;*.icd;*.scd;*.iid"}"
            };
            OpenScl = new DelegateCommand(a => OpenSclAction(), p => CanOpenScl());
            // Set after OpenScl exists: the button's Command binding reads it when DataContext is set.
            DataContext = this;
        }
    }
}

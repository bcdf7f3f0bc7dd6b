using PeldeZa.Properties;
using EnsCommon;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// Логика взаимодействия для Iec61850FileImportPageView.xaml
    /// </summary>
    public partial class Iec61850FileImportPageView : System.Windows.Controls.UserControl
    {
        private OpenFileDialog openFileDialog;

        public Iec61850FileImportPage fileImportPage { get; set; }

        public DelegateCommand OpenScl { get; set; }

        private bool CanOpenScl()
        {
            return true;
        }

        private void OpenSclAction()
        {
            // Import runs only when the dialog returns OK; cancelling leaves the previous file
            // name and any imported devices unchanged.
            var dialogResult = openFileDialog.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                fileNameTextBox.Text = openFileDialog.FileName;
                // fileImportPage must be set before the button is used, since the import reads the
                // path back from fileNameTextBox.
                fileImportPage.TryImportIeds();
            }
        }

        public Iec61850FileImportPageView()
        {
            InitializeComponent();

            openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "cid";
            openFileDialog.Filter = string.Format("{0} {1}", 
                Localization.ConfigurationFileIec61850, 
                "(*.cid, *.icd, *.scd, *.iid)|*.cid;*.icd;*.scd;*.iid");

            // The command is always enabled because CanOpenScl returns true.
            OpenScl = new DelegateCommand(
                (_) => OpenSclAction(),
                (_) => CanOpenScl()
                );
            // Binding to itself lets the "..." button's Command="{Binding OpenScl}" find the
            // OpenScl property on this view. It is set after OpenScl exists: the binding reads the
            // property when DataContext is set, and OpenScl raises no change notice.
            DataContext = this;
        }
    }
}

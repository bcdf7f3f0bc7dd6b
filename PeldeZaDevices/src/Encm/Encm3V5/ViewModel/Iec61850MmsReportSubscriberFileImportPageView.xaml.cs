/*
 * Loads report entries from an IEC 61850 configuration file and offers them to the wizard pages
 * through a shared importer. The view opens a file dialog filtered to cid, icd, scd and iid files,
 * puts the chosen path in its text box and asks the page to import. The page passes the text box
 * contents to TryLoadReports, which refills Reports in place and clears the chosen report. The
 * page allows moving on only when Reports holds at least one entry.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Bradalia.Common.Iec61850.Cid;
using EnsCommon;
using FormsOpenFileDialog = System.Windows.Forms.OpenFileDialog;
using PeldeZa.Properties;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec61850MmsReportSubscriberFileImporter : NotifyPropertyChanged
    {
        private ObservableCollection<Enip2MCidReport> _reports;
        public ObservableCollection<Enip2MCidReport> Reports
        {
            get { return _reports; }
            // SelectedReport is notified too, because its getter depends on Reports.
            private set { _reports = value; OnPropertyChanged("Reports"); OnPropertyChanged("SelectedReport"); }
        }
        private Enip2MCidReport _selectedReport;
        public Enip2MCidReport SelectedReport
        {
            // With no explicit choice, the first report is returned, so a freshly loaded file
            // already has a selection; the result is null when the list is empty or null.
            get { return _selectedReport == null ? (Reports?.Count > 0 ? Reports.First() : _selectedReport) : _selectedReport; }
            set { _selectedReport = value; OnPropertyChanged("SelectedReport"); }
        }

        public string FileName { get; private set; }

        public bool TryLoadReports(string path)
        {
            try
            {
                // FileName keeps only the name part of the path and is set before opening, so it
                // holds the name even when loading fails later.
                FileName = Path.GetFileName(path);
                // The list is cleared before opening. If opening or parsing then fails, the list
                // is left empty or partly filled.
                Reports.Clear();
                // The field is cleared rather than the property, so no change is raised until
                // loading ends; the getter then falls back to the first loaded report.
                _selectedReport = null;
                using (var stream = File.OpenText(path))
                {
                    var dataImporter = new Enip2MCidImporter();

                    foreach (var item in dataImporter.LoadReports(stream))
                    {
                        Reports.Add(item);
                    }
                    OnPropertyChanged("Reports");
                    OnPropertyChanged("SelectedReport");
                }
            }
            catch (Exception err)
            {
                ((MainWindow)Application.Current.MainWindow).LogToFile(err);
            }
            // Returns true when at least one report is loaded, which includes an exception thrown
            // after some reports were already added.
            return Reports?.Count != 0;

        }
        public Iec61850MmsReportSubscriberFileImporter()
        {
            // Reports is created only here and later just cleared and refilled, so views bound to
            // it keep the same collection.
            Reports = new ObservableCollection<Enip2MCidReport>();
        }
    }
    public class Iec61850MmsReportSubscriberFileImportPage : WizardPageControl
    {
        public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }
        public Iec61850MmsReportSubscriberFileImportPage() : base()
        {
            Control = new Iec61850MmsReportSubscriberFileImportPageView() { subscriberFileImportPage = this };
        }
        public void TryImportReports()
        {
            if (Importer != null)
            {
                // The path comes from the view's text box, so Control must still be the view built
                // in the constructor.
                bool imported = Importer.TryLoadReports(((Iec61850MmsReportSubscriberFileImportPageView)Control).fileNameTextBox.Text);
            }
        }

        public override bool ReadyNext()
        {
            if (Importer != null)
                return Importer.Reports?.Count > 0;
            else
                return false;
        }
        public override void Reset()
        {
            base.Reset();
        }
    }

    /// <summary>
    /// Interaction logic for Iec61850MmsReportSubscriberFileImportPageView.xaml
    /// </summary>
    public partial class Iec61850MmsReportSubscriberFileImportPageView : UserControl
    {
        public Iec61850MmsReportSubscriberFileImportPage subscriberFileImportPage { get; set; }
        public DelegateCommand OpenScl { get; set; }
        FormsOpenFileDialog openFileDialog;
        private bool CanOpenScl() { return true; }
        private void OpenSclAction()
        {
            // Cancelling the dialog leaves the text box and the loaded reports unchanged.
            System.Windows.Forms.DialogResult result = openFileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                fileNameTextBox.Text = openFileDialog.FileName;
                subscriberFileImportPage.TryImportReports();
            }

        }
        public Iec61850MmsReportSubscriberFileImportPageView()
        {
            InitializeComponent();
            openFileDialog = new FormsOpenFileDialog();
            // DefaultExt is given without a dot; the filter shows the four extensions under one
            // localized label.
            openFileDialog.DefaultExt = "cid";
            openFileDialog.Filter = string.Format("{0} {1}", Localization.ConfigurationFileIec61850, "(*.cid, *.icd, *.scd, *.iid)|*.cid;*.icd;*.scd;*.iid");
            OpenScl = new DelegateCommand(a => OpenSclAction(), p => CanOpenScl());
            // Set after OpenScl exists: the button's Command binding reads it when DataContext is set.
            this.DataContext = this;
        }
    }
}

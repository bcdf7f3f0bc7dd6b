using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Loads the report control blocks of an IEC 61850 configuration file (CID/ICD) and keeps the
    /// one the report subscriber wizard's pages work on.
    /// </summary>
    public class Iec61850MmsReportSubscriberFileImporter : NotifyPropertyChanged
    {
        private ObservableCollection<Enip2MCidReport> _reports;
        private Enip2MCidReport _selectedReport;

        public Iec61850MmsReportSubscriberFileImporter()
        {
            Reports = new ObservableCollection<Enip2MCidReport>();
        }

        public ObservableCollection<Enip2MCidReport> Reports
        {
            get { return _reports; }
            private set
            {
                _reports = value;
                OnPropertyChanged(nameof(Reports));
                OnPropertyChanged(nameof(SelectedReport));
            }
        }

        /// <summary>
        /// Without an explicit choice the first report is the selected one.
        /// </summary>
        public Enip2MCidReport SelectedReport
        {
            get { return _selectedReport ?? Reports?.FirstOrDefault(); }
            set
            {
                _selectedReport = value;
                OnPropertyChanged(nameof(SelectedReport));
            }
        }

        public string FileName { get; private set; }

        /// <summary>
        /// True when the file gave at least one report; an earlier file's reports are dropped.
        /// </summary>
        public bool TryLoadReports(string path)
        {
            try
            {
                FileName = Path.GetFileName(path);
                Reports.Clear();
                _selectedReport = null;
                using (var streamReader = File.OpenText(path))
                {
                    foreach (var report in new Enip2MCidImporter().LoadReports(streamReader))
                    {
                        Reports.Add(report);
                    }
                    OnPropertyChanged(nameof(Reports));
                    OnPropertyChanged(nameof(SelectedReport));
                }
            }
            catch (Exception ex)
            {
                ((MainWindow)Application.Current.MainWindow).LogToFile(ex);
            }
            return Reports.Count > 0;
        }
    }
}

/*
 * Loads MMS report descriptions from an SCL file through Enip2MCidImporter into one observable
 * Reports collection and tracks which report is chosen. SelectedReport falls back to the first
 * report until one is set explicitly, so a successful load always yields a selection. Load
 * failures are logged through the main window rather than thrown, and they show up as an empty
 * collection and a false result.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using Bradalia.Common.Iec61850.Cid;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850MmsReportSubscriberFileImporter : NotifyPropertyChanged
    {
        ObservableCollection<Enip2MCidReport> _reports;

        public ObservableCollection<Enip2MCidReport> Reports {
            get
            {
                return _reports;
            }
            private set
            {
                _reports = value;
                // SelectedReport is derived from Reports, so both are announced together.
                OnPropertyChanged("Reports");
                OnPropertyChanged("SelectedReport");
            }
        }

        Enip2MCidReport _selectedReport;
        public Enip2MCidReport SelectedReport
        {
            get
            {
                // With no explicit choice, the getter returns the first report. With an empty
                // collection it returns the still-null field.
                return _selectedReport ?? (Reports?.Count > 0 ? Reports.First() : _selectedReport);
            }
            set
            {
                _selectedReport = value;
                OnPropertyChanged("SelectedReport");
            }
        }
        public string FileName { get; private set; }

        /// <summary>
        /// Returns true only when at least one report ends up in Reports. An empty file gives
        /// false, and so does any exception while opening or parsing the file. FileName keeps only
        /// the file-name part of the path, and it is updated even when the load fails.
        /// </summary>
        public bool TryLoadReports(string path)
        {
            try
            {
                FileName = Path.GetFileName(path);
                // Cleared before opening, so a failed or empty load leaves no reports from an
                // earlier file.
                Reports.Clear();
                // Dropping the explicit choice makes SelectedReport fall back to the first report
                // of the new file.
                _selectedReport = null;
                using (var streamReader = File.OpenText(path))
                {
                    Enip2MCidImporter importer = new Enip2MCidImporter();
                    // The reports are added into the same collection instance, so views already
                    // bound to Reports see each addition.
                    foreach(var report in importer.LoadReports(streamReader))
                    {
                        Reports.Add(report);
                    }
                    OnPropertyChanged("Reports");
                    OnPropertyChanged("SelectedReport");
                }
            }
            catch(Exception ex)
            {
                ((MainWindow)Application.Current.MainWindow).LogToFile(ex);
            }
            // Reports is never null here, because the constructor creates it and only the private
            // setter could replace it.
            return (Reports?.Count == 0) ? false : true;
        }

        public Iec61850MmsReportSubscriberFileImporter()
        {
            Reports = new ObservableCollection<Enip2MCidReport>();
        }
    }
}

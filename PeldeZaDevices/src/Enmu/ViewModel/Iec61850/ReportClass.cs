using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// The report control blocks of the device.
    /// </summary>
    public class ReportClass : NotifyPropertyChanged
    {
        private readonly Iec61850Model _model;

        public ReportClass(Iec61850Model model)
        {
            _model = model;
            ListReports = new ObservableCollection<Report>();
        }

        public ObservableCollection<Report> ListReports { get; set; }
    }
}

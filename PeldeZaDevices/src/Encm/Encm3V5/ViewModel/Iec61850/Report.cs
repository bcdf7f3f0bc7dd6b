using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// A report control block: its place (LD, LN), data set, report id and options.
    /// </summary>
    public class Report : NotifyPropertyChanged
    {
        private const int MaxReportName = 32;
        private const int MaxRptID = 129;

        private readonly Iec61850Model _model;
        private LogicalDevice _ld;
        private LogicalNode _ln;
        private string _name;
        private string _rptID = string.Empty;
        private uint _confRev = 1;

        public Report(Iec61850Model model)
        {
            _model = model;
            Name = "report";
            OptFlds = new OptFlds();
            TrgOps = new TrgOps();
        }

        public LogicalDevice Ld
        {
            get { return _ld; }
            set
            {
                _ld = value;
                OnPropertyChanged(nameof(Ld));
                OnPropertyChanged(nameof(ListLn));
                OnPropertyChanged(nameof(Ln));
            }
        }

        public ObservableCollection<LogicalDevice> ListLd => _model.Model.ListLogicalDevices;

        public LogicalNode Ln
        {
            get { return _ln; }
            set
            {
                _ln = value;
                OnPropertyChanged(nameof(Ln));
            }
        }

        public ObservableCollection<ModelNode> ListLn => Ld?.Nodes;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encm3V5Features.Iec61850_Validation_CBName(value);
                if (_name.Length > MaxReportName)
                    _name = _name.Substring(0, MaxReportName);
                OnPropertyChanged(nameof(Name));
            }
        }

        public string RptID
        {
            get { return _rptID; }
            set
            {
                _rptID = Encm3V5Features.Iec61850_Validation_VisibleString(value);
                if (_rptID.Length > MaxRptID)
                    _rptID = _rptID.Substring(0, MaxRptID);
                OnPropertyChanged(nameof(RptID));
            }
        }

        /// <summary>
        /// The report id in use: the one set, else the reference of the control block.
        /// </summary>
        public string RptIDCurrent => !string.IsNullOrEmpty(RptID) ? RptID : $"{_model.Common.IedName}{Ld?.Name}/{Ln?.Name}$RP${Name}";

        private DataSet _dataSet;
        public DataSet DataSet
        {
            get { return _dataSet; }
            set
            {
                _dataSet = value;
                OnPropertyChanged(nameof(DataSet));
            }
        }

        public ObservableCollection<DataSet> ListDataSet => _model.DataSets.ListDataSets;

        public bool IsBuffered { get; set; }

        public uint ConfRev
        {
            get { return _confRev; }
            set
            {
                _confRev = value < 1 ? 1 : value;
                OnPropertyChanged(nameof(ConfRev));
            }
        }

        public uint IntgPd { get; set; }

        public OptFlds OptFlds { get; set; }

        public TrgOps TrgOps { get; set; }
    }
}

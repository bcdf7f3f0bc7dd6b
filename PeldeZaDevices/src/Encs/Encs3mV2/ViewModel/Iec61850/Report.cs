using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// A report control block: where it sits (LD, LN), which data set it sends, its id, options,
    /// triggers, integrity period and configuration revision.
    /// </summary>
    public class Report : NotifyPropertyChanged
    {
        private readonly Iec61850Model _model;
        private string _name;
        private LogicalDevice _ld;
        private LogicalNode _ln;
        private DataSet _dataSet;

        public Report(Iec61850Model model)
        {
            _model = model;
            OptFlds = new OptFlds();
            TrgOps = new TrgOps();
            ConfRev = 1;
            _ld = ListLd.FirstOrDefault();
            _ln = ListLn.FirstOrDefault();
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encs3mV2Features.Iec61850_Validation_CBName(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public string RptID { get; set; }

        /// <summary>
        /// The report id in use: RptID, or the control block's reference when it has none.
        /// </summary>
        public string RptIDCurrent
        {
            get { return string.IsNullOrEmpty(RptID) ? $"{Ld?.Name}/{Ln?.Name}${(IsBuffered ? "BR" : "RP")}${Name}" : RptID; }
        }

        public bool IsBuffered { get; set; }

        public uint ConfRev { get; set; }

        public uint IntgPd { get; set; }

        public uint BufTm { get; set; }

        public OptFlds OptFlds { get; set; }

        public TrgOps TrgOps { get; set; }

        public DataSet DataSet
        {
            get { return _dataSet; }
            set
            {
                _dataSet = value;
                OnPropertyChanged(nameof(DataSet));
            }
        }

        public List<LogicalDevice> ListLd
        {
            get { return _model?.Model?.ListLogicalDevices?.ToList() ?? new List<LogicalDevice>(); }
        }

        public LogicalDevice Ld
        {
            get { return _ld; }
            set
            {
                _ld = value;
                OnPropertyChanged(nameof(Ld));
                OnPropertyChanged(nameof(ListLn));
                Ln = ListLn.FirstOrDefault();
            }
        }

        public List<LogicalNode> ListLn
        {
            get { return Ld?.Nodes.OfType<LogicalNode>().ToList() ?? new List<LogicalNode>(); }
        }

        public LogicalNode Ln
        {
            get { return _ln; }
            set
            {
                _ln = value;
                OnPropertyChanged(nameof(Ln));
            }
        }
    }
}

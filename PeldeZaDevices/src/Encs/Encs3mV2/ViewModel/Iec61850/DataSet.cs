using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// A data set of the model: its name, the logical node it belongs to and its members.
    /// </summary>
    public class DataSet : NotifyPropertyChanged
    {
        private readonly Iec61850Model _model;
        private string _name;
        private LogicalDevice _ld;
        private LogicalNode _ln;

        public DataSet(string name, Iec61850Model model)
        {
            _name = name;
            _model = model;
            Nodes = new ObservableCollection<DataSetParameter>();
            _ld = ListLd.FirstOrDefault();
            _ln = ListLn.FirstOrDefault();
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encs3mV2Features.Iec61850_Validation_DataSetName(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public ObservableCollection<DataSetParameter> Nodes { get; set; }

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

using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// A data set: its place (LD, LN), its name and the attributes it carries (Nodes).
    /// </summary>
    public class DataSet : NotifyPropertyChanged
    {
        private const int MaxDataSetName = 32;

        private readonly Iec61850Model _model;
        private LogicalDevice _ld;
        private LogicalNode _ln;
        private string _name;

        public DataSet(string name, Iec61850Model model)
        {
            _model = model;
            Name = name;
            Nodes = new ObservableCollection<DataSetParameter>();
        }

        public ObservableCollection<DataSetParameter> Nodes { get; set; }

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
                _name = Encm3V5Features.Iec61850_Validation_DataSetName(value);
                if (_name.Length > MaxDataSetName)
                    _name = _name.Substring(0, MaxDataSetName);
                OnPropertyChanged(nameof(Name));
            }
        }
    
        /// <summary>
        /// Добавить параметры, которых еще нет в наборе
        /// </summary>
        public void AddParameters(List<DataSetParameter> parameters)
        {
            if (parameters == null) return;
            foreach (var parameter in parameters)
                if (!Nodes.Any(n => n.Node == parameter.Node && n.TypeFC == parameter.TypeFC))
                    Nodes.Add(parameter);
        }
    }
}

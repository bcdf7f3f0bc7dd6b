using System.Collections.ObjectModel;
using System.Linq;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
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

        /// <summary>
        /// Adds the members not yet in the data set, as many as the version allows.
        /// </summary>
        public void AddParameters(System.Collections.Generic.IEnumerable<DataSetParameter> parameters)
        {
            if (parameters == null)
                return;
            var max = PeldeZa.Devices.Enmu.Model.EnmuConstants.IEC61850_MAX_DATASET_PARAMETERS(_model.ViewModel.SettingsVersion);
            foreach (var parameter in parameters)
            {
                if (Nodes.Count >= max)
                    break;
                if (!Nodes.Any(n => n.Node == parameter.Node && n.TypeFC == parameter.TypeFC))
                    Nodes.Add(parameter);
            }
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
                _name = EnmuFeatures.Iec61850_Validation_DataSetName(value);
                if (_name.Length > MaxDataSetName)
                    _name = _name.Substring(0, MaxDataSetName);
                OnPropertyChanged(nameof(Name));
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// The IEC 61850 server settings of the device: common settings, MMS addressing, the data
    /// model (logical devices), data sets, reports and GOOSE publishers.
    /// </summary>
    public class Iec61850Model
    {
        public Iec61850Model(Encs3mEXViewModel viewModel)
        {
            ViewModel = viewModel;
            Common = new CommonClass(viewModel);
            Mms = new MmsClass();
            Model = new ModelClass(this);
            DataSets = new DataSetsClass(this);
            Reports = new ReportClass(this);
            GoosePublishers = new GoosePublisherClass(this);
        }

        public Encs3mEXViewModel ViewModel { get; set; }
        public CommonClass Common { get; set; }
        public MmsClass Mms { get; set; }
        public ModelClass Model { get; set; }
        public DataSetsClass DataSets { get; set; }
        public ReportClass Reports { get; set; }
        public GoosePublisherClass GoosePublishers { get; set; }
    }

    /// <summary>
    /// Functional constraints as a list for look-ups by their short name ("ST", "MX", ...).
    /// </summary>
    public static class FunctionalConstrain
    {
        public static readonly List<EnumDescriptor> ListFunctionalConstrain = Enum.GetValues(typeof(TypeFunctionalConstrain))
            .Cast<TypeFunctionalConstrain>()
            .Select(fc => new EnumDescriptor((byte)fc, (int)fc, (byte)fc, fc.ToString(), fc.ToString()))
            .ToList();
    }

    /// <summary>
    /// IED and access point names, server mode, edition and corporate profile.
    /// </summary>
    public class CommonClass : NotifyPropertyChanged
    {
        private const int MaxNameLength = 32;
        private readonly Encs3mEXViewModel _viewModel;

        private static readonly List<EnumDescriptor> StaticListModes = new List<EnumDescriptor>
        {
            new EnumDescriptor(0, 1, 1, "ON", "ON (enabled)"),
            new EnumDescriptor(1, 2, 2, "BLOCKED", "BLOCKED"),
            new EnumDescriptor(2, 3, 3, "TEST", "TEST"),
            new EnumDescriptor(3, 4, 4, "TEST/BLOCKED", "TEST/BLOCKED"),
            new EnumDescriptor(4, 5, 5, "OFF", "OFF (disabled)")
        };

        public CommonClass(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            _edition = EditionsList.LastOrDefault();
            IedName = "ENCS";
            ApName = "A1";
            Mode = ListModes[0];
        }

        public List<EnumDescriptor> ListModes => StaticListModes;

        public EnumDescriptor Mode { get; set; }

        public List<EnumDescriptor> EditionsList => Encs3mEXFeatures.Iec61850_Editions_GetList(_viewModel);

        private EnumDescriptor _edition;
        public EnumDescriptor Edition
        {
            get { return _edition; }
            set { SetEdition(value); }
        }

        /// <summary>
        /// Sets the edition and rebuilds the data model for it.
        /// </summary>
        public void SetEdition(EnumDescriptor edition)
        {
            _edition = edition;
            OnPropertyChanged(nameof(Edition));
            OnPropertyChanged(nameof(IsCorporateProfile_IsAvailable));
            _viewModel?.Iec61850Model?.Model.UpdateEdition();
        }

        public bool IsCorporateProfile_IsAvailable => Encs3mEXFeatures.Iec61850_CorporateProfile_IsAvailable(_viewModel);

        private bool _isCorporateProfile;
        public bool IsCorporateProfile
        {
            get { return _isCorporateProfile; }
            set
            {
                _isCorporateProfile = value;
                OnPropertyChanged(nameof(IsCorporateProfile));
                _viewModel?.Iec61850Model?.Model.UpdateEdition();
            }
        }

        private string _iedName;
        public string IedName
        {
            get { return _iedName; }
            set
            {
                _iedName = Encs3mEXFeatures.Iec61850_Validation_LdName(value);
                if (_iedName.Length > MaxNameLength)
                    _iedName = _iedName.Substring(0, MaxNameLength);
                OnPropertyChanged(nameof(IedName));
            }
        }

        private string _apName;
        public string ApName
        {
            get { return _apName; }
            set
            {
                _apName = Encs3mEXFeatures.Iec61850_Validation_LdName(value);
                if (_apName.Length > MaxNameLength)
                    _apName = _apName.Substring(0, MaxNameLength);
                OnPropertyChanged(nameof(ApName));
            }
        }
    }

    /// <summary>
    /// OSI addressing of the MMS server.
    /// </summary>
    public class MmsClass : NotifyPropertyChanged
    {
        public MmsClass()
        {
            P_Selector = 1;
            S_Selector = 1;
            T_Selector = 1;
            AP_Title = "1,1,1,999,1";
            AE_Qualifer = 12;
        }

        public uint P_Selector { get; set; }
        public ushort S_Selector { get; set; }
        public ushort T_Selector { get; set; }

        private string _apTitle;
        public string AP_Title
        {
            get { return _apTitle; }
            set
            {
                _apTitle = Encs3mEXFeatures.Iec61850_Validation_ApTitle(value);
                OnPropertyChanged(nameof(AP_Title));
            }
        }

        public ushort AE_Qualifer { get; set; }

        public void Copy(MmsClass mms)
        {
            P_Selector = mms.P_Selector;
            S_Selector = mms.S_Selector;
            T_Selector = mms.T_Selector;
            AP_Title = mms.AP_Title;
            AE_Qualifer = mms.AE_Qualifer;
        }
    }

    /// <summary>
    /// The data model: logical devices and the lists of mapped attributes.
    /// </summary>
    public class ModelClass
    {
        private readonly Iec61850Model _model;

        public ModelClass(Iec61850Model model)
        {
            _model = model;
            ListLogicalDevices = new ObservableCollection<LogicalDevice>();
            ListModelAttributes = new ObservableCollection<MappingNode>();
            ListParameters = new ObservableCollection<ParameterAddress>();
            AddLogicalDeviceCommand = new DelegateCommand(a => AddNewLogicalDevice(), a => CanAddLogicalDevice());
            ContextMenuItems = new List<ContextMenuItem> { new ContextMenuItem(Localization.Add, AddLogicalDeviceCommand) };
        }

        public ObservableCollection<LogicalDevice> ListLogicalDevices { get; set; }

        /// <summary>
        /// Enabled attributes that can take their value from the device (mapping view).
        /// </summary>
        public ObservableCollection<MappingNode> ListModelAttributes { get; set; }

        /// <summary>
        /// Signals of the devices an attribute can be mapped to.
        /// </summary>
        public ObservableCollection<ParameterAddress> ListParameters { get; set; }

        public List<ContextMenuItem> ContextMenuItems { get; set; }

        public DelegateCommand AddLogicalDeviceCommand { get; set; }

        private bool CanAddLogicalDevice()
        {
            return ListLogicalDevices.Count < Encs3mEX.Model.Encs3mEXConstants.IEC61850_MAX_LD_COUNT(_model.ViewModel.SettingsVersion);
        }

        private void AddNewLogicalDevice()
        {
            ListLogicalDevices.Add(new LogicalDevice(_model));
            UpdateModelContextMenu();
            UpdateModelAttributesNode(ListLogicalDevices.Last());
        }

        public void UpdateModelContextMenu()
        {
            AddLogicalDeviceCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The mappable attributes below the node; only enabled branches when onlyEnabled.
        /// </summary>
        private List<MappingNode> GetDataAttributeNodes(ModelNode node, bool onlyEnabled)
        {
            var list = new List<MappingNode>();
            foreach (var child in node.Nodes)
            {
                if (onlyEnabled && !child.Enable)
                    continue;
                if (child.Type == TypeNode.Iec61850DataAttribute && child is MappingNode mappingNode)
                {
                    if (mappingNode.ListSource.Any(s => s.EnumIndex != 0))
                        list.Add(mappingNode);
                }
                else
                {
                    list.AddRange(GetDataAttributeNodes(child, onlyEnabled));
                }
            }
            return list;
        }

        public void UpdateListModelAttributes()
        {
            ListModelAttributes.Clear();
            foreach (var ld in ListLogicalDevices)
                foreach (var node in GetDataAttributeNodes(ld, true))
                    ListModelAttributes.Add(node);
        }

        /// <summary>
        /// After the devices changed: the mapped attributes and their signal lists follow.
        /// </summary>
        public void UpdateModelAttributes()
        {
            UpdateListParameters();
            UpdateModelAttributesValueRef();
            UpdateListModelAttributes();
        }

        public void UpdateListParameters()
        {
            ListParameters.Clear();
            var devices = _model.ViewModel?.Devices?.ListDevices;
            if (devices == null)
                return;
            foreach (var device in devices)
                foreach (var parameter in device.Parameters)
                    ListParameters.Add(parameter);
        }

        /// <summary>
        /// Attributes that take their value from a signal follow changes of the signals.
        /// </summary>
        public void UpdateModelAttributesValueRef()
        {
            foreach (var ld in ListLogicalDevices)
                foreach (var node in GetDataAttributeNodes(ld, false))
                    if (node.Source != null && node.Source.EnumIndex == (int)MappingValueTypeEnum.ValueRef)
                        node.UpdateValueRef();
        }

        public void UpdateModelAttributesNode(ModelNode node)
        {
            foreach (var n in GetDataAttributeNodes(node, false))
                n.UpdateValueRef();
        }

        /// <summary>
        /// After the edition or the corporate profile changed: every node rebuilds for it.
        /// </summary>
        public void UpdateEdition()
        {
            foreach (var ld in ListLogicalDevices)
                ld.UpdateEditionCurrentNode();
            UpdateListModelAttributes();
        }
    }

    /// <summary>
    /// A member of a data set: a data object or attribute with its functional constraint.
    /// </summary>
    public class DataSetParameter : NotifyPropertyChanged
    {
        public DataSetParameter(ModelNode node, TypeFunctionalConstrain fc)
        {
            Node = node;
            FC = fc;
            Enable = true;
        }

        public ModelNode Node { get; }

        public TypeFunctionalConstrain FC { get; }

        public bool Enable { get; set; }

        /// <summary>
        /// Reference below the logical device: LN$FC$DO$DA.
        /// </summary>
        public string Name
        {
            get
            {
                var names = new List<string>();
                var node = Node;
                while (node != null && node.Type != TypeNode.LogicalNode && node.Type != TypeNode.LogicalDevice)
                {
                    names.Insert(0, node.Name);
                    node = node.ParentNode;
                }
                if (node != null && node.Type == TypeNode.LogicalNode)
                    names.Insert(0, node.Name + "$" + FC);
                return string.Join("$", names);
            }
        }

        /// <summary>
        /// Reference with the logical device: LD/LN$FC$DO$DA.
        /// </summary>
        public string FullName
        {
            get
            {
                var node = Node;
                while (node != null && node.Type != TypeNode.LogicalDevice)
                    node = node.ParentNode;
                return node == null ? Name : $"{node.Name}/{Name}";
            }
        }
    }

    /// <summary>
    /// A data set: its place (logical device and node) and members.
    /// </summary>
    public class DataSet : NotifyPropertyChanged
    {
        private readonly Iec61850Model _model;

        public DataSet(string name, Iec61850Model model)
        {
            _model = model;
            _name = name;
            Nodes = new ObservableCollection<DataSetParameter>();
            Ld = ListLd.FirstOrDefault();
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encs3mEXFeatures.Iec61850_Validation_DataSetName(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public ObservableCollection<LogicalDevice> ListLd => _model.Model.ListLogicalDevices;

        private LogicalDevice _ld;
        public LogicalDevice Ld
        {
            get { return _ld; }
            set
            {
                _ld = value;
                OnPropertyChanged(nameof(Ld));
                OnPropertyChanged(nameof(ListLn));
            }
        }

        public List<ModelNode> ListLn => _ld == null ? new List<ModelNode>() : _ld.Nodes.ToList();

        public LogicalNode Ln { get; set; }

        public ObservableCollection<DataSetParameter> Nodes { get; set; }
    }

    public class DataSetsClass : NotifyPropertyChanged
    {
        private readonly Iec61850Model _model;

        public DataSetsClass(Iec61850Model model)
        {
            _model = model;
            ListDataSets = new ObservableCollection<DataSet>();
        }

        public ObservableCollection<DataSet> ListDataSets { get; set; }

        /// <summary>
        /// Drops members whose node is no longer in the model (removed or disabled).
        /// </summary>
        public void UpdateListDataSetParameters()
        {
            foreach (var dataSet in ListDataSets)
                foreach (var parameter in dataSet.Nodes.Where(p => p.Node == null || !p.Node.Enable).ToList())
                    dataSet.Nodes.Remove(parameter);
        }
    }

    /// <summary>
    /// Optional fields of a report.
    /// </summary>
    public class OptFlds
    {
        public bool segmentation { get; set; }
        public bool conf_revision { get; set; }
        public bool entryID { get; set; }
        public bool buffer_overflow { get; set; }
        public bool data_reference { get; set; }
        public bool data_set_name { get; set; }
        public bool reason_for_inclusion { get; set; }
        public bool report_time_stamp { get; set; }
        public bool sequence_number { get; set; }

        public void Copy(OptFlds optFlds)
        {
            segmentation = optFlds.segmentation;
            conf_revision = optFlds.conf_revision;
            entryID = optFlds.entryID;
            buffer_overflow = optFlds.buffer_overflow;
            data_reference = optFlds.data_reference;
            data_set_name = optFlds.data_set_name;
            reason_for_inclusion = optFlds.reason_for_inclusion;
            report_time_stamp = optFlds.report_time_stamp;
            sequence_number = optFlds.sequence_number;
        }
    }

    /// <summary>
    /// Trigger options of a report.
    /// </summary>
    public class TrgOps
    {
        public bool general_interrogation { get; set; }
        public bool integrity { get; set; }
        public bool data_update { get; set; }
        public bool quality_change { get; set; }
        public bool data_change { get; set; }

        public void Copy(TrgOps trgOps)
        {
            general_interrogation = trgOps.general_interrogation;
            integrity = trgOps.integrity;
            data_update = trgOps.data_update;
            quality_change = trgOps.quality_change;
            data_change = trgOps.data_change;
        }
    }

    /// <summary>
    /// A report control block.
    /// </summary>
    public class Report : NotifyPropertyChanged
    {
        private readonly Iec61850Model _model;

        public Report(Iec61850Model model)
        {
            _model = model;
            OptFlds = new OptFlds();
            TrgOps = new TrgOps();
            Ld = ListLd.FirstOrDefault();
        }

        public ObservableCollection<LogicalDevice> ListLd => _model.Model.ListLogicalDevices;

        private LogicalDevice _ld;
        public LogicalDevice Ld
        {
            get { return _ld; }
            set
            {
                _ld = value;
                OnPropertyChanged(nameof(Ld));
                OnPropertyChanged(nameof(ListLn));
            }
        }

        public List<ModelNode> ListLn => _ld == null ? new List<ModelNode>() : _ld.Nodes.ToList();

        public LogicalNode Ln { get; set; }

        public bool IsBuffered { get; set; }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encs3mEXFeatures.Iec61850_Validation_CBName(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public string RptID { get; set; }

        /// <summary>
        /// The report id as sent: the given one, or the reference of the control block.
        /// </summary>
        public string RptIDCurrent => string.IsNullOrEmpty(RptID) ? $"{_model.Common.IedName}{Ld?.Name}/{Ln?.Name}${(IsBuffered ? "BR" : "RP")}${Name}" : RptID;

        public DataSet DataSet { get; set; }

        public OptFlds OptFlds { get; set; }

        public TrgOps TrgOps { get; set; }

        public uint ConfRev { get; set; }

        public uint IntgPd { get; set; }
    }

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

    /// <summary>
    /// VLAN tag of GOOSE frames.
    /// </summary>
    public class VLAN_TCI : NotifyPropertyChanged
    {
        public ushort VID { get; set; }
        public ushort CFI { get; set; }
        public ushort User_priority { get; set; }
    }

    /// <summary>
    /// Destination of GOOSE frames: the last two octets of the multicast MAC 01-0C-CD-01-xx-xx,
    /// the VLAN tag and the application id.
    /// </summary>
    public class DstAddress : NotifyPropertyChanged
    {
        public DstAddress()
        {
            VLAN = new VLAN_TCI();
        }

        public byte Octet5 { get; set; }
        public byte Octet6 { get; set; }

        public string Octet5String
        {
            get { return Octet5.ToString("X2"); }
            set { Octet5 = InputValueValidator.ConvertToByteHexValid(value, Octet5); }
        }

        public string Octet6String
        {
            get { return Octet6.ToString("X2"); }
            set { Octet6 = InputValueValidator.ConvertToByteHexValid(value, Octet6); }
        }

        public VLAN_TCI VLAN { get; set; }

        public ushort APPID { get; set; }
    }

    /// <summary>
    /// A GOOSE control block of the device.
    /// </summary>
    public class GoosePublisher : NotifyPropertyChanged
    {
        private readonly Iec61850Model _model;

        public GoosePublisher(Iec61850Model model)
        {
            _model = model;
            DstAddress = new DstAddress();
            Ld = ListLd.FirstOrDefault();
            EthPort = ListEthPorts.FirstOrDefault();
        }

        public ObservableCollection<LogicalDevice> ListLd => _model.Model.ListLogicalDevices;

        public LogicalDevice Ld { get; set; }

        public bool Enable { get; set; }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encs3mEXFeatures.Iec61850_Validation_CBName(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public string GoID { get; set; }

        /// <summary>
        /// The GOOSE id as sent: the given one, or the reference of the control block.
        /// </summary>
        public string GoIDCurrent => string.IsNullOrEmpty(GoID) ? $"{_model.Common.IedName}{Ld?.Name}/LLN0$GO${Name}" : GoID;

        public DataSet DataSet { get; set; }

        public uint ConfRev { get; set; }

        public DstAddress DstAddress { get; set; }

        public List<EnumDescriptor> ListEthPorts => Encs3mEXFeatures.GetListEthernetPort(_model.ViewModel);

        public EnumDescriptor EthPort { get; set; }

        /// <summary>
        /// After the LANs changed: the port list is offered anew and a port that is gone falls
        /// back to the first.
        /// </summary>
        public void UpdateEthernetPorts()
        {
            if (EthPort == null || !ListEthPorts.Any(p => p.Index == EthPort.Index))
                EthPort = ListEthPorts.FirstOrDefault();
            OnPropertyChanged(nameof(ListEthPorts));
            OnPropertyChanged(nameof(EthPort));
        }
    }
}

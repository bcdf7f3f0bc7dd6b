/*
 * Models a double-point controllable (DPC) data object in an IEC 61850 device configuration. The
 * constructor creates every child data attribute, and InitNodes then picks which of them appear in
 * Nodes, depending on the edition. For editing, the class also offers candidate lists:
 * interlocking and switching logical nodes, found by climbing to the enclosing logical device, and
 * device and parameter references taken from the view model. Setting DeviceRef sets DeviceOnRef
 * and DeviceOffRef in turn, and each rebuilds its own candidate list and raises change
 * notifications. Setting ValueRef splits one paired parameter into its on and off entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DoublePointControl : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.DPC;

        public virtual bool IsControlAvailability => true;
        /// <summary>
        /// A null parent makes the comparison null == true, which is false, so switching settings
        /// are offered only when the parent name contains "CSWI".
        /// </summary>
        public virtual bool IsSwitchingSettingsAvailability => ParentNode?.Name.Contains("CSWI") == true;

        public List<ModelNode> ListInterlockingNodes
        {
            get
            {
                // Climbs the parent chain to the enclosing logical device, so the loop relies on
                // one existing above this node. The list is recomputed on every read.
                var node = ParentNode;
                while (node.Type != TypeNode.LogicalDevice)
                    node = node.ParentNode;
                // Every child of the device is cast to LogicalNode, so the device must hold only
                // logical nodes or the cast throws. Only nodes of type CILO are kept.
                return ((LogicalDevice) node).Nodes
                    .Where(n => ((LogicalNode) n).LnType == LogicalNodeType.CILO).ToList();
            }
        }

        public string InterlockingNodeName { get; set; }

        private ModelNode _interlockingNode;

        public ModelNode InterlockingNode
        {
            get
            {
                // A node assigned explicitly wins. Otherwise the node is resolved from the name on
                // every read, and that fallback is never stored in _interlockingNode.
                if (_interlockingNode == null)
                {
                    if (string.IsNullOrEmpty(InterlockingNodeName))
                    {
                        // With no name, the first CILO node is used, or null if the device has
                        // none.
                        return ListInterlockingNodes.FirstOrDefault();
                    }
                    // The name may be a path, and only the part after the last '/' is compared.
                    // For example, "LD0/CILO1" becomes "CILO1".
                    var Ln = InterlockingNodeName.Split('/').Last();
                    return ListInterlockingNodes.Where(s => s.Name == Ln).FirstOrDefault();
                }
                return _interlockingNode;
            }
            set { _interlockingNode = value; OnPropertyChanged("InterlockingNode");}
        }

        public List<ModelNode> ListSwitchingNodes
        {
            get
            {
                var node = ParentNode;
                while (node.Type != TypeNode.LogicalDevice)
                    node = node.ParentNode;
                // Keeps the XCBR and XSWI logical nodes of the enclosing device, under the same
                // cast rule as the interlocking list.
                return ((LogicalDevice) node).Nodes
                    .Where(n => ((LogicalNode) n).LnType == LogicalNodeType.XCBR || ((LogicalNode) n).LnType == LogicalNodeType.XSWI).
                    ToList();
            }
        }

        public string SwitchingNodeName { get; set; }
        private ModelNode _switchingNode;

        public ModelNode SwitchingNode
        {
            get
            {
                // Resolves like InterlockingNode, except that SwitchingNodeName is compared whole.
                // A value of "LD0/XCBR1" would therefore not match a node named "XCBR1".
                if (_switchingNode == null)
                {
                    if (string.IsNullOrEmpty(SwitchingNodeName))
                    {
                        return ListSwitchingNodes.FirstOrDefault();
                    }
                    return ListSwitchingNodes.Where(s => s.Name == SwitchingNodeName).FirstOrDefault();
                }
                return _switchingNode;
            }
            set {_switchingNode = value;OnPropertyChanged("SwitchingNode");}
        }

        /// <summary>
        /// Both flags come from the same feature check, so exactly one of IsControlOneDo and
        /// IsControlTwoDo is true.
        /// </summary>
        public bool IsControlOneDo => !Encs3mEXFeatures.Iec61850_Mapping_Control_IsTwoDO(GetViewModel());
        public bool IsControlTwoDo => Encs3mEXFeatures.Iec61850_Mapping_Control_IsTwoDO(GetViewModel());

        private List<Device> _listDeviceRef;
        public List<Device> ListDeviceRef
        {
            get
            {
                var viewModel = GetViewModel();
                // While a view model is available, each read returns a new copy of its device list
                // and ignores _listDeviceRef. The stored value is seen only when there is no view
                // model.
                if (viewModel != null) return viewModel.Devices.ListDevices.ToList();
                return _listDeviceRef;
            }
            set { _listDeviceRef = value; }
        }

        private Device _deviceRef;
        public Device DeviceRef
        {
            get => _deviceRef;
            set
            {
                // The on and off devices follow the chosen device, and each rebuilds its own
                // parameter list before UpdateDeviceRef rebuilds the paired list. The selected
                // values are not cleared here.
                _deviceRef = value;
                DeviceOnRef = value;
                DeviceOffRef = value;
                UpdateDeviceRef();
            }
        }

        void UpdateDeviceRef()
        {
            var viewModel = GetViewModel();
            // Without a view model, the lists keep their previous contents, but the notifications
            // below still fire so bindings re-read them.
            if (viewModel != null)
                ListDeviceValueRef = (from p in viewModel.ChannelsAdressing.ParametersTu
                        where p.ParentDevice == DeviceRef
                        select p).ToList();
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("ListDeviceValueRef");
            OnPropertyChanged("ValueRef");
            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }

        /// <summary>
        /// ListDeviceValueRef only wraps this property and raises no notification when set.
        /// UpdateDeviceRef raises it after replacing the list.
        /// </summary>
        public List<ParameterAddressTuDouble> _listDeviceValueRef { get; set; }
        public List<ParameterAddressTuDouble> ListDeviceValueRef
        {
            get => _listDeviceValueRef;
            set { _listDeviceValueRef = value; }
        }

        private ParameterAddressTuDouble _valueRef;
        public ParameterAddressTuDouble ValueRef
        {
            get => _valueRef;
            set
            {
                _valueRef = value;
                // Clearing the paired value also clears both single values.
                if (_valueRef == null)
                {
                    ValueOnRef = null;
                    ValueOffRef = null;
                }
                else
                {
                    // ListTu must hold at least two entries: index 0 is taken as the on value and
                    // index 1 as the off value. Their setters notify before ValueRef does.
                    ValueOnRef = _valueRef.ListTu[0];
                    ValueOffRef = _valueRef.ListTu[1];
                }
                OnPropertyChanged("ValueRef");
            }
        }

        private Device _deviceOnRef;

        public Device DeviceOnRef
        {
            get => _deviceOnRef;
            set
            {
                _deviceOnRef = value;
                UpdateDeviceOnRef();

            }
        }

        void UpdateDeviceOnRef()
        {
            var viewModel = GetViewModel();
            if (viewModel != null)
                ListDeviceValueOnRef = (from p in viewModel.ChannelsAdressing.ParametersTu
                                        where p.ParentDevice == DeviceOnRef
                                        select p.ListTu[0]).ToList();
            OnPropertyChanged("DeviceOnRef");
            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
        }

        public List<ParameterAddressTu> _listDeviceValueOnRef { get; set; }
        /// <summary>
        /// Like the paired list, this wrapper raises no notification on set. UpdateDeviceOnRef
        /// raises it.
        /// </summary>
        public List<ParameterAddressTu> ListDeviceValueOnRef
        {
            get => _listDeviceValueOnRef;
            set { _listDeviceValueOnRef = value; }
        }

        private ParameterAddressTu _valueOnRef;
        public ParameterAddressTu ValueOnRef
        {
            get => _valueOnRef;
            set
            {
                _valueOnRef = value;
                OnPropertyChanged("ValueOnRef");
            }
        }

        private Device _deviceOffRef;

        public Device DeviceOffRef
        {
            get => _deviceOffRef;
            set
            {
                _deviceOffRef = value;
                UpdateDeviceOffRef();
            }
        }

        void UpdateDeviceOffRef()
        {
            var viewModel = GetViewModel();
            if (viewModel != null)
                ListDeviceValueOffRef = (from p in viewModel.ChannelsAdressing.ParametersTu
                                         where p.ParentDevice == DeviceOffRef
                                         select p.ListTu[1]).ToList();
            OnPropertyChanged("DeviceOffRef");
            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }

        public List<ParameterAddressTu> _listDeviceValueOffRef { get; set; }
        public List<ParameterAddressTu> ListDeviceValueOffRef
        {
            get => _listDeviceValueOffRef;
            set { _listDeviceValueOffRef = value; }
        }

        private ParameterAddressTu _valueOffRef;
        public ParameterAddressTu ValueOffRef
        {
            get => _valueOffRef;
            set
            {
                _valueOffRef = value;
                OnPropertyChanged("ValueOffRef");
            }
        }

        /// <summary>
        /// The availability flags are evaluated against the current view model on every read.
        /// TimeConfirmed and Check_PositionReached are plain values that raise no notification.
        /// </summary>
        public bool IsTimeConfirmedAvailable => Encs3mEXFeatures.Iec61850_Control_TimeConfirmedIsSupport(GetViewModel());
        public uint TimeConfirmed { get; set; }
        public bool CheckPositionReachedIsAvailable => Encs3mEXFeatures.Iec61850_Control_CheckPositionReachedIsSupport(GetViewModel());
        public bool Check_PositionReached { get; set; }

        /// <summary>
        /// Each of the following is a child data attribute created once in the constructor.
        /// InitNodes decides which of them are exposed in Nodes.
        /// </summary>
        public Originator origin { get; set; }
        public DA_INT8U ctlNum { get; set; }
        public DA_Dbpos stVal { get; set; }
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp TimeStamp { get; set; }
        public DA_BOOLEAN stSeld { get; set; }
        public DA_BOOLEAN OperationReceived { get; set; }
        public DA_BOOLEAN OperationOk { get; set; }
        public DA_TimeStamp OperationOkTimeStamp { get; set; }
        public DA_BOOLEAN subEna { get; set; }
        public DA_Dbpos subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        public DA_BOOLEAN BlockingEnabled { get; set; }
        public PulseConfig pulseConfig { get; set; }
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public DA_INT32U operTimeout { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public DoublePointControl(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public DoublePointControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// The lists start empty so that bindings see empty collections before any device is
        /// chosen.
        /// </summary>
        public DoublePointControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            ListDeviceRef = new List<Device>();
            ListDeviceValueRef = new List<ParameterAddressTuDouble>();
            ListDeviceValueOnRef = new List<ParameterAddressTu>();
            ListDeviceValueOffRef = new List<ParameterAddressTu>();
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // The dchg and qchg flags mark attributes that take part in data-change and
            // quality-change triggering.
            stVal = new DA_Dbpos(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") { dchg = true };
            OperationReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") { dchg = true };
            OperationOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") { dchg = true };
            OperationOkTimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            // Attributes with the SV constraint hold the substitution values: the enable flag, the
            // value, the quality and the identifier.
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_Dbpos(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockingEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            pulseConfig = new PulseConfig(this, TypeFunctionalConstrain.CF, "pulseConfig") { dchg = true };
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) { dchg = true };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must run last, because InitNodes adds the attribute objects created above.
            // Calling it earlier would add nulls.
            Init();
        }

        public override void InitNodes()
        {
            // Nodes is cleared first, so repeated calls after an edition change rebuild the list
            // without duplicates.
            Nodes.Clear();
            // Extension attributes are marked unavailable rather than left out, so they are still
            // added below in both editions.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            // Edition 1 exposes 18 attributes. It omits origin, opRcvd, opOk, tOpOk, blkEna and
            // operTimeout, which the later-edition list includes for a total of 24. The order of
            // Nodes follows the order in which attributes are added.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                return;
            }
            Nodes.Add(origin);
            Nodes.Add(ctlNum);
            Nodes.Add(stVal);
            Nodes.Add(Quality);
            Nodes.Add(TimeStamp);
            Nodes.Add(stSeld);
            Nodes.Add(OperationReceived);
            Nodes.Add(OperationOk);
            Nodes.Add(OperationOkTimeStamp);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            Nodes.Add(BlockingEnabled);
            Nodes.Add(pulseConfig);
            Nodes.Add(ctlModel);
            Nodes.Add(sboTimeout);
            Nodes.Add(sboClass);
            Nodes.Add(operTimeout);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            // An edition change takes the same path as construction, so the exposed attributes
            // match the new edition.
            InitNodes();
        }
    }
}

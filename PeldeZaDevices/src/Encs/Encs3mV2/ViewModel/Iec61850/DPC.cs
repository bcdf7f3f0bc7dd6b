/*
 * Two view models for controllable IEC 61850 data objects, a double-point control and an
 * enumerated control, each a CDC subclass. Each builds its data attributes in the constructor and
 * then fills Nodes through InitNodes, which runs again whenever the edition changes. The
 * double-point control also links itself to interlocking (CILO) and switching (XCBR/XSWI) logical
 * nodes, found by walking up to the Root ancestor. It also links to output channels of devices
 * from the view model returned by GetViewModel: picking a device refills the parameter lists, and
 * picking a double parameter sets its on and off halves. Feature flags come from Encs3mV2Features
 * queries on that same view model.
 */
using System.Linq;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Double-point control model. Apart from its attribute set, it holds device and channel
    /// references that are used to map the control to outputs.
    /// </summary>
    public class DoublePointControl : CDC
    {
        #region Common

        public override tCDCEnum cdc => tCDCEnum.DPC;

        /// <summary>
        /// Virtual and fixed to true here, so a derived class can report that control is
        /// unavailable.
        /// </summary>
        public virtual bool IsControlAvailability => true;
        public virtual bool IsSwitchingSettingsAvailability
        {
            get
            {
                // True only when the parent node's name contains "CSWI". With no parent, the
                // null-conditional gives null and the result is false.
                return ParentNode?.Name.Contains("CSWI") ?? false;
            }
        }

        #endregion

        #region Specific

        /// <summary>
        /// Rebuilt on every read. It needs an ancestor of type Root that is a LogicalDevice,
        /// because the walk follows ParentNode until it finds one and then casts it.
        /// </summary>
        public System.Collections.Generic.List<ModelNode> ListInterlockingNodes
        {
            get
            {
                var device = ParentNode;
                while (device.Type != eNode.Root)
                {
                    device = device.ParentNode;
                }

                var ld = (LogicalDevice)device;
                // Every child of the device is cast to LogicalNode, so a child of any other type
                // makes the query throw InvalidCastException.
                return ld.Nodes.Where(n => ((LogicalNode)n).LnType == LogicalNodeType.CILO).ToList();
            }
        }

        public string InterlockingNodeName { get; set; }

        private ModelNode _interlockingNode;
        /// <summary>
        /// Until a node is assigned through the setter, the getter computes a fallback on each read
        /// without caching it. Setting null brings the fallback back.
        /// </summary>
        public ModelNode InterlockingNode
        {
            get
            {

                if (_interlockingNode == null)
                {
                    if (string.IsNullOrEmpty(InterlockingNodeName))
                    {
                        // With no stored name, the first CILO node of the device is used, or null
                        // if the device has none.
                        return ListInterlockingNodes.FirstOrDefault();
                    }
                    else
                    {
                        // Only the text after the last '/' is compared with node names. For
                        // example, "LD0/CILO1" becomes "CILO1", and if no node has that name the
                        // result is null.
                        string Ln = InterlockingNodeName.Split('/').Last();

                        return ListInterlockingNodes.Where((s) => s.Name == Ln).FirstOrDefault();
                    }
                }
                return _interlockingNode;
            }
            set
            {

                _interlockingNode = value;
                OnPropertyChanged(nameof(InterlockingNode));
            }
        }

        /// <summary>
        /// Same Root walk and LogicalNode cast as ListInterlockingNodes, but it keeps XCBR and XSWI
        /// nodes.
        /// </summary>
        public System.Collections.Generic.List<ModelNode> ListSwitchingNodes
        {
            get
            {
                var device = ParentNode;
                while (device.Type != eNode.Root)
                {
                    device = device.ParentNode;
                }

                var ld = (LogicalDevice)device;
                return ld.Nodes.Where(n => ((LogicalNode)n).LnType == LogicalNodeType.XCBR || ((LogicalNode)n).LnType == LogicalNodeType.XSWI).ToList();
            }
        }

        public string SwitchingNodeName { get; set; }

        private ModelNode _switchingNode;
        /// <summary>
        /// Works like InterlockingNode: a stored node wins, otherwise the fallback is recomputed on
        /// each read.
        /// </summary>
        public ModelNode SwitchingNode
        {
            get
            {

                if (_switchingNode == null)
                {
                    if (string.IsNullOrEmpty(SwitchingNodeName))
                    {
                        return ListSwitchingNodes.FirstOrDefault();
                    }
                    else
                    {
                        // Unlike the interlocking lookup, the whole SwitchingNodeName is compared
                        // with no split on '/'. So "LD0/XCBR1" would not match a node named
                        // "XCBR1".
                        return ListSwitchingNodes.Where((s) => s.Name == SwitchingNodeName).FirstOrDefault();
                    }
                }
                return _switchingNode;
            }
            set
            {
                _switchingNode = value;
                OnPropertyChanged(nameof(SwitchingNode));
            }
        }

        /// <summary>
        /// IsControlOneDo and IsControlTwoDo are exact opposites of the same feature query, so
        /// exactly one of them is true for a given view model.
        /// </summary>
        public bool IsControlOneDo => !Encs3mV2Features.Iec61850_Mapping_Control_IsTwoDO(GetViewModel());
        public bool IsControlTwoDo => Encs3mV2Features.Iec61850_Mapping_Control_IsTwoDO(GetViewModel());

        private System.Collections.Generic.List<Device> _listDeviceRef;
        /// <summary>
        /// While a view model is available, the getter returns a fresh copy of its device list and
        /// ignores the stored list. The backing list set by the setter is only returned when
        /// GetViewModel yields null.
        /// </summary>
        public System.Collections.Generic.List<Device> ListDeviceRef
        {
            get {
                var vm = GetViewModel();
                if (vm != null)
                {
                    return vm.Devices.ListDevices.ToList();
                }

                return _listDeviceRef;
            }
            set {
                _listDeviceRef = value;
            }
        }

        private Device _deviceRef;
        /// <summary>
        /// Assigning a device also assigns it to DeviceOnRef and DeviceOffRef, which refill their
        /// own lists and raise change notifications. Only after that does UpdateDeviceRef refill
        /// the double-parameter list. The selected ValueRef, ValueOnRef and ValueOffRef are not
        /// cleared here.
        /// </summary>
        public Device DeviceRef
        {
            get
            {
                return _deviceRef;
            }
            set
            {
                _deviceRef = value;

                DeviceOnRef = value;
                DeviceOffRef = value;

                UpdateDeviceRef();
            }
        }

        /// <summary>
        /// Keeps the TU parameters whose ParentDevice compares equal to DeviceRef. Without a view
        /// model the old list stays, but all seven notifications are still raised so bound views
        /// re-read the values.
        /// </summary>
        void UpdateDeviceRef()
        {
            var vm = GetViewModel();
            if (vm != null)
            {
                ListDeviceValueRef = vm.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceRef).ToList();
            }

            OnPropertyChanged(nameof(DeviceRef));
            OnPropertyChanged(nameof(ListDeviceValueRef));
            OnPropertyChanged(nameof(ValueRef));
            OnPropertyChanged(nameof(ListDeviceValueOnRef));
            OnPropertyChanged(nameof(ValueOnRef));
            OnPropertyChanged(nameof(ListDeviceValueOffRef));
            OnPropertyChanged(nameof(ValueOffRef));
        }

        /// <summary>
        /// The list setters raise no notification, so the UpdateDevice methods announce changes to
        /// these lists themselves.
        /// </summary>
        public System.Collections.Generic.List<ParameterAddressTuDouble> _listDeviceValueRef { get; set; }
        public System.Collections.Generic.List<ParameterAddressTuDouble> ListDeviceValueRef
        {
            get => _listDeviceValueRef;
            set
            {
                _listDeviceValueRef = value;
            }
        }
        private ParameterAddressTuDouble _valueRef;
        public ParameterAddressTuDouble ValueRef
        {
            get
            {
                return _valueRef;
            }
            set
            {
                // The field is stored before ValueOnRef and ValueOffRef are derived from it, and
                // the on and off notifications fire before this property's own notification.
                _valueRef = value;

                // Element 0 of ListTu is treated as the on half and element 1 as the off half,
                // matching the projections in UpdateDeviceOnRef and UpdateDeviceOffRef. A non-null
                // value needs at least two elements; a null value clears both halves.
                ValueOnRef = _valueRef?.ListTu[0];
                ValueOffRef = _valueRef?.ListTu[1];

                OnPropertyChanged(nameof(ValueRef));
            }
        }

        private Device _deviceOnRef;
        public Device DeviceOnRef
        {
            get
            {
                return _deviceOnRef;
            }
            set
            {
                // Storing the device first lets UpdateDeviceOnRef filter by the new value.
                _deviceOnRef = value;

                UpdateDeviceOnRef();
            }
        }

        void UpdateDeviceOnRef()
        {
            var vm = GetViewModel();
            if (vm != null)
            {
                // Each double parameter of the chosen device is reduced to its first element. That
                // way the objects ValueRef puts into ValueOnRef are the same instances that appear
                // in this list.
                ListDeviceValueOnRef = vm.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOnRef).Select(x =>  x.ListTu[0]).ToList();
            }

            OnPropertyChanged(nameof(DeviceOnRef));
            OnPropertyChanged(nameof(ListDeviceValueOnRef));
            OnPropertyChanged(nameof(ValueOnRef));
        }

        public System.Collections.Generic.List<ParameterAddressTu> _listDeviceValueOnRef { get; set; }
        /// <summary>
        /// Filled only by UpdateDeviceOnRef or the constructor; assigning it raises no change
        /// notification.
        /// </summary>
        public System.Collections.Generic.List<ParameterAddressTu> ListDeviceValueOnRef
        {
            get => _listDeviceValueOnRef;
            set
            {
                _listDeviceValueOnRef = value;
            }
        }

        private ParameterAddressTu _valueOnRef;
        /// <summary>
        /// Independent of ValueRef once set. Choosing a different on value does not update ValueRef
        /// or ValueOffRef.
        /// </summary>
        public ParameterAddressTu ValueOnRef
        {
            get
            {
                return _valueOnRef;
            }
            set
            {
                _valueOnRef = value;

                OnPropertyChanged(nameof(ValueOnRef));
            }
        }

        private Device _deviceOffRef;
        public Device DeviceOffRef
        {
            get
            {
                return _deviceOffRef;
            }
            set
            {
                // Stored before UpdateDeviceOffRef runs so that the filter sees the new device.
                _deviceOffRef = value;

                UpdateDeviceOffRef();
            }
        }

        void UpdateDeviceOffRef()
        {
            var vm = GetViewModel();
            if (vm != null)
            {
                // Mirrors UpdateDeviceOnRef but takes element 1 of each parameter, so every
                // parameter of the device needs at least two elements.
                ListDeviceValueOffRef = vm.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOffRef).Select(x => x.ListTu[1]).ToList();
            }

            OnPropertyChanged(nameof(DeviceOffRef));
            OnPropertyChanged(nameof(ListDeviceValueOffRef));
            OnPropertyChanged(nameof(ValueOffRef));
        }

        public System.Collections.Generic.List<ParameterAddressTu> _listDeviceValueOffRef { get; set; }
        public System.Collections.Generic.List<ParameterAddressTu> ListDeviceValueOffRef
        {
            get => _listDeviceValueOffRef;
            set
            {
                _listDeviceValueOffRef = value;
            }
        }
        private ParameterAddressTu _valueOffRef;
        public ParameterAddressTu ValueOffRef
        {
            get
            {
                return _valueOffRef;
            }
            set
            {
                // Only this property's notification is raised; DeviceOffRef and its list are left
                // as they are.
                _valueOffRef = value;

                OnPropertyChanged(nameof(ValueOffRef));
            }
        }

        /// <summary>
        /// Evaluated on each read against the current view model, so the result follows feature
        /// changes without a cached value.
        /// </summary>
        public bool IsTimeConfirmedAvailable
        {
            get {
                return Encs3mV2Features.Iec61850_Control_TimeConfirmedIsSupport(GetViewModel());
            }
        }
        /// <summary>
        /// Plain property with no change notification, unlike the references above.
        /// </summary>
        public uint TimeConfirmed { get; set; }

        public bool CheckPositionReachedIsAvailable
        {
            get
            {
                return Encs3mV2Features.Iec61850_Control_CheckPositionReachedIsSupport(GetViewModel());
            }
        }
        /// <summary>
        /// Plain flag; CheckPositionReachedIsAvailable only reports whether the feature exists and
        /// does not gate this value.
        /// </summary>
        public bool Check_PositionReached { get; set; }

        /// define data attribut
        public Originator origin { get; set; }
        public DA_INT8U ctlNum { get; set; }
        public DA_Dbpos stVal { get;set;}
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp TimeStamp { get; set; }
        public DA_BOOLEAN stSeld { get; set; }
        public DA_BOOLEAN OperationReceived { get; set; }
        public DA_BOOLEAN OperationOk { get; set; }
        public DA_TimeStamp OperationOkTime { get; set; }
        public DA_BOOLEAN subEna { get; set; }
        public DA_Dbpos subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        public DA_BOOLEAN BlockEnabled { get; set; }
        public PulseConfig pulseConfig { get; set; }
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public DA_INT32U operTimeout { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region Constructor        
        /// <summary>
        /// The shorter constructors forward to the four-argument one with false for the missing
        /// flags.
        /// </summary>
        public DoublePointControl(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public DoublePointControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// The lists are set to empty before any device is chosen, so bound views get empty lists
        /// rather than null. Each attribute is created with this control as parent, a functional
        /// constraint and its IEC name. Some get dchg or qchg trigger flags. Init runs last because
        /// InitNodes reads these properties and would add nulls if it ran earlier.
        /// </summary>
        public DoublePointControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // This empty list is only returned by ListDeviceRef while GetViewModel yields null.
            ListDeviceRef = new System.Collections.Generic.List<Device>();
            ListDeviceValueRef = new System.Collections.Generic.List<ParameterAddressTuDouble>();
            ListDeviceValueOnRef = new System.Collections.Generic.List<ParameterAddressTu>();
            ListDeviceValueOffRef = new System.Collections.Generic.List<ParameterAddressTu>();
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            stVal = new DA_Dbpos(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") { dchg = true };
            OperationReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") { dchg = true };
            OperationOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") { dchg = true };
            OperationOkTime = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_Dbpos(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            pulseConfig = new PulseConfig(this, TypeFunctionalConstrain.CF, "pulseConfig") { dchg = true };
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) { dchg = true };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        #endregion Constructor

        #region Settings
        /// <summary>
        /// Clearing first makes repeated calls rebuild the list rather than append duplicates. The
        /// order of the Add calls sets the order of the child attributes.
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();
            // For Edition2To3 the list has 18 attributes. It leaves out origin, opRcvd, opOk,
            // tOpOk, blkEna and operTimeout, which the other branch adds for 24 in all.
            if (Edition == tAppProtocolEdition.Edition2To3)
            {
                // The extension attributes are always added to the list and only flagged as
                // unavailable: cdcNs and cdcName depend on IsExCDC, and dataNs depends on
                // IsExData.
                CdcNamespace.IsUnAvailable = !this.IsExCDC;
                cdcName.IsUnAvailable = !this.IsExCDC;
                dataNs.IsUnAvailable = !this.IsExData;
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
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                CdcNamespace.IsUnAvailable = !this.IsExCDC;
                cdcName.IsUnAvailable = !this.IsExCDC;
                dataNs.IsUnAvailable = !this.IsExData;
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(stSeld);
                Nodes.Add(OperationReceived);
                Nodes.Add(OperationOk);
                Nodes.Add(OperationOkTime);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(BlockEnabled);
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(operTimeout);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        /// <summary>
        /// Rebuilds the node list from the current edition and extension flags.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }


        /// <summary>
        /// A change of edition rebuilds the child list so that the attribute set matches the new
        /// edition branch.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
        #endregion
    }

    /// <summary>
    /// Enumerated control model. It has the same attribute set as the double-point control without
    /// pulseConfig, and its stVal and subVal come from GetENUMERATED. It has no device or channel
    /// mapping, and one node list of 23 attributes is used for every edition.
    /// </summary>
    public class EnumControl : CDC
    {
        #region Common

        public override tCDCEnum cdc => tCDCEnum.ENC;

        #endregion

        #region Specific

        /// define data attribut
        public Originator origin { get; set; }
        public DA_INT8U ctlNum { get; set; }
        public DA_ENUMERATED stVal { get; set; }
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp TimeStamp { get; set; }
        public DA_BOOLEAN stSeld { get; set; }
        public DA_BOOLEAN OperationReceived { get; set; }
        public DA_BOOLEAN OperationOk { get; set; }
        public DA_TimeStamp OperationOkTime { get; set; }
        public DA_BOOLEAN subEna { get; set; }
        public DA_ENUMERATED subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        public DA_BOOLEAN BlockEnabled { get; set; }
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public DA_INT32U operTimeout { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region Constructor        
        public EnumControl(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public EnumControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// As in the double-point control, the attributes must exist before Init, since InitNodes
        /// adds each property to Nodes.
        /// </summary>
        public EnumControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // stVal is mandatory and subVal is not, so the second argument passed to GetENUMERATED
            // differs only in that flag.
            stVal = GetENUMERATED(this, TypeFunctionalConstrain.ST, "stVal", true);
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") { dchg = true };
            OperationReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") { dchg = true };
            OperationOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") { dchg = true };
            OperationOkTime = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = GetENUMERATED(this, TypeFunctionalConstrain.SV, "subVal", false);
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) { dchg = true };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        /// <summary>
        /// Called with this control as parentNode, so tagName is the control's own name. An exact,
        /// case-sensitive match on "Mod" gives DA_ENC_Mod with dchg and dupd set only for stVal; a
        /// Mod subVal gets both false. Any other name gives a plain DA_ENUMERATED with both
        /// triggers set for every attribute.
        /// </summary>
        DA_ENUMERATED GetENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false)
        {
            DA_ENUMERATED enumerated;

            var tagName = parentNode.Name;

            if (tagName == "Mod")
            {
                enumerated = new DA_ENC_Mod(parentNode, fc, name, mandatory)
                {
                    dchg = name == "stVal" ? true : false,
                    dupd = name == "stVal" ? true : false
                };
            }
            else
            {
                enumerated = new DA_ENUMERATED(parentNode, fc, name, mandatory)
                {
                    dchg = true,
                    dupd = true
                };
            }

            return enumerated;
        }

        #endregion Constructor

        #region Settings

        /// <summary>
        /// The availability flags are set before clearing; since both steps only touch this
        /// control, their order does not change the result. Unlike the double-point control, there
        /// is no edition branch here.
        /// </summary>
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !this.IsExCDC;
            cdcName.IsUnAvailable = !this.IsExCDC;
            dataNs.IsUnAvailable = !this.IsExData;
            Nodes.Clear();

            Nodes.Add(origin);
            Nodes.Add(ctlNum);
            Nodes.Add(stVal);
            Nodes.Add(Quality);
            Nodes.Add(TimeStamp);
            Nodes.Add(stSeld);
            Nodes.Add(OperationReceived);
            Nodes.Add(OperationOk);
            Nodes.Add(OperationOkTime);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            Nodes.Add(BlockEnabled);
            Nodes.Add(ctlModel);
            Nodes.Add(sboTimeout);
            Nodes.Add(sboClass);
            Nodes.Add(operTimeout);
            Nodes.Add(Description);
            Nodes.Add(DescriptionUnicode);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        /// <summary>
        /// Same entry point as in the double-point control: it fills the node list once after
        /// construction.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Rebuilds the list on an edition change. The list content stays the same, but the
        /// extension availability flags are re-read.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        #endregion
    }
}

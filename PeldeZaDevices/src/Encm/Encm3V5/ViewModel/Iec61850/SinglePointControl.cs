/*
 * Models the IEC 61850 SPC (controllable single point) common data class, together with the
 * mapping of that control onto device output channels. The constructor builds each data attribute,
 * and InitNodes publishes an edition-dependent subset of them in Nodes. The mapping works as a
 * chain of selections. Choosing a device fills lists of that device's TU parameter pairs from the
 * view model, and choosing a pair picks its on and off entries. Each step raises property-change
 * notifications so that bound views reread the dependent lists and values. Several flags are not
 * stored; they are computed on every read from Encm3V5Features for the current view model.
 */
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class SinglePointControl : CDC
    {
        public override tCDCEnum cdc
        {
            get { return tCDCEnum.SPC; }
        }

        #region Option CDC

        public virtual bool IsControlAvailability
        {
            // Control is offered for every name except Sim and LocSta. The test is an exact
            // comparison on the Name string.
            get { return Name != "Sim" && Name != "LocSta"; }
        }

        public virtual bool IsSwitchingSettingsAvailability
        {
            // Always false in this class. Because it is virtual, a derived class can override it.
            get { return false; }
        }

        #endregion Option CDC

        #region Реализация управляющего элемента ( в ISA95 "InterlockNode" )

        /// <summary>
        ///     Управляющий элемент реализован в одном выходном дискретном канале
        /// </summary>
        public bool IsControlOneDo
        {
            // IsControlOneDo and IsControlTwoDo read the same feature query, and one of them
            // negates it, so exactly one of the two is true. Both reread the query on every
            // access, and no change notification is raised for either in this class.
            get { return !Encm3V5Features.Iec61850_Mapping_Control_IsTwoDO(GetViewModel()); }
        }

        /// <summary>
        ///     Управляющий элемент реализован в двух выходных дискретных каналах
        /// </summary>
        public bool IsControlTwoDo
        {
            get { return Encm3V5Features.Iec61850_Mapping_Control_IsTwoDO(GetViewModel()); }
        }

        #region Управляющий элемент реализует в одном выходном дискретном канале

        /// <summary>
        /// Returned by ListDeviceRef only while no view model is reachable.
        /// </summary>
        private List<Device> _listDeviceRef;

        public List<Device> ListDeviceRef
        {
            get
            {
                var viewModel = GetViewModel();
                // With a view model, the getter returns a new list copied from its Devices on
                // every read and ignores _listDeviceRef. So the setter has an effect only while
                // GetViewModel returns null, and adding to the returned list does not change the
                // view model.
                return viewModel == null ? _listDeviceRef : viewModel.Devices.ListDevices.ToList();
            }
            set { _listDeviceRef = value; }
        }

        private Device _deviceRef;

        public Device DeviceRef
        {
            get { return _deviceRef; }
            set
            {
                // Choosing one device for the single-output case also selects it for both the on
                // and off sides. Those setters run UpdateDeviceOnRef and UpdateDeviceOffRef before
                // UpdateDeviceRef runs, so all three candidate lists refer to the same device.
                // ValueRef is not cleared here and keeps its earlier selection.
                _deviceRef = value;
                DeviceOnRef = value;
                DeviceOffRef = value;
                UpdateDeviceRef();
            }
        }

        private void UpdateDeviceRef()
        {
            var viewModel = GetViewModel();
            if (viewModel != null)
            {
                // Keeps each TU parameter pair whose ParentDevice matches DeviceRef, in view-model
                // order. For example, if ParametersTu holds pairs owned by devices A, B, A and
                // DeviceRef is A, the list gets the first and third pair. Without a view model,
                // the previous list is left as it was.
                ListDeviceValueRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceRef).ToList();
            }
            // Notifications are raised even when no view model was found. The list setters raise
            // nothing themselves, so these calls are what make bindings reread the refreshed lists
            // and the values that depend on them.
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("ListDeviceValueRef");
            OnPropertyChanged("ValueRef");
            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }

        /// <summary>
        /// Public auto-property behind ListDeviceValueRef. The wrapper adds no behaviour, so both
        /// names read and write the same list.
        /// </summary>
        public List<ParameterAddressTuDouble> _listDeviceValueRef { get; set; }

        public List<ParameterAddressTuDouble> ListDeviceValueRef
        {
            get { return _listDeviceValueRef; }
            set { _listDeviceValueRef = value; }
        }

        private ParameterAddressTuDouble _valueRef;

        public ParameterAddressTuDouble ValueRef
        {
            get { return _valueRef; }
            set
            {
                _valueRef = value;
                // The chosen pair's ListTu is expected to hold at least two entries. Index 0
                // becomes the on value and index 1 the off value, matching the projections in
                // UpdateDeviceOnRef and UpdateDeviceOffRef. Setting null clears both values
                // through the null-conditional access.
                ValueOnRef = _valueRef?.ListTu[0];
                ValueOffRef = _valueRef?.ListTu[1];
                OnPropertyChanged("ValueRef");
            }
        }

        #endregion Управляющий элемент реализует в одном выходном дискретном канале


        #region управляющий элемент реализован в двух выходных дискретных каналах

        //  ON
        #region  DeviceOn

        private Device _deviceOnRef;

        /// <summary>
        /// In the two-output case the on channel can come from its own device. Setting it rebuilds
        /// only the on candidate list.
        /// </summary>
        public Device DeviceOnRef
        {
            get { return _deviceOnRef; }
            set
            {
                _deviceOnRef = value;
                UpdateDeviceOnRef();
            }
        }

        private void UpdateDeviceOnRef()
        {
            var viewModel = GetViewModel();
            if (viewModel != null)
            {
                // Projects index 0 of each pair owned by DeviceOnRef. After DeviceRef is set, this
                // list lines up element by element with ListDeviceValueRef.
                ListDeviceValueOnRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOnRef).Select(x => x.ListTu[0]).ToList();
            }
            OnPropertyChanged("DeviceOnRef");
            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
        }

        public List<ParameterAddressTu> _listDeviceValueOnRef { get; set; }

        public List<ParameterAddressTu> ListDeviceValueOnRef
        {
            get { return _listDeviceValueOnRef; }
            set { _listDeviceValueOnRef = value; }
        }

        private ParameterAddressTu _valueOnRef;

        public ParameterAddressTu ValueOnRef
        {
            get { return _valueOnRef; }
            set
            {
                // Changing the on value does not alter ValueRef or the off value. In the
                // two-output case the on and off entries are chosen independently and may come
                // from different devices.
                _valueOnRef = value;
                OnPropertyChanged("ValueOnRef");
            }
        }

        #endregion DeviceOn

        //  OFF
        #region DeviceOff

        private Device _deviceOffRef;

        public Device DeviceOffRef
        {
            get { return _deviceOffRef; }
            set
            {
                _deviceOffRef = value;
                UpdateDeviceOffRef();
            }
        }

        private void UpdateDeviceOffRef()
        {
            var viewModel = GetViewModel();
            if (viewModel != null)
            {
                // Uses the same filter as the on side but projects index 1, the off entry of each
                // pair. The on and off lists line up only when DeviceOnRef and DeviceOffRef are
                // the same device.
                ListDeviceValueOffRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOffRef).Select(x => x.ListTu[1]).ToList();
            }
            OnPropertyChanged("DeviceOffRef");
            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }

        public List<ParameterAddressTu> _listDeviceValueOffRef { get; set; }

        public List<ParameterAddressTu> ListDeviceValueOffRef
        {
            get { return _listDeviceValueOffRef; }
            set { _listDeviceValueOffRef = value; }
        }

        private ParameterAddressTu _valueOffRef;

        public ParameterAddressTu ValueOffRef
        {
            get { return _valueOffRef; }
            set
            {
                _valueOffRef = value;
                OnPropertyChanged("ValueOffRef");
            }
        }

        #endregion DeviceOff

        #endregion управляющий элемент реализован в двух выходных дискретных каналах

        #endregion

        #region Параметры управления  ( в ISA95 "SetService" )

        public bool IsTimeConfirmedAvailable
        {
            get
            {
                // Read on each access from the feature query for the current view model. It only
                // reports whether TimeConfirmed applies and never changes TimeConfirmed.
                return Encm3V5Features.Iec61850_Control_TimeConfirmedIsSupport(GetViewModel());
            }
        }

        /// <summary>
        /// Plain stored value, with no change notification or range check.
        /// </summary>
        public uint TimeConfirmed { get; set; }

        #endregion Параметры управления ( в ISA95 "SetService" )

        #region Квалификаторы контроля позиции ( в ISA95 "Verification" )

        public bool CheckPositionReachedIsAvailable
        {
            get
            {
                // Read on each access from the feature query for the current view model. It is
                // independent of the stored Check_PositionReached value.
                return Encm3V5Features.Iec61850_Control_CheckPositionReachedIsSupport(GetViewModel());
            }
        }

        public bool Check_PositionReached { get; set; } = false;

        #endregion Квалификаторы контроля позиции( в ISA95 "Verification" )

        public Originator origin { get; set; }

        public DA_INT8U ctlNum { get; set; }

        public DA_BOOLEAN stVal { get; set; }

        public DA_Quality Quality { get; set; }

        public DA_TimeStamp Timestamp { get; set; }

        public DA_BOOLEAN stSeld { get; set; }

        public DA_BOOLEAN OperateReceived { get; set; }

        public DA_BOOLEAN OperateOk { get; set; }

        public DA_TimeStamp OperateOkTimestamp { get; set; }

        public DA_BOOLEAN subEna { get; set; }

        public DA_BOOLEAN subVal { get; set; }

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

        public SinglePointControl(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public SinglePointControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public SinglePointControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The four mapping lists start empty, so they are non-null before any device is
            // chosen. ListDeviceRef here only sets the backing field, which the getter ignores
            // once a view model is reachable.
            ListDeviceRef = new List<Device>();
            ListDeviceValueRef = new List<ParameterAddressTuDouble>();
            ListDeviceValueOnRef = new List<ParameterAddressTu>();
            ListDeviceValueOffRef = new List<ParameterAddressTu>();
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // Unlike INC, stVal and subVal are boolean here, and pulseConfig is an extra
            // configuration attribute. The functional constraints and the dchg/qchg triggers
            // follow the same pattern.
            stVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stVal", true) {dchg = true};
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) {qchg = true};
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") {dchg = true};
            OperateReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") {dchg = true};
            OperateOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") {dchg = true};
            OperateOkTimestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            pulseConfig = new PulseConfig(this, TypeFunctionalConstrain.CF, "pulseConfig") {dchg = true};
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) {dchg = true};
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") {dchg = true};
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") {dchg = true};
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") {dchg = true};
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Must remain last, because InitNodes reads the attributes assigned above.
            Init();
        }

        public override void InitNodes()
        {
            // Rebuilt from scratch on each call. Edition 1 gets 18 nodes, leaving out origin,
            // opRcvd, opOk, tOpOk, blkEna and operTimeout; every other edition gets all 24. The
            // channel-mapping properties are never nodes.
            Nodes.Clear();
            if (Edition == EditionEnum.edition1)
            {
                // The extension attributes stay in the list in both editions. Only their
                // IsUnAvailable flag follows IsExCDC and IsExData.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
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
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                Nodes.Add(OperateReceived);
                Nodes.Add(OperateOk);
                Nodes.Add(OperateOkTimestamp);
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

        public void Init()
        {
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            // Only the node list is rebuilt. The attribute objects and the channel-mapping
            // selections are kept across an edition change.
            InitNodes();
        }
    }
}

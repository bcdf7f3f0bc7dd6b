/*
 * Models a controllable single-point data object for the IEC 61850 view model, as a subclass of
 * CDC. It does two jobs. First, it lets a control be mapped to parameters in the view model:
 * choosing a Device fills the lists of parameter pairs and of their on and off halves, and
 * choosing a pair fills the on and off values. Second, the constructor creates every data
 * attribute, then Init calls InitNodes, which fills Nodes with the attributes that match the
 * current Edition. UpdateEditionCurrentNode rebuilds that list, and most availability flags ask
 * Encs3mEXFeatures about the current view model each time they are read.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Single-point control data object; besides the attribute tree, it keeps the selected device
    /// and parameter references that map the control.
    /// </summary>
    public class SPC : CDC
    {
        #region Properties

        /// <summary>
        /// Tells the CDC base which common data class this object is, so code working on CDC can
        /// tell SPC apart from others.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.SPC;


        #region IsControlAvailability
        /// <summary>
        /// Returns false only when Name is exactly "Sim" or "LocSta", so a data object named
        /// "LocSta" offers no control; every other name gives true. Subclasses may override this.
        /// </summary>
        public virtual bool IsControlAvailability
        {
            get
            {
                switch (Name)
                {
                    case "Sim":
                    case "LocSta":
                        return false;
                    default:
                        return true;
                }
            }
        }
        #endregion

        #region IsSwitchingSettingsAvailability
        /// <summary>
        /// Always false for a plain SPC; it is virtual so subclasses can turn switching settings
        /// on.
        /// </summary>
        public virtual bool IsSwitchingSettingsAvailability
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region IsControlOneDo
        /// <summary>
        /// Always the opposite of IsControlTwoDo, because both call the same feature check on the
        /// current view model. Neither value is cached, so each read reflects the view model at
        /// that moment.
        /// </summary>
        public bool IsControlOneDo
        {
            get
            {
                return !Encs3mEXFeatures.Iec61850_Mapping_Control_IsTwoDO(GetViewModel());
            }
        }
        #endregion

        #region IsControlTwoDo
        public bool IsControlTwoDo
        {
            get
            {
                return Encs3mEXFeatures.Iec61850_Mapping_Control_IsTwoDO(GetViewModel());
            }
        }
        #endregion

        #region ListDeviceRef

        /// <summary>
        /// When a view model exists, each read returns a new list built from Devices.ListDevices,
        /// and the stored field is ignored. The setter only writes the field, so a list assigned
        /// here is returned only while GetViewModel gives null.
        /// </summary>
        public List<Device> ListDeviceRef
        {
            get
            {
                if (GetViewModel() != null)
                {
                    //берём из вьюмодели
                    List<Device> listDevices = GetViewModel().Devices.ListDevices.ToList();

                    return listDevices;
                }
                return _listDeviceRef;
            }
            set
            {_listDeviceRef = value;}
        }
        private List<Device> _listDeviceRef;

        #endregion

        #region DeviceRef

        /// <summary>
        /// Selecting a device here drives the whole mapping: the on and off devices follow it, and
        /// every dependent list is refreshed.
        /// </summary>
        public Device DeviceRef
        {
            get
            {
                return _deviceRef;

            }
            // The order matters: the field is stored first so the filters below see the new
            // device. DeviceOnRef and DeviceOffRef are set next, and each refilters its own list.
            // UpdateDeviceRef then refilters the pair list. ValueRef and the on and off values are
            // not cleared here.
            set
            {
                _deviceRef = value;
                DeviceOnRef = value;
                DeviceOffRef = value;

                UpdateDeviceRef();
            }
        }
        private Device _deviceRef;
        /// <summary>
        /// Keeps from ChannelsAdressing.ParametersTu the entries whose ParentDevice equals
        /// DeviceRef when compared with ==. With no view model the old list is kept, but
        /// notifications are still raised, so bindings re-read the unchanged values.
        /// </summary>
        private void UpdateDeviceRef()
        {
            if (GetViewModel() != null)
            {
                //берём из вьюмодели
                ListDeviceValueRef = GetViewModel().ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceRef).ToList();

            }
            // ListDeviceValueRef raises no notification from its own setter, so it has to be
            // announced here, together with the selected values that depend on it.
            OnPropertyChanged("DeviceRef");

            OnPropertyChanged("ListDeviceValueRef");
            OnPropertyChanged("ValueRef");

            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");

            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }

        #endregion
       

        #region ListDeviceValueRefMapping

        /// <summary>
        /// A public auto-property, despite its field-like name, that holds the pair list; the
        /// property below only reads and writes it.
        /// </summary>
        public List<ParameterAddressTuDouble> _listDeviceValueRef { get; set; }
        public List<ParameterAddressTuDouble> ListDeviceValueRef
        {
            get
            {
                return _listDeviceValueRef;
            }
            set
            {
                _listDeviceValueRef = value;
            }
        }

        #endregion

        #region ValueRefMapping

        /// <summary>
        /// The selected parameter pair, normally one of the entries in ListDeviceValueRef.
        /// </summary>
        public ParameterAddressTuDouble ValueRef
        {
            get
            {
                return _valueRef;

            }
            // Splits the pair into its two halves. The on and off setters raise their own
            // notifications before ValueRef raises its own.
            set
            {

                _valueRef = value;

                // The on value is ListTu[0] and the off value is ListTu[1], so each pair needs at
                // least two entries. If the pair is null, the ?. operator makes both halves null.
                ValueOnRef = _valueRef?.ListTu[0];
                ValueOffRef = _valueRef?.ListTu[1];

                OnPropertyChanged("ValueRef");
            }
        }
        private ParameterAddressTuDouble _valueRef;

        #endregion


        #region DeviceOnRef

        public Device DeviceOnRef
        {
            get
            {
                return _deviceOnRef;

            }
            set
            {
                _deviceOnRef = value;
                UpdateDeviceOnRef();
            }
        }
        private Device _deviceOnRef;
        /// <summary>
        /// Same filter as UpdateDeviceRef, but it keeps only the first element of each matching
        /// pair. A device with three pairs gives three entries, each the ListTu[0] of one pair.
        /// </summary>
        private void UpdateDeviceOnRef()
        {
            if (GetViewModel() != null)
            {
                //берём из вьюмодели
                ListDeviceValueOnRef = GetViewModel().ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOnRef).Select(x => x.ListTu[0]).ToList();

            }
            // The list setter raises no notification, so the list and the selected on value are
            // announced here.
            OnPropertyChanged("DeviceOnRef");

            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
        }

        #endregion


        #region ListDeviceValueOnRefMapping

        /// <summary>
        /// Public auto-property that holds the on-value list; ListDeviceValueOnRef wraps it with no
        /// notification.
        /// </summary>
        public List<ParameterAddressTu> _listDeviceValueOnRef { get; set; }
        public List<ParameterAddressTu> ListDeviceValueOnRef
        {
            get
            {
                return _listDeviceValueOnRef;
            }
            set
            {
                _listDeviceValueOnRef = value;
            }
        }

        #endregion

        #region ValueOnRefMapping

        /// <summary>
        /// Can be set directly or through ValueRef. Setting it does not check that it belongs to
        /// ListDeviceValueOnRef.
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
                OnPropertyChanged("ValueOnRef");
            }
        }
        private ParameterAddressTu _valueOnRef;

        #endregion


        #region DeviceOffRef

        public Device DeviceOffRef
        {
            get
            {
                return _deviceOffRef;

            }
            set
            {
                _deviceOffRef = value;
                UpdateDeviceOffRef();
            }
        }
        private Device _deviceOffRef;
        /// <summary>
        /// Mirrors UpdateDeviceOnRef but keeps ListTu[1], the second element of each matching pair,
        /// which matches the half that ValueRef assigns to ValueOffRef.
        /// </summary>
        private void UpdateDeviceOffRef()
        {
            if (GetViewModel() != null)
            {
                //берём из вьюмодели
                ListDeviceValueOffRef = GetViewModel().ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOffRef).Select(x => x.ListTu[1]).ToList();

            }
            // The list setter raises no notification, so the list and the selected off value are
            // announced here.
            OnPropertyChanged("DeviceOffRef");

            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }

        #endregion


        #region ListDeviceValueOffRefMapping

        /// <summary>
        /// Public auto-property that holds the off-value list; ListDeviceValueOffRef wraps it with
        /// no notification.
        /// </summary>
        public List<ParameterAddressTu> _listDeviceValueOffRef { get; set; }
        public List<ParameterAddressTu> ListDeviceValueOffRef
        {
            get
            {
                return _listDeviceValueOffRef;
            }
            set
            {
                _listDeviceValueOffRef = value;
            }
        }

        #endregion

        #region ValueOffRefMapping

        /// <summary>
        /// Can be set directly or through ValueRef. Setting it does not check that it belongs to
        /// ListDeviceValueOffRef.
        /// </summary>
        public ParameterAddressTu ValueOffRef
        {
            get
            {
                return _valueOffRef;

            }
            set
            {

                _valueOffRef = value;
                OnPropertyChanged("ValueOffRef");
            }
        }
        private ParameterAddressTu _valueOffRef;

        #endregion
        #region IsTimeConfirmedAvailable

        /// <summary>
        /// Asks the feature table about the current view model on every read; nothing is stored.
        /// </summary>
        public bool IsTimeConfirmedAvailable
        {
            get
            {
                bool isAvailable = Encs3mEXFeatures.Iec61850_Control_TimeConfirmedIsSupport(GetViewModel());
                return isAvailable;
            }
        }


        #endregion
        #region TimeConfirmed        
        /// <summary>
        /// Plain auto-property with no change notification; a bound view is not told when code
        /// changes it.
        /// </summary>
        public uint TimeConfirmed { get; set; }
        #endregion

        #region CheckPositionReachedIsAvailable
        /// <summary>
        /// Like IsTimeConfirmedAvailable, this is worked out again from the view model on each
        /// read.
        /// </summary>
        public bool CheckPositionReachedIsAvailable
        {
            get
            {
                bool isAvailable = Encs3mEXFeatures.Iec61850_Control_CheckPositionReachedIsSupport(GetViewModel());
                return isAvailable;
            }
        }
        #endregion

        #region Check_PositinReachedMapping
        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public bool Check_PositionReached { get; set; }

        #endregion
        #endregion


        #region Mandatory Data
        /// <summary>
        /// Originator (Origin) (PAR_FC ST)
        /// </summary>
        public Originator origin { get; set; }
        /// <summary>
        /// Control number (PAR_FC ST)
        /// </summary>
        public DA_INT8U ctlNum { get; set; }
        /// <summary>
        /// Status value (PAR_FC ST)
        /// </summary>
        public DA_BOOLEAN stVal { get; set; }
        /// <summary>
        /// Status Quality (PAR_FC ST)
        /// </summary>
        public DA_Quality Quality { get; set; }
        /// <summary>
        /// Time stamp (PAR_FC ST)
        /// </summary>
        public DA_TimeStamp Timestamp { get; set; }
        /// <summary>
        /// Status value selected (PAR_FC ST)
        /// </summary>
        public DA_BOOLEAN stSeld { get; set; }
        /// <summary>
        /// Operate request received (PAR_FC OR)
        /// </summary>
        public DA_BOOLEAN OperateReceived { get; set; }
        /// <summary>
        /// Operation request is ok (PAR_FC OR)
        /// </summary>
        public DA_BOOLEAN OperateOk { get; set; }
        /// <summary>
        /// Time stamp of operation request is ok (PAR_FC OR)
        /// </summary>
        public DA_TimeStamp OperateOkTimestamp { get; set; }
        /// <summary>
        /// Enable substitution (PAR_FC SV)
        /// </summary>
        public DA_BOOLEAN subEna { get; set; }
        /// <summary>
        /// Substitution value (PAR_FC SV)
        /// </summary>
        public DA_BOOLEAN subVal { get; set; }
        /// <summary>
        /// Substitution quality (PAR_FC SV)
        /// </summary>
        public DA_Quality subQ { get; set; }
        /// <summary>
        /// Substitution reason (PAR_FC SV)
        /// </summary>
        public DA_VISIBLE_STRING subID { get; set; }
        /// <summary>
        /// Enable blocking (PAR_FC BL)
        /// </summary>
        public DA_BOOLEAN BlockEnabled { get; set; }
        /// <summary>
        /// Control pulse configuration (PAR_FC CF)
        /// </summary>
        public PulseConfig pulseConfig { get; set; }
        /// <summary>
        /// Control model (PAR_FC CF)
        /// </summary>
        public DA_CtlModels ctlModel { get; set; }
        /// <summary>
        /// Time limit (timeout) to execute SBOe control model (PAR_FC CF)
        /// </summary>
        public DA_INT32U sboTimeout { get; set; }
        /// <summary>
        /// SBO class (PAR_FC CF)
        /// </summary>
        public DA_SboClasses sboClass { get; set; }
        /// <summary>
        /// Time limit (timeout) to execute control model (PAR_FC CF)
        /// </summary>
        public DA_INT32U operTimeout { get; set; }
        /// <summary>
        /// Description of data object (PAR_FC DC)
        /// </summary>
        public DA_VISIBLE_STRING Description { get; set; }
        /// <summary>
        /// Description in unicode (PAR_FC DC)
        /// </summary>
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        /// <summary>
        /// If present defines CDC namespace
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        /// <summary>
        /// If present defines LN type name
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }
        /// <summary>
        /// If present defines CDC DataObj namespace
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The shorter constructors pass false for the omitted flags and chain to the full
        /// constructor.
        /// </summary>
        public SPC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public SPC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        /// <summary>
        /// Builds all attributes before Init, because InitNodes adds these properties to Nodes and
        /// would otherwise add nulls.
        /// </summary>
        public SPC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Starts the lists empty so bindings see empty collections, not null, before a device
            // is chosen. The ListDeviceRef value is used only while no view model exists.
            ListDeviceRef = new List<Device>();
            ListDeviceValueRef = new List<ParameterAddressTuDouble>();

            ListDeviceValueOnRef = new List<ParameterAddressTu>();
            ListDeviceValueOffRef = new List<ParameterAddressTu>();

            // Every attribute is created with this object as its parent, its functional constraint
            // and its short attribute name, whichever edition is in use. InitNodes later decides
            // which of them appear in Nodes.
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // The initializers set the data-change trigger flag (dchg), or for quality the
            // quality-change flag (qchg), on the attributes that should report such changes.
            stVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") { dchg = true };
            OperateReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") { dchg = true };
            OperateOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") { dchg = true };
            OperateOkTimestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subVal");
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
            // Must be the last step, because it fills Nodes from the attributes created above.
            Init();
        }
        #endregion

        #region InitNodes
        /// <summary>
        /// Clears Nodes before refilling it, so repeated calls, such as those after an edition
        /// change, never leave duplicates.
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();

            // Edition 2.0 gets 18 attributes. It leaves out origin, opRcvd, opOk, tOpOk, blkEna
            // and operTimeout, which the other branch includes, for 24 in all. The sequence of Add
            // calls fixes the order of Nodes.
            if (Edition == EditionEnum.edition2_0)
            {
                // The three extension attributes are always added, but they are marked unavailable
                // unless IsExCDC or IsExData is set. Both branches do this the same way.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                //2-ое издание ГОСТ МЭК 61850-7-3-2014 подразумевает УСТАРЕВШАЯ структура данных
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
                // Any Edition value other than edition2_0 takes this branch and gets the full set
                // of 24 attributes.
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
        #endregion

        #region Init
        /// <summary>
        /// Only rebuilds Nodes; the constructor calls it once after all attributes exist.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        #endregion

        /// <summary>
        /// When the edition changes, the node list is rebuilt so the set of attributes matches the
        /// new Edition. The stored attribute objects and their values are kept.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}

/*
 * Models an IEC 61850 SPC data object. Alongside the standard attribute tree, built as in the
 * other CDC classes, it binds the control to telecontrol address parameters from the device view
 * model. Setting DeviceRef pushes the same device into DeviceOnRef and DeviceOffRef. Each of those
 * rebuilds its own candidate list from ChannelsAdressing.ParametersTu, and then the paired list is
 * rebuilt. Choosing ValueRef splits the chosen pair into ValueOnRef (ListTu[0]) and ValueOffRef
 * (ListTu[1]). Feature flags are re-read from Encs3mV2Features on every get and are not cached.
 */
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using Device = PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Device;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class SPC:CDC
    {
        #region Override Fields
        public override tCDCEnum cdc => tCDCEnum.SPC;
        /// <summary>
        /// Uses exact, case-sensitive comparison: a node named "Sim" or "LocSta" reports false and
        /// every other name reports true. Subclasses may override.
        /// </summary>
        public virtual bool IsControlAvailability
        {
            get
            {
                if (Name == "Sim" || Name == "LocSta")
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Always false at this level; it is virtual so that derived types can enable it.
        /// </summary>
        public virtual bool IsSwitchingSettingsAvailability
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The two flags are exact complements, and each read makes a fresh Encs3mV2Features call
        /// with the current view model.
        /// </summary>
        public bool IsControlOneDo => Encs3mV2Features.Iec61850_Mapping_Control_IsTwoDO(GetViewModel())==false;
        public bool IsControlTwoDo => Encs3mV2Features.Iec61850_Mapping_Control_IsTwoDO(GetViewModel());


        #endregion

        #region Private Fields
        #endregion

        #region Public Properties

        /// <summary>
        /// When a view model is reachable, the getter returns a fresh copy of its device list, and
        /// a value assigned through the setter is ignored. The stored list is returned only while
        /// GetViewModel yields null.
        /// </summary>
        public List<Device> ListDeviceRef
        {
            get
            {
                ViewModel.Encs3mV2ViewModel viewModel = GetViewModel();

                if (viewModel != null)
                    return viewModel.Devices.ListDevices.ToList();

                return _listDeviceRef;
            }
            set { _listDeviceRef = value; }
        }

        private List<Device> _listDeviceRef;

        private Device _deviceRef;
        /// <summary>
        /// Order matters: the on and off device setters run first and rebuild their own lists, then
        /// UpdateDeviceRef rebuilds the paired list. All three candidate lists therefore filter on
        /// the same device.
        /// </summary>
        public Device DeviceRef
        {
            get { return _deviceRef; }
            set 
            {
                _deviceRef = value;
                DeviceOnRef = value;
                DeviceOffRef = value;
                UpdateDeviceRef();    
            }
        }

        /// <summary>
        /// Without a view model, ListDeviceValueRef keeps its previous contents, yet the
        /// notifications still fire so bindings re-read current values.
        /// </summary>
        private void UpdateDeviceRef()
        {
            ViewModel.Encs3mV2ViewModel viewModel = GetViewModel();
            if (viewModel != null)
                ListDeviceValueRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceRef).ToList();

            // Raised here because the list setters raise nothing themselves; this is the only
            // place the list-change notifications come from.
            OnPropertyChanged(nameof(DeviceRef));
            OnPropertyChanged(nameof(ListDeviceValueRef));
            OnPropertyChanged(nameof(ValueRef));
            OnPropertyChanged(nameof(ListDeviceValueOnRef));
            OnPropertyChanged(nameof(ValueOnRef));
            OnPropertyChanged(nameof(ListDeviceValueOffRef));
            OnPropertyChanged(nameof(ValueOffRef));
        }

        /// <summary>
        /// Public backing store for ListDeviceValueRef; both names read and write the same list.
        /// </summary>
        public List<ParameterAddressTuDouble> _listDeviceValueRef { get; set; }

        public List<ParameterAddressTuDouble> ListDeviceValueRef
        {
            get { return _listDeviceValueRef; }
            set { _listDeviceValueRef = value; }
        }

        private ParameterAddressTuDouble _valueRef;

        /// <summary>
        /// A non-null pair must have at least two ListTu entries, or indexing throws. Example: a
        /// pair holding A then B sets ValueOnRef to A and ValueOffRef to B, each raising its own
        /// notification before ValueRef's.
        /// </summary>
        public ParameterAddressTuDouble ValueRef
        {
            get { return _valueRef; }
            set {
                _valueRef = value;

                // Clearing the pair also clears both halves, so no stale on or off address
                // remains.
                if (_valueRef == null)
                {
                    ValueOnRef = null;
                    ValueOffRef = null;
                }
                else
                {
                    ValueOnRef = _valueRef.ListTu[0];
                    ValueOffRef = _valueRef.ListTu[1];
                }

                OnPropertyChanged(nameof(ValueRef));
            }
        }

        
        private Device _deviceOnRef;
        /// <summary>
        /// Setting this alone rebuilds only the on-side list; DeviceRef sets it together with
        /// DeviceOffRef.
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
            ViewModel.Encs3mV2ViewModel viewModel = GetViewModel();
            if (viewModel != null)
                ListDeviceValueOnRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOnRef).Select(x=> x.ListTu[0]).ToList();

            OnPropertyChanged(nameof(DeviceOnRef));
            OnPropertyChanged(nameof(ListDeviceValueOnRef));
            OnPropertyChanged(nameof(ValueOnRef));
        }

        public List<ParameterAddressTu> _listDeviceValueOnRef { get; set; }

        public List<ParameterAddressTu> ListDeviceValueOnRef
        {
            get { return _listDeviceValueOnRef; }
            set { _listDeviceValueOnRef = value; }
        }

        private ParameterAddressTu _valueOnRef;

        /// <summary>
        /// Raises only its own notification and leaves ValueRef unchanged, so the on half can be
        /// picked independently of the pair.
        /// </summary>
        public ParameterAddressTu ValueOnRef
        {
            get { return _valueOnRef; }
            set
            {
                _valueOnRef = value;

                OnPropertyChanged(nameof(ValueOnRef));
            }
        }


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
            ViewModel.Encs3mV2ViewModel viewModel = GetViewModel();
            if (viewModel != null)
                ListDeviceValueOffRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == DeviceOffRef).Select(x => x.ListTu[1]).ToList();

            OnPropertyChanged(nameof(DeviceOffRef));
            OnPropertyChanged(nameof(ListDeviceValueOffRef));
            OnPropertyChanged(nameof(ValueOffRef));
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

                OnPropertyChanged(nameof(ValueOffRef));
            }
        }

        #region IEC - CF - EXTENDED DEFINITION

        /// <summary>
        /// Re-evaluated on every read. TimeConfirmed below is a plain value with no change
        /// notification.
        /// </summary>
        public bool IsTimeConfirmedAvailable => Encs3mV2Features.Iec61850_Control_TimeConfirmedIsSupport(GetViewModel());
        public uint TimeConfirmed { get; set; }

        /// <summary>
        /// Like the time flag, this is checked on every read. Check_PositionReached stores only the
        /// user's choice.
        /// </summary>
        public bool CheckPositionReachedIsAvailable => Encs3mV2Features.Iec61850_Control_CheckPositionReachedIsSupport(GetViewModel());
        public bool Check_PositionReached { get; set; }

        #endregion

        #region STATUS INFORMATION

        /// <summary>
        /// Listed in Nodes only when Edition is not Edition1.
        /// </summary>
        public Originator origin { get; set; }

        public DA_INT8U ctlNum { get; set; }

        public DA_BOOLEAN stVal { get; set; }

        public DA_Quality q { get; set; }

        public DA_TimeStamp t { get; set; }

        public DA_BOOLEAN stSeld { get; set; }

        public DA_BOOLEAN opRcvd { get; set; }

        public DA_BOOLEAN opOk { get; set; }

        public DA_TimeStamp tOpOk { get; set; }
        #endregion

        #region SUBSTITUTION

        public DA_BOOLEAN subEna { get; set; }

        public DA_BOOLEAN subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }
        #endregion

        #region CF - EXTENDED DEFINITION
        public DA_BOOLEAN blkEna { get; set; }

        public PulseConfig pulseConfig { get; set; }

        public DA_CtlModels ctlModel { get; set; }

        public DA_INT32U sboTimeout { get; set; }

        public DA_SboClasses sboClass { get; set; }

        public DA_INT32U operTimeout { get; set; }
        #endregion

        #region DC - EXTENDED DEFINITION
        public DA_VISIBLE_STRING d { get; set; }

        public DA_UNICODE_STRING dU { get; set; }
        #endregion

        #region EX - EXTENDED DEFINITION
        public DA_VISIBLE_STRING cdcNs { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion


        #endregion

        #region Public Methods
        #endregion

        #region Constructor

        public SPC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public SPC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public SPC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The lists are assigned before anything else so that bindings see empty collections
            // rather than null. ListDeviceRef stores its list in the backing field, which the
            // getter returns only when there is no view model.
            ListDeviceRef = new List<Device>();
            ListDeviceValueRef = new List<ParameterAddressTuDouble>();
            ListDeviceValueOnRef = new List<ParameterAddressTu>();
            ListDeviceValueOffRef = new List<ParameterAddressTu>();

            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            stVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stVal", true)
            {
                dchg = true
            };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true)
            {
                qchg = true
            };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld")
            {
                dchg = true
            };
            opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd")
            {
                dchg = true
            };
            opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk")
            { 
                dchg = true
            };
            tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");

            //CF
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            // pulseConfig is listed in both editions and carries the data-change trigger, like the
            // other CF attributes.
            pulseConfig = new PulseConfig(this, TypeFunctionalConstrain.CF, "pulseConfig")
            {
                dchg = true
            };
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true)
            {
                dchg = true
            };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout")
            {
                dchg = true
            };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass")
            {
                dchg = true
            };
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout")
            {
                dchg = true
            };

            //DC
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            //EX
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Kept last because InitNodes dereferences the EX attributes and adds every attribute
            // property to Nodes.
            Init();
        }

        /// <summary>
        /// Edition1 yields 18 children; any other edition yields 24, adding origin, opRcvd, opOk,
        /// tOpOk, blkEna and operTimeout. The Add order is the display order.
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first lets edition changes call this repeatedly without duplicating
            // children.
            Nodes.Clear();
            if (Edition == Iec61850Edition.Edition1)
            {
                // cdcNs, cdcName and dataNs stay in Nodes; only their unavailable flag follows
                // IsExCDC and IsExData.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

            }
            else
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(opRcvd);
                Nodes.Add(opOk);
                Nodes.Add(tOpOk);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(pulseConfig);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(operTimeout);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Rebuilds the attribute list through the same path the constructor uses; the device
        /// binding properties are left as they are.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }


        #endregion
    }
}

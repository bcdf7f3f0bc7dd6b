/*
 * Models a double-point controllable data object as a tree of child attribute nodes, and also
 * holds the editor state that binds it to device channels. The constructor creates every attribute
 * with its functional constraint and change-trigger flags. InitNodes then fills Nodes with the
 * attributes and order for the current edition, and runs again when the edition changes. The
 * interlocking and switching pickers walk up the parent chain to the enclosing logical device and
 * filter its logical nodes by type. Selecting DeviceRef cascades to the on and off devices, each
 * of which rebuilds its candidate list from the view model's TU parameters, and selecting ValueRef
 * splits one parameter into its on and off entries.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// DPC (direct control with normal security) LN class See Table 42 [61850-7-3 Ed.2 - CD2 2015-02-02]
    /// </summary>
    public class DPC : CDC
    {
        /// <summary>
        /// Holds the explicit interlocking choice. While it is null, the InterlockingNode getter
        /// computes a default on every read and does not store it.
        /// </summary>
        private ModelNode _interlockingNode;
        /// <summary>
        /// List de référence des LN des CILO
        /// </summary>
        public List<ModelNode> ListInterlockingNodes
        {
            // Climbs ParentNode until it reaches a LogicalDevice, so a LogicalDevice ancestor is
            // required for the loop to stop. It then keeps that device's children whose LnType is
            // CILO. A new list is built on each read, so changing the returned list does not
            // change the model.
            get
            {
                ModelNode parent = this.ParentNode;
                while (parent.Type != TypeNode.LogicalDevice)
                {
                    parent = parent.ParentNode;
                }
                return (((LogicalDevice)parent).Nodes.Where(n => ((LogicalNode)n).LnType == LogicalNodeType.CILO)).ToList();
            }
        }
        /// <summary>
        /// Nom du LN de interlocking
        /// </summary>
        public string InterlockingNodeName
        {
            get;
            set;
        }
        /// <summary>
        /// LN de interlocking
        /// </summary>
        public ModelNode InterlockingNode
        {
            get
            {
                // Without an explicit selection, the default comes from InterlockingNodeName. An
                // empty name picks the first CILO node of the device. Otherwise only the text
                // after the last '/' is compared with node names, so "LD0/CILO1" matches a node
                // named "CILO1". No match yields null.
                if (this._interlockingNode == null)
                {
                    if (string.IsNullOrEmpty(this.InterlockingNodeName))
                    {
                        return this.ListInterlockingNodes.FirstOrDefault();
                    }
                    else
                    {
                        string Ln = this.InterlockingNodeName.Split('/').Last();
                        return this.ListInterlockingNodes.Where(s => s.Name == Ln).FirstOrDefault();
                    }
                }
                else
                {
                    return this._interlockingNode;
                }
            }
            // A stored value here replaces the name-based default until it is set back to null.
            set
            {
                this._interlockingNode = value;
                this.OnPropertyChanged(nameof(this.InterlockingNode));
            }
        }

        private ModelNode _switchingNode;
        /// <summary>
        /// List de référence des LN des switching
        /// </summary>
        public List<ModelNode> ListSwitchingNodes
        {
            // Uses the same ancestor walk as ListInterlockingNodes, but keeps nodes whose LnType
            // is XCBR or XSWI, in the device's child order. A fresh list is returned on each read.
            get
            {
                ModelNode parent = this.ParentNode;
                while (parent.Type != TypeNode.LogicalDevice)
                {
                    parent = parent.ParentNode;
                }
                return (((LogicalDevice)parent).Nodes.Where(n => ((LogicalNode)n).LnType == LogicalNodeType.XCBR || ((LogicalNode)n).LnType == LogicalNodeType.XSWI)).ToList();
            }
        }
        /// <summary>
        /// Nom du LN de switching pour la commande
        /// </summary>
        public string SwitchingNodeName
        {
            get;
            set;
        }
        /// <summary>
        /// LN de switching
        /// </summary>
        public ModelNode SwitchingNode
        {
            get
            {
                // Mirrors InterlockingNode, except that SwitchingNodeName is compared whole with
                // each node's Name, with no '/' splitting. An empty name falls back to the first
                // XCBR or XSWI node.
                if (this._switchingNode == null)
                {
                    if (string.IsNullOrEmpty(this.SwitchingNodeName))
                    {
                        return this.ListSwitchingNodes.FirstOrDefault();
                    }
                    else
                    {
                        return this.ListSwitchingNodes.Where(s => s.Name == this.SwitchingNodeName).FirstOrDefault();
                    }
                }
                else
                {
                    return this._switchingNode;
                }
            }
            set
            {
                this._switchingNode = value;
                this.OnPropertyChanged(nameof(this.SwitchingNode));
            }
        }

        public override tCDCEnum cdc => tCDCEnum.DPC;

        /// <summary>
        /// Always true for this class; since the property is virtual, a derived class can return a
        /// different value.
        /// </summary>
        public virtual bool IsControlAvailability => true;

        public virtual bool IsSwitchingSettingsAvailability
        {
            get
            {
                // True only when the parent node's name contains "CSWI". A missing parent gives
                // false through ?. and ??.
                return this.ParentNode?.Name.Contains("CSWI") ?? false;
            }
        }

        /// <summary>
        /// IsControlOneDo and IsControlTwoDo ask the same feature check and are always opposite, so
        /// exactly one of them is true for a given view model.
        /// </summary>
        public bool IsControlOneDo => !Encm3V5Features.Iec61850_Mapping_Control_IsTwoDO(this.GetViewModel());

        public bool IsControlTwoDo => Encm3V5Features.Iec61850_Mapping_Control_IsTwoDO(this.GetViewModel());

        public List<Device> ListDeviceRef
        {
            get
            {
                // With a reachable view model, this returns a fresh copy of its device list and
                // ignores the stored field. Without one, it falls back to the field, which the
                // constructor sets to an empty list.
                Encm3V5ViewModel viewModel = this.GetViewModel();
                if (viewModel != null)
                {
                    return viewModel.Devices.ListDevices.ToList();
                }
                else
                {
                    return this._listDeviceRef;
                }
            }
            set
            {
                this._listDeviceRef = value;
            }
        }

        private List<Device> _listDeviceRef;

        private Device _deviceRef;
        /// <summary>
        /// Device qui sera utilisé par défaut pour les paramètres Val et pour
        /// le paramètre ctlVal si les device OnRef et OffRef ne sont pas renseignés
        /// </summary>
        public Device DeviceRef
        {
            get
            {
                return this._deviceRef;
            }
            set
            {
                // Order matters here. Assigning DeviceOnRef and DeviceOffRef first rebuilds their
                // candidate lists from the same device. UpdateDeviceRef then rebuilds the Val list
                // and raises notifications for all three groups, so a single selection refreshes
                // every dependent binding.
                _deviceRef = value;
                this.DeviceOnRef = value;
                this.DeviceOffRef = value;
                this.UpdateDeviceRef();
            }
        }

        /// <summary>
        /// Keeps the view model's TU parameters whose ParentDevice equals DeviceRef. Without a view
        /// model the previous list is left unchanged, but the seven notifications are still raised
        /// so bindings re-read their current values.
        /// </summary>
        private void UpdateDeviceRef()
        {
            Encm3V5ViewModel viewModel = this.GetViewModel();
            if (viewModel != null)
            {
                this.ListDeviceValueRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == this.DeviceRef).ToList();
            }
            this.OnPropertyChanged(nameof(this.DeviceRef));
            this.OnPropertyChanged(nameof(this.ListDeviceValueRef));
            this.OnPropertyChanged(nameof(this.ValueRef));
            this.OnPropertyChanged(nameof(this.ListDeviceValueOnRef));
            this.OnPropertyChanged(nameof(this.ValueOnRef));
            this.OnPropertyChanged(nameof(this.ListDeviceValueOffRef));
            this.OnPropertyChanged(nameof(this.ValueOffRef));
        }

        /// <summary>
        /// The public backing list is read and written directly by ListDeviceValueRef without any
        /// notification. Code that assigns it must raise PropertyChanged itself, as UpdateDeviceRef
        /// does.
        /// </summary>
        public List<ParameterAddressTuDouble> _listDeviceValueRef { get; set; }

        /// <summary>
        /// Liste des Valeurs possibles pour le paramètre Val
        /// </summary>
        public List<ParameterAddressTuDouble> ListDeviceValueRef
        {
            get
            {
                return this._listDeviceValueRef;
            }
            set
            {
                this._listDeviceValueRef = value;
            }
        }

        private ParameterAddressTuDouble _valueRef;
        /// <summary>
        /// Valeur pour le paramètre Val
        /// </summary>
        public ParameterAddressTuDouble ValueRef
        {
            get
            {
                return this._valueRef;
            }
            set
            {
                this._valueRef = value;
                // Splits the chosen parameter: ListTu[0] becomes the on value and ListTu[1] the
                // off value, so a non-null parameter needs at least two entries. Assigning null
                // clears both through the null-conditional. For example, ListTu {A, B} gives
                // ValueOnRef = A and ValueOffRef = B.
                this.ValueOnRef = this._valueRef?.ListTu[0];
                this.ValueOffRef = this._valueRef?.ListTu[1];
                this.OnPropertyChanged(nameof(this.ValueRef));
            }
        }

        private Device _deviceOnRef;
        /// <summary>
        /// Device qui sera utilisé pour le paramètre valOn du paramètre ctlVal
        /// </summary>
        public Device DeviceOnRef
        {
            get
            {
                return this._deviceOnRef;
            }
            set
            {
                this._deviceOnRef = value;
                // This rebuilds only the on-value candidate list. ValueOnRef is not reset here, so
                // it keeps whatever was chosen before the device changed.
                this.UpdateDeviceOnRef();
            }
        }

        private void UpdateDeviceOnRef()
        {
            Encm3V5ViewModel viewModel = this.GetViewModel();
            if (viewModel != null)
            {
                // Takes entry 0 of each matching parameter, the same slot that ValueRef uses for
                // the on value. When both refer to the same device, a ValueOnRef set through
                // ValueRef is one of these candidates.
                this.ListDeviceValueOnRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == this.DeviceOnRef).Select(x => x.ListTu[0]).ToList();
            }
            this.OnPropertyChanged(nameof(this.DeviceOnRef));
            this.OnPropertyChanged(nameof(this.ListDeviceValueOnRef));
            this.OnPropertyChanged(nameof(this.ValueOnRef));
        }

        public List<ParameterAddressTu> _listDeviceValueOnRef { get; set; }

        /// <summary>
        /// Liste des Valeurs possibles pour le paramètre valOn du paramètre ctlVal
        /// </summary>
        public List<ParameterAddressTu> ListDeviceValueOnRef
        {
            get
            {
                return this._listDeviceValueOnRef;
            }
            set
            {
                this._listDeviceValueOnRef = value;
            }
        }

        private ParameterAddressTu _valueOnRef;
        /// <summary>
        /// Valeur pour le paramètre Val du valOn du paramètre ctlVal
        /// </summary>
        public ParameterAddressTu ValueOnRef
        {
            get
            {
                return this._valueOnRef;
            }
            set
            {
                this._valueOnRef = value;
                this.OnPropertyChanged(nameof(this.ValueOnRef));
            }
        }

        private Device _deviceOffRef;
        /// <summary>
        /// Device qui sera utilisé pour le paramètre valOff du paramètre ctlVal
        /// </summary>
        public Device DeviceOffRef
        {
            get
            {
                return this._deviceOffRef;
            }
            set
            {
                this._deviceOffRef = value;
                // This rebuilds only the off-value candidate list. ValueOffRef is not reset here.
                this.UpdateDeviceOffRef();
            }
        }

        private void UpdateDeviceOffRef()
        {
            Encm3V5ViewModel viewModel = this.GetViewModel();
            if (viewModel != null)
            {
                // Takes entry 1 of each matching parameter, which is the slot ValueRef uses for
                // the off value.
                this.ListDeviceValueOffRef = viewModel.ChannelsAdressing.ParametersTu.Where(p => p.ParentDevice == this.DeviceOffRef).Select(x => x.ListTu[1]).ToList();
            }
            this.OnPropertyChanged(nameof(this.DeviceOffRef));
            this.OnPropertyChanged(nameof(this.ListDeviceValueOffRef));
            this.OnPropertyChanged(nameof(this.ValueOffRef));
        }

        public List<ParameterAddressTu> _listDeviceValueOffRef { get; set; }

        /// <summary>
        /// Liste des Valeurs possibles pour le paramètre valOff du paramètre ctlVal
        /// </summary>
        public List<ParameterAddressTu> ListDeviceValueOffRef
        {
            get
            {
                return this._listDeviceValueOffRef;
            }
            set
            {
                this._listDeviceValueOffRef = value;
            }
        }

        private ParameterAddressTu _valueOffRef;
        /// <summary>
        /// Valeur pour le paramètre Val du valOFF du paramètre ctlVal
        /// </summary>
        public ParameterAddressTu ValueOffRef
        {
            get
            {
                return this._valueOffRef;
            }
            set
            {
                this._valueOffRef = value;
                this.OnPropertyChanged(nameof(this.ValueOffRef));
            }
        }

        /// <summary>
        /// Vérifie la disponibilité du paramètrage du temps d'attente de confirmation de la commande 
        /// </summary>
        public bool IsTimeConfirmedAvailable => Encm3V5Features.Iec61850_Control_TimeConfirmedIsSupport(this.GetViewModel());

        /// <summary>
        /// Temps en ms d'attente de confirmation de la commande
        /// </summary>
        public uint TimeConfirmed
        {
            get;
            set;
        }

        /// <summary>
        /// Vérifie la disponibilité du paramètrage du contrôle de la position atteinte 
        /// </summary>
        public bool CheckPositionReachedIsAvailable => Encm3V5Features.Iec61850_Control_CheckPositionReachedIsSupport(this.GetViewModel());

        /// <summary>
        /// Activation du contrôle de la position atteinte
        /// </summary>
        public bool Check_PositionReached
        {
            get;
            set;
        }

        /// <summary>
        /// The attribute properties from here on hold the child nodes built in the constructor.
        /// InitNodes decides which of them appear in Nodes, and in what order.
        /// </summary>
        public Originator origin
        {
            get;
            set;
        }

        public DA_INT8U ctlNum
        {
            get;
            set;
        }

        public DA_Dbpos stVal
        {
            get;
            set;
        }

        public DA_Quality q
        {
            get;
            set;
        }

        public DA_TimeStamp t
        {
            get;
            set;
        }

        public DA_BOOLEAN stSeld
        {
            get;
            set;
        }

        public DA_BOOLEAN opRcvd
        {
            get;
            set;
        }

        public DA_BOOLEAN opOk
        {
            get;
            set;
        }

        public DA_TimeStamp tOpOk
        {
            get;
            set;
        }

        public DA_BOOLEAN subEna
        {
            get;
            set;
        }

        public DA_Dbpos subVal
        {
            get;
            set;
        }

        public DA_Quality subQ
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING subID
        {
            get;
            set;
        }

        public DA_BOOLEAN blkEna
        {
            get;
            set;
        }

        public PulseConfig pulseConfig
        {
            get;
            set;
        }

        public DA_CtlModels ctlModel
        {
            get;
            set;
        }

        public DA_INT32U sboTimeout
        {
            get;
            set;
        }

        public DA_SboClasses sboClass
        {
            get;
            set;
        }

        public DA_INT32U operTimeout
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING d
        {
            get;
            set;
        }

        public DA_UNICODE_STRING dU
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING cdcNs
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING cdcName
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING dataNs
        {
            get;
            set;
        }

        /// <summary>
        /// Forwards with mandatory and isExLN both false.
        /// </summary>
        public DPC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public DPC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// Sets the four picker lists to empty first, so bindings see empty lists rather than null
        /// when no view model is reachable. It then builds each attribute with this object as
        /// parent, grouped by functional constraint, and calls Init to fill Nodes for the current
        /// edition.
        /// </summary>
        public DPC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            this.ListDeviceRef = new List<Device>();
            this.ListDeviceValueRef = new List<ParameterAddressTuDouble>();
            this.ListDeviceValueOnRef = new List<ParameterAddressTu>();
            this.ListDeviceValueOffRef = new List<ParameterAddressTu>();

            //Common data attribute for ST FC
            this.origin = new Originator(this, TypeFunctionalConstrain.ST, nameof(this.origin));
            this.ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, nameof(this.ctlNum));
            // stVal, q and t are created as mandatory. The dchg and qchg initialisers mark which
            // attributes carry a data-change or quality-change trigger.
            this.stVal = new DA_Dbpos(this, TypeFunctionalConstrain.ST, nameof(this.stVal), true) { dchg = true };
            this.q = new DA_Quality(this, TypeFunctionalConstrain.ST, nameof(this.q), true) { qchg = true };
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, nameof(this.t), mandatory: true);
            this.stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, nameof(this.stSeld)) { dchg = true };
            //Common data attribute for OR FC
            this.opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, nameof(this.opRcvd)) { dchg = true };
            this.opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, nameof(this.opOk)) { dchg = true };
            this.tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, nameof(this.tOpOk));
            //Common data attribute for SV FC
            this.subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, nameof(this.subEna));
            this.subVal = new DA_Dbpos(this, TypeFunctionalConstrain.SV, nameof(this.subVal));
            this.subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, nameof(this.subQ));
            this.subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, nameof(this.subID));
            //Common data attribute for BL FC
            this.blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, nameof(this.blkEna));
            //Common data attribute for CF FC
            this.pulseConfig = new PulseConfig(this, TypeFunctionalConstrain.CF, nameof(this.pulseConfig)) { dchg = true };
            this.ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, nameof(this.ctlModel), mandatory: true) { dchg = true };
            this.sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(this.sboTimeout)) { dchg = true };
            this.sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, nameof(this.sboClass)) { dchg = true };
            this.operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(this.operTimeout)) { dchg = true };
            //Common data attribute for DC FC
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(this.d));
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(this.dU));
            //Common data attribute for EX FC
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(this.cdcNs));
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(this.cdcName));
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(this.dataNs), true);
            this.Init();
        }

        public override void InitNodes()
        {
            // Clearing first means repeated calls rebuild the list instead of appending
            // duplicates.
            this.Nodes.Clear();
            // Edition 1 adds 18 attributes and leaves out origin, opRcvd, opOk, tOpOk, blkEna and
            // operTimeout. Any other edition adds all 24. The order of the Add calls is the order
            // of the children in Nodes.
            if (Edition == EditionEnum.edition1)
            {
                //EX
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. All three are
                // still added below and are only flagged unavailable.
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                this.Nodes.Add(this.ctlNum);
                this.Nodes.Add(this.stVal);
                this.Nodes.Add(this.q);
                this.Nodes.Add(this.t);
                this.Nodes.Add(this.stSeld);
                this.Nodes.Add(this.subEna);
                this.Nodes.Add(this.subVal);
                this.Nodes.Add(this.subQ);
                this.Nodes.Add(this.subID);
                this.Nodes.Add(this.pulseConfig);
                this.Nodes.Add(this.ctlModel);
                this.Nodes.Add(this.sboTimeout);
                this.Nodes.Add(this.sboClass);
                this.Nodes.Add(this.d);
                this.Nodes.Add(this.dU);
                this.Nodes.Add(this.cdcNs);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
            else
            {
                //EX
                this.cdcNs.IsUnAvailable = !this.IsExCDC;
                this.cdcName.IsUnAvailable = !this.IsExCDC;
                this.dataNs.IsUnAvailable = !this.IsExData;

                this.Nodes.Add(this.origin);
                this.Nodes.Add(this.ctlNum);
                this.Nodes.Add(this.stVal);
                this.Nodes.Add(this.q);
                this.Nodes.Add(this.t);
                this.Nodes.Add(this.stSeld);
                this.Nodes.Add(this.opRcvd);
                this.Nodes.Add(this.opOk);
                this.Nodes.Add(this.tOpOk);
                this.Nodes.Add(this.subEna);
                this.Nodes.Add(this.subVal);
                this.Nodes.Add(this.subQ);
                this.Nodes.Add(this.subID);
                this.Nodes.Add(this.blkEna);
                this.Nodes.Add(this.pulseConfig);
                this.Nodes.Add(this.ctlModel);
                this.Nodes.Add(this.sboTimeout);
                this.Nodes.Add(this.sboClass);
                this.Nodes.Add(this.operTimeout);
                this.Nodes.Add(this.d);
                this.Nodes.Add(this.dU);
                this.Nodes.Add(this.cdcNs);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }

        }

        /// <summary>
        /// Called by the constructor; it has the same effect as InitNodes.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// Runs after an edition change. Rerunning InitNodes switches between the 18- and
        /// 24-attribute layouts while reusing the same attribute objects and their settings.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}

/*
 * Models a double-point controllable data object. The constructors build its fixed tree of data
 * attributes, and the properties serve an editing view that links the object to interlocking,
 * switching and telecontrol parameters. Interlocking and switching candidates come from the
 * enclosing logical device, found by walking ParentNode links upward. Device and parameter choices
 * come from the view model, which GetViewModel reaches the same way. Choosing DeviceRef cascades
 * into DeviceOnRef and DeviceOffRef, each of which rebuilds its own parameter list. Choosing
 * ValueRef splits a paired parameter between ValueOnRef and ValueOffRef, and notifications are
 * raised explicitly after each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DPC : CDC
    {
        public override tCDCEnum cdc { get { return tCDCEnum.DPC; } }


        public virtual Visibility IsSwitchingSettingsVisibility
        {
            get
            {
                // Visible only when the parent's name contains CSWI. A node with no parent gives
                // Collapsed, because the null-conditional chain falls through to false.
                if (ParentNode?.Name.Contains("CSWI") ?? false)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        #region ======== Interlocking ========

        /// <summary>
        /// Explicit interlocking choice. While it is null, InterlockingNode computes a fallback
        /// from InterlockingNodeName instead of returning this field.
        /// </summary>
        private ModelNode _interlockingNode;
        /// <summary>
        /// All nodes "CILO" defines in current LD
        /// </summary>
        public List<ModelNode> ListInterlockingNodes
        {
            get
            {
                // Climbs parent links until a node of type LD is reached, so this object must sit
                // somewhere below a logical device. A new list is built on every read, so each
                // read reflects the device's current children.
                var ld = ParentNode;
                while (ld.Type != TypeNode.LD)
                    ld = ld.ParentNode;

                return Enumerable
                    .Where(((LogicalDevice)ld).Nodes, n => ((LogicalNode)n).LnType == LogicalNodeType.CILO)
                    .ToList();
            }
        }
        /// <summary>
        /// Interlocking node's reference fields (for example "{LD}/CILO1")
        /// </summary>
        public string InterlockingNodeName { get; set; }
        /// <summary>
        /// Multiplexing output variable. Interlocking node for current DO
        /// </summary>
        public ModelNode InterlockingNode
        {
            get
            {
                // With no explicit choice, the fallback is recomputed on every read and never
                // stored. Setting the property back to null therefore restores this lookup.
                if (_interlockingNode == null)
                {
                    // With an empty name, the first CILO of the device is used. Otherwise only the
                    // text after the last slash is compared: "LD0/CILO1" matches a node named
                    // CILO1. No match gives null.
                    return string.IsNullOrEmpty(InterlockingNodeName)
                        ? Enumerable.FirstOrDefault(ListInterlockingNodes)
                        : Enumerable.FirstOrDefault(
                            Enumerable.Where(ListInterlockingNodes, s => s.Name == Enumerable.Last(InterlockingNodeName.Split('/'))));
                }

                return _interlockingNode;
            }
            set
            {
                _interlockingNode = value;
                OnPropertyChanged("InterlockingNode");
            }
        }

        #endregion
        #region ======== Switching ========

        /// <summary>
        /// Explicit switching choice, with the same rule as the interlocking field: null means the
        /// getter computes a fallback.
        /// </summary>
        private ModelNode _switchingNode;
        /// <summary>
        /// All nodes "XCBR" and "XSWI" defines in current LD
        /// </summary>
        public List<ModelNode> ListSwitchingNodes
        {
            get
            {
                var ld = ParentNode;
                while (ld.Type != TypeNode.LD)
                    ld = ld.ParentNode;

                // Keeps both XCBR and XSWI nodes of the enclosing device, in the device's child
                // order.
                return Enumerable
                    .Where(((LogicalDevice)ld).Nodes, n => ((LogicalNode)n).LnType == LogicalNodeType.XCBR || ((LogicalNode)n).LnType == LogicalNodeType.XSWI)
                    .ToList();
            }
        }
        /// <summary>
        /// Switching node's name
        /// </summary>
        public string SwitchingNodeName { get; set; }
        /// <summary>
        /// Multiplexing output variable. Switching node for current DO
        /// </summary>
        public ModelNode SwitchingNode
        {
            get
            {
                if (_switchingNode == null)
                {
                    // Unlike the interlocking lookup, the whole SwitchingNodeName is compared with
                    // node names, without splitting on slashes. A prefixed value such as
                    // "LD0/XCBR1" therefore finds no node and yields null.
                    return string.IsNullOrEmpty(SwitchingNodeName)
                        ? Enumerable.FirstOrDefault(ListSwitchingNodes)
                        : Enumerable.FirstOrDefault(
                            Enumerable.Where(ListSwitchingNodes, s => s.Name == SwitchingNodeName));
                }

                return _switchingNode;
            }
            set
            {
                _switchingNode = value;
                OnPropertyChanged("SwitchingNode");
            }
        }

        #endregion

        #region ======== Control feature ========

        /// <summary>
        /// The two flags are exact complements of one feature query on the current view model. That
        /// view model is null when the node has no parent.
        /// </summary>
        public bool IsControlOneDo
        {
            get { return !EnmuFeatures.Iec61850_Mapping_Control_IsTwoDO(GetViewModel()); }
        }
        public bool IsControlTwoDo
        {
            get { return EnmuFeatures.Iec61850_Mapping_Control_IsTwoDO(GetViewModel()); }
        }

        #endregion

        #region ======== Valeur 1 ========

        public List<Device> ListDeviceRef
        {
            get
            {
                var model = GetViewModel();
                // While a view model is reachable, a fresh copy of its device list is returned and
                // the backing list is ignored. The backing list, and so the setter, matters only
                // when no view model is found.
                return model != null ? model.Devices.ListDevices.ToList() : _listDeviceRef;
            }
            set { _listDeviceRef = value; }
        }

        /// <summary>
        /// Starts empty so that the detached getter has a list to return.
        /// </summary>
        private List<Device> _listDeviceRef = new List<Device>();
        private Device _deviceRef;
        public Device DeviceRef
        {
            get { return _deviceRef; }
            // Setting the combined device also sets the on and off devices, and each of those
            // setters rebuilds its own list first. UpdateDeviceRef then rebuilds the paired list
            // and notifies for all of them.
            set
            {
                _deviceRef = value;
                DeviceOnRef = value;
                DeviceOffRef = value;

                UpdateDeviceRef();
            }
        }

        private void UpdateDeviceRef()
        {
            var model = GetViewModel();
            // Without a view model, the paired list keeps its previous contents. ValueRef is not
            // cleared, so it can remain a parameter of the previous device.
            if (model != null)
                ListDeviceValueRef = model.ChannelsAdressing.ParametersTu
                    .Where(p => p.ParentDevice == DeviceRef).ToList();

            // All seven names are raised so that views bound to the on and off lists and
            // selections refresh too, not only the paired ones.
            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("ListDeviceValueRef");
            OnPropertyChanged("ValueRef");
            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }


        /// <summary>
        /// A public auto-property despite the underscore. ListDeviceValueRef only forwards to it
        /// and neither raises a notification, so changes reach the view only through
        /// UpdateDeviceRef.
        /// </summary>
        public List<ParameterAddressTuDouble> _listDeviceValueRef { get; set; } = new List<ParameterAddressTuDouble>();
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
                // Index 0 of the paired parameter feeds the on selection and index 1 the off
                // selection, so ListTu must hold at least two entries. A null value clears both.
                // Those setters notify before ValueRef itself is announced.
                ValueOnRef = _valueRef?.ListTu[0];
                ValueOffRef = _valueRef?.ListTu[1];
                OnPropertyChanged("ValueRef");
            }
        }

        #endregion
        #region ======== Valeur 2 ========

        private Device _deviceOnRef;
        public Device DeviceOnRef
        {
            get { return _deviceOnRef; }
            set
            {
                _deviceOnRef = value;
                // Setting the on device alone leaves DeviceRef and the off side unchanged.
                UpdateDeviceOnRef();
            }
        }

        private void UpdateDeviceOnRef()
        {
            var model = GetViewModel();
            if (model != null)
                ListDeviceValueOnRef = model.ChannelsAdressing.ParametersTu
                    .Where(p => p.ParentDevice == DeviceOnRef)
                    .Select(x => x.ListTu[0]).ToList();

            OnPropertyChanged("DeviceOnRef");
            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
        }

        /// <summary>
        /// Same pattern as the paired list: public, and no notification on assignment.
        /// </summary>
        public List<ParameterAddressTu> _listDeviceValueOnRef { get; set; } = new List<ParameterAddressTu>();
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
                _valueOnRef = value;
                OnPropertyChanged("ValueOnRef");
            }
        }

        #endregion
        #region ======== Valeur 3 ========
        private Device _deviceOffRef;
        public Device DeviceOffRef
        {
            get { return _deviceOffRef; }
            set
            {
                _deviceOffRef = value;
                // Setting the off device alone leaves DeviceRef and the on side unchanged.
                UpdateDeviceOffRef();
            }
        }

        private void UpdateDeviceOffRef()
        {
            var model = GetViewModel();
            if (model != null)
                ListDeviceValueOffRef = model.ChannelsAdressing.ParametersTu
                    .Where(p => p.ParentDevice == DeviceOffRef)
                    .Select(x => x.ListTu[1]).ToList();

            OnPropertyChanged("DeviceOffRef");
            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }

        public List<ParameterAddressTu> _listDeviceValueOffRef { get; set; } = new List<ParameterAddressTu>();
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
        #endregion


        protected override EnmuViewModel GetViewModel()
        {
            // Walks up until the parent is the logical device, then returns that device's model's
            // view model. Example: a DPC under an LN under an LD stops with root at the LN and
            // returns the LD's view model. A node with no parent returns null.
            var root = this as ModelNode;
            if (root.ParentNode != null)
            {
                while (root.ParentNode != null)
                {
                    if (root.ParentNode.Type == TypeNode.LD)
                        break;

                    root = root.ParentNode;
                }

                var logicaldevice = (LogicalDevice)root.ParentNode;
                return logicaldevice.Model.ViewModel;
            }

            return null;
        }


        /// <summary>
        /// The shorter overloads default mandatory and isExLN to false.
        /// </summary>
        public DPC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public DPC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// Adds the attributes grouped by functional constraint: status, then substitution,
        /// configuration and description, in the order they become children. Here stVal and subVal
        /// are Dbpos values, and pulseConfig sits in the configuration group.
        /// </summary>
        public DPC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum"));
            Nodes.Add(new DA_Dbpos(this, TypeFunctionalConstrain.ST, "stVal", true));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld"));

            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            Nodes.Add(new DA_Dbpos(this, TypeFunctionalConstrain.SV, "subVal"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));

            Nodes.Add(new PulseConfig(this, TypeFunctionalConstrain.CF, "pulseConfig"));
            Nodes.Add(new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout"));
            Nodes.Add(new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass"));

            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));

            // Only when isExLN is true are the three EX name-space attributes appended, after all
            // the others.
            if(isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}

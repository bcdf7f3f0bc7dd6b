/*
 * Models a single-point controllable data object. The constructors build its attribute tree, and
 * the properties serve an editing view that links the object to telecontrol parameters.
 * GetViewModel reaches the view model by climbing parent links to the enclosing logical device,
 * and the view model supplies the device list and the parameters filtered for each chosen device.
 * Selecting DeviceRef also selects that device for the on and off sides. Selecting ValueRef splits
 * a paired parameter into entry 0 for ValueOnRef and entry 1 for ValueOffRef. There is no
 * interlocking or switching selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class SPC : CDC
    {
        public override tCDCEnum cdc { get { return tCDCEnum.SPC; } }


        public virtual Visibility IsSwitchingSettingsVisibility
        {
            // Always collapsed here, whatever the parent node is, though a subclass may override
            // it.
            get { return Visibility.Collapsed; }
        }

        #region ======== Control feature ========

        public bool IsControlOneDo
        {
            // The two flags are exact complements of one feature query, which receives null when
            // the node has no parent.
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
                // Returns a fresh copy of the view model's devices when one is reachable.
                // Otherwise it returns the backing list, which starts empty and is the only thing
                // the setter changes.
                return model != null ? model.Devices.ListDevices.ToList() : _listDeviceRef;
            }
            set { _listDeviceRef = value; }
        }

        private List<Device> _listDeviceRef = new List<Device>();
        private Device _deviceRef;
        public Device DeviceRef
        {
            get { return _deviceRef; }
            set
            {
                // Cascades to the on and off devices, which each rebuild their own list, before
                // UpdateDeviceRef rebuilds the paired list and raises every related name.
                _deviceRef = value;
                DeviceOnRef = value;
                DeviceOffRef = value;

                UpdateDeviceRef();
            }
        }

        private void UpdateDeviceRef()
        {
            var model = GetViewModel();
            // Without a view model, the paired list keeps its previous contents. A ValueRef chosen
            // earlier is not cleared when the device changes.
            if (model != null)
                ListDeviceValueRef = model.ChannelsAdressing.ParametersTu
                    .Where(p => p.ParentDevice == DeviceRef).ToList();

            OnPropertyChanged("DeviceRef");
            OnPropertyChanged("ListDeviceValueRef");
            OnPropertyChanged("ValueRef");
            OnPropertyChanged("ListDeviceValueOnRef");
            OnPropertyChanged("ValueOnRef");
            OnPropertyChanged("ListDeviceValueOffRef");
            OnPropertyChanged("ValueOffRef");
        }


        /// <summary>
        /// A public auto-property despite the underscore. Neither it nor its wrapper notifies, so
        /// the view learns of new lists only through the Update methods.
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
                // ListTu must hold at least two entries: index 0 goes to the on side and index 1
                // to the off side. Null clears both before ValueRef is announced.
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
                // Changes only the on side. DeviceRef and the off selections are left as they are.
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
                // Changes only the off side. DeviceRef and the on selections are left as they are.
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
            // Stops at the child of the LD and returns that device's model's view model. For a
            // node without a parent the result is null, which the feature flags and lists above
            // tolerate.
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
        public SPC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public SPC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// The attribute set matches DPC's except that stVal and subVal are boolean.
        /// </summary>
        public SPC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum"));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stVal", true));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld"));

            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna"));
            Nodes.Add(new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subVal"));
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID"));

            Nodes.Add(new PulseConfig(this, TypeFunctionalConstrain.CF, "pulseConfig"));
            Nodes.Add(new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout"));
            Nodes.Add(new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass"));

            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));

            // The three EX name-space attributes are appended last, and only for extension logical
            // nodes.
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN)
                Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}

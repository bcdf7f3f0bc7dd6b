/*
 * Models an IEC 61850 data attribute whose value comes from one of three sources: internal, a
 * constant value entered by the user, or a reference to a parameter of a device in the view model.
 * The allowed sources are chosen at construction from a shared static list, and the selected
 * Source decides which input fields are available. Candidate devices and parameters live in
 * observable collections that are synchronised in place against the owning logical device's view
 * model. A selection that drops out of its list falls back to the list's first item. For Dbpos
 * attributes, ValueType switches between one double Ts reference and a pair of single Ts
 * references labelled ON and OFF.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Linq;
using PeldeZa.Properties;
using System;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class MappingNode : ModelNode
    {
        #region Source

        /// <summary>
        /// Base returns None; subclasses supply the real type, which drives value parsing and
        /// parameter filtering.
        /// </summary>
        public virtual MappingDataTypeEnum DataType { get { return MappingDataTypeEnum.None; } }

        public virtual tBasicTypeEnum bType { get { return default(tBasicTypeEnum); } }

        /// <summary>
        /// Shared by all nodes, and position matters: index 2 is tested as the value-reference
        /// source, and ListSource holds these same instances, so IndexOf on Source works.
        /// </summary>
        public static List<EnumDescriptor> ListMappingValueType = new List<EnumDescriptor> {
            new EnumDescriptor(0, 0, 0, "Internal", "Internal"),
            new EnumDescriptor(1, 1, 1, "Value", "Value"),
            new EnumDescriptor(2, 2, 2, "Value Ref.", "Value Ref."),
        };

        /// <summary>
        /// When non-null, the value is picked from this list instead of typed in.
        /// </summary>
        public virtual List<EnumDescriptor> ListValues { get; set; }

        private EnumDescriptor _enumValue;
        public virtual EnumDescriptor EnumValue
        {
            get
            {
                // Looked up by matching Index to IntValue and then cached. It stays null when
                // ListValues is null or nothing matches, and later changes to IntValue do not
                // refresh an already cached entry.
                if (_enumValue == null)
                    _enumValue = ListValues?.Where(v => v.Index == IntValue)?.FirstOrDefault();

                return _enumValue;
            }
            set
            {
                _enumValue = value;
                // Keeps IntValue in step with the chosen entry, so ValueString and ValueIndex
                // agree.
                this.IntValue = _enumValue.Index;
                this.UpdateEnumValue();
            }
        }
        protected virtual void UpdateEnumValue()
        {
            OnPropertyChanged("EnumValue");
            OnPropertyChanged("ValueEnumFieldAvailable");
        }

        public List<EnumDescriptor> ListSource { get; set; }

        #region Source

        private EnumDescriptor _source;
        public EnumDescriptor Source
        {
            get
            {
                return _source;
            }
            set
            {
                // Changing the source changes which value fields apply, so UpdateSource raises all
                // of them.
                _source = value;
                UpdateSource();
            }
        }

        private void UpdateSource()
        {
            OnPropertyChanged("Source");
            OnPropertyChanged("ValueAvailable");
            OnPropertyChanged("ValueFieldAvailable");
            OnPropertyChanged("ValueEnumFieldAvailable");
            OnPropertyChanged("ValueTypeIsAvailable");
            UpdateValueRef();
        }
        #endregion

        #region Value

        /// <summary>
        /// Classifies DataType for ValueString; BOOLEAN and both enumeration types count as
        /// integers here.
        /// </summary>
        public bool IsValueInt()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.BOOLEAN:
                case MappingDataTypeEnum.INT8:
                case MappingDataTypeEnum.INT16:
                case MappingDataTypeEnum.INT24:
                case MappingDataTypeEnum.INT32:
                case MappingDataTypeEnum.INT64:
                case MappingDataTypeEnum.INT128:
                case MappingDataTypeEnum.ENUMERATED:
                case MappingDataTypeEnum.CODED_ENUM:
                    return true;
            }

            return false;
        }

        public bool IsValueUInt()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.INT8U:
                case MappingDataTypeEnum.INT16U:
                case MappingDataTypeEnum.INT24U:
                case MappingDataTypeEnum.INT32U:
                    return true;
            }

            return false;
        }

        public bool IsValueFloat()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.FLOAT32:
                case MappingDataTypeEnum.FLOAT64:
                    return true;
            }

            return false;
        }

        public bool IsValueArray()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.OCTET_STRING:
                    return true;
            }

            return false;
        }

        public bool IsValueString()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.VISIBLE_STRING:
                case MappingDataTypeEnum.UNICODE_STRING:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// False when Source is null.
        /// </summary>
        public bool IsValueType_Value { get { return (Source?.EnumIndex == (byte)MappingValueTypeEnum.MAP_VALUE_TYPE_VALUE) ? true : false; } }

        public virtual bool ValueAvailable { get { return IsValueType_Value ? true : false; } }

        /// <summary>
        /// Text entry applies only when there is no ListValues to pick from;
        /// ValueEnumFieldAvailable covers the opposite case under the same source.
        /// </summary>
        public virtual bool ValueFieldAvailable { get { return IsValueType_Value && ListValues == null ? true : false; } }

        public virtual bool ValueEnumFieldAvailable { get { return IsValueType_Value && ListValues != null ? true : false; } }

        public string ValueString
        {
            get
            {
                // Checks run in this order; OCTET_STRING and types in no group yield an empty
                // string.
                if (IsValueInt())
                    return IntValue.ToString();

                if (IsValueUInt())
                    return UIntValue.ToString();

                if (IsValueFloat())
                    return FloatValue.ToString();

                if (IsValueString())
                    return StringValue;

                return string.Empty;
            }

            set
            {
                // Each case parses with the current value passed as the fallback argument, then
                // raises ValueString. Types without a case, such as BOOLEAN, INT64, INT128 and
                // OCTET_STRING, leave the value unchanged and raise nothing.
                switch (DataType)
                {
                    case MappingDataTypeEnum.INT8:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.INT16:
                        IntValue = InputValueValidator.ConvertToInt16Valid(value, (Int16)IntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.INT24:
                        // INT24 uses the 32-bit converter, so this code applies no 24-bit range.
                        IntValue = InputValueValidator.ConvertToInt32Valid(value, IntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.INT32:
                        IntValue = InputValueValidator.ConvertToInt32Valid(value, IntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.INT8U:
                        UIntValue = InputValueValidator.ConvertToUInt8Valid(value, (byte)UIntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.INT16U:
                        UIntValue = InputValueValidator.ConvertToUInt16Valid(value, (ushort)UIntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    // INT24U goes through the 32-bit unsigned converter, as INT32U does.
                    case MappingDataTypeEnum.INT24U:
                        UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.INT32U:
                        UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.FLOAT32:
                        FloatValue = InputValueValidator.ConvertToFloatValid(value, (float)FloatValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.FLOAT64:
                        // FLOAT64 goes through the single-precision converter, as FLOAT32 does.
                        FloatValue = InputValueValidator.ConvertToFloatValid(value, (float)FloatValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.ENUMERATED:
                        // ENUMERATED and CODED_ENUM are both parsed within the signed 8-bit range.
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.CODED_ENUM:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.VISIBLE_STRING:
                        StringValue = Encm3V5Features.Iec61850_Validation_VisibleString(value);
                        OnPropertyChanged("ValueString");
                        break;

                    case MappingDataTypeEnum.UNICODE_STRING:
                        // Stored without the visible-string validation, but still truncated by
                        // StringValue.
                        StringValue = value;
                        OnPropertyChanged("ValueString");
                        break;
                }
            }
        }
        /// <summary>
        /// 0 when no enumeration entry is selected.
        /// </summary>
        public virtual int ValueIndex { get { return EnumValue != null ? EnumValue.Index : 0; } }

        public virtual int IntValue { get; set; }
        public virtual uint UIntValue { get; set; }
        public virtual float FloatValue { get; set; }

        #region StringValue

        private string _stringValue;
        public virtual string StringValue
        {
            get { return _stringValue; }
            set
            {
                // Null or empty input becomes empty, and longer text is cut to the device's
                // maximum. With a maximum of 10, "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ".
                _stringValue = string.IsNullOrEmpty(value)
                    ? string.Empty
                    : value.Substring(0, value.Length <
                        Encm3V5Features.Iec61850_ModelNode_ValueStringMax(GetViewModel())
                        ? value.Length
                        : Encm3V5Features.Iec61850_ModelNode_ValueStringMax(GetViewModel()));
            }
        }
        #endregion
        #endregion

        #region ValueType

        /// <summary>
        /// True for a Dbpos attribute mapped by reference to a device parameter, the only case
        /// where a value type can be chosen.
        /// </summary>
        public bool ValueIsDoubleTs
        {
            get
            {
                // Index 2 of ListMappingValueType is the value-reference source, whichever sources
                // the device offers.
                return ListMappingValueType.IndexOf(Source) == 2 && bType == tBasicTypeEnum.Dbpos;
            }
        }

        public bool ValueTypeIsAvailable
        {
            get
            {
                // Shown only when the device feature reports support and ValueIsDoubleTs holds.
                return Encm3V5Features.Iec61850_Mapping_Node_TsTypeIsSupport(GetViewModel()) && ValueIsDoubleTs;
            }
        }

        public string ValueTypeDescription { get { return Localization.Type; } }

        public List<string> ValueTypeList { get; set; }

        #region ValueType

        /// <summary>
        /// 0 selects two single Ts references (ON and OFF); any other value selects one double Ts
        /// reference. The field is public too, and writing it directly skips UpdateValueType.
        /// </summary>
        public byte _valueType;
        public byte ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
                UpdateValueType();
            }
        }

        /// <summary>
        /// Rebuilds the parameter candidates because the Dbpos filter depends on ValueType.
        /// </summary>
        public void UpdateValueType()
        {
            OnPropertyChanged("ValueType");
            OnPropertyChanged("Value2RefAvailable");
            OnPropertyChanged("ValueRefDescription");
            UpdateListDeviceValueRef();
        }

        #endregion
        #endregion

        #region ValueRef

        #region Value

        public bool ValueRefAvailable
        {
            get
            {
                return ListMappingValueType.IndexOf(Source) == 2;
            }
        }

        public bool Value2RefAvailable
        {
            get
            {
                // The second (OFF) reference exists only in the single Ts pairing, ValueType 0.
                return ValueIsDoubleTs && ValueType == 0;
            }
        }
        #endregion

        #region Device

        #region DeviceRef

        private ObservableCollection<Device> _listDeviceRef;
        public ObservableCollection<Device> ListDeviceRef
        {
            set
            {
                _listDeviceRef = value;
            }

            get
            {
                return _listDeviceRef;
            }
        }

        /// <summary>
        /// Synchronises the device list with the view model's devices, then makes sure DeviceRef
        /// names an item in it.
        /// </summary>
        public void UpdateListDeviceRef()
        {
            ModelNode node = this;

            if (node.ParentNode != null)
            {
                // Walks up until the next parent is the logical device, then uses that parent to
                // reach the view model.
                while (node.ParentNode != null)
                {
                    if (node.ParentNode.Type == TypeNode.LogicalDevice) break;
                    node = node.ParentNode;
                }

                LogicalDevice ld = (LogicalDevice)node.ParentNode;

                // Removes stale devices from the end backwards, so RemoveAt never shifts indexes
                // still to be visited. The same collection instance is kept rather than replaced.
                for (int i = _listDeviceRef.Count; i > 0; i--)
                {
                    if (ld.Model.ViewModel.Devices.ListDevices.IndexOf(_listDeviceRef[i - 1]) < 0)
                        _listDeviceRef.RemoveAt(i - 1);
                }

                // Appends missing devices in view-model order, leaving existing entries in place.
                foreach (Device device in ld.Model.ViewModel.Devices.ListDevices)
                {
                    if (_listDeviceRef.IndexOf(device) < 0)
                        _listDeviceRef.Add(device);
                }
            }

            // Keeps the current device while it is still listed; otherwise selects the first, or
            // null for an empty list. This runs even when the node has no parent.
            if (DeviceRef == null || ListDeviceRef.IndexOf(DeviceRef) < 0)
            {
                DeviceRef = ListDeviceRef.FirstOrDefault();
            }
        }

        private Device _deviceRef;
        public Device DeviceRef
        {
            get
            {
                return _deviceRef;
            }

            set
            {
                _deviceRef = value;
                OnPropertyChanged("DeviceRef");
                // Parameter candidates are filtered by device, so they are rebuilt whenever the
                // device changes.
                UpdateListDeviceValueRef();
            }
        }
        #endregion

        #region ListDeviceValueRef

        private ObservableCollection<ParameterAddress> _listDeviceValueRef;
        public ObservableCollection<ParameterAddress> ListDeviceValueRef
        {
            set
            {
                _listDeviceValueRef = value;
            }

            get
            {
                return _listDeviceValueRef;
            }
        }

        /// <summary>
        /// Rebuilds the parameter candidates for DeviceRef and then repairs both references. The
        /// list must be synced before the references are checked against it.
        /// </summary>
        public void UpdateListDeviceValueRef()
        {
            ModelNode node = this;

            if (node.ParentNode != null)
            {
                while (node.ParentNode != null)
                {
                    if (node.ParentNode.Type == TypeNode.LogicalDevice) break;
                    node = node.ParentNode;
                }

                LogicalDevice ld = (LogicalDevice)node.ParentNode;

                List<ParameterAddress> parameters = ld.Model.ViewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParentDevice == DeviceRef).ToList();

                // BOOLEAN takes Ts parameters that are ungrouped or in a Ts group. Dbpos takes Ts
                // parameters from single Ts groups when ValueType is 0 and from double Ts groups
                // otherwise. Every other type takes Ti parameters.
                if (DataType == MappingDataTypeEnum.BOOLEAN)
                {
                    parameters = parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || x.Group.IsTs)).ToList();
                }
                else
                {
                    if (bType == tBasicTypeEnum.Dbpos)
                    {
                        if (ValueType == 0)
                        {
                            parameters = parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || x.Group.IsSingleTs)).ToList();
                        }
                        else
                        {
                            parameters = parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || x.Group.IsDoubleTs)).ToList();
                        }
                    }
                    else
                    {
                        parameters = parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).ToList();
                    }
                }

                // Same in-place synchronisation as the device list: remove backwards, then append
                // what is missing.
                for (int i = _listDeviceValueRef.Count; i > 0; i--)
                {
                    if (parameters.IndexOf(_listDeviceValueRef[i - 1]) < 0)
                        _listDeviceValueRef.RemoveAt(i - 1);
                }

                foreach (ParameterAddress parameter in parameters)
                {
                    if (_listDeviceValueRef.IndexOf(parameter) < 0)
                        _listDeviceValueRef.Add(parameter);
                }
            }

            // Each reference keeps its value while it is still a candidate; otherwise it falls
            // back to the first candidate, or null.
            if (ValueRef == null || ListDeviceValueRef.IndexOf(ValueRef) < 0)
            {
                ValueRef = ListDeviceValueRef.FirstOrDefault();
            }

            if (Value2Ref == null || ListDeviceValueRef.IndexOf(Value2Ref) < 0)
            {
                Value2Ref = ListDeviceValueRef.FirstOrDefault();
            }
        }

        public string ValueRefDescription
        {
            get
            {
                // In the Dbpos single Ts pairing, the first reference is the ON signal.
                if (bType == tBasicTypeEnum.Dbpos && ValueType == 0) return "ON";
                return "ValueRef";
            }
        }

        public string Value2RefDescription
        {
            get
            {
                // For any Dbpos attribute the second reference is labelled OFF, whatever ValueType
                // is.
                if (bType == tBasicTypeEnum.Dbpos) return "OFF";

                return "ValueRef";
            }
        }


        private ParameterAddress _valueRef;
        public ParameterAddress ValueRef
        {
            get
            {
                return _valueRef;
            }

            set
            {
                // Any value that is not a current candidate, null included, is replaced by the
                // first candidate. After each assignment ValueRef is therefore in
                // ListDeviceValueRef, or null when that list is empty.
                if (value == null || ListDeviceValueRef.IndexOf(value) < 0)
                {
                    _valueRef = ListDeviceValueRef.FirstOrDefault();
                }
                else
                {
                    _valueRef = value;
                }
                OnPropertyChanged("ValueRef");
            }
        }

        private ParameterAddress _value2Ref;
        public ParameterAddress Value2Ref
        {
            get
            {
                return _value2Ref;
            }

            set
            {
                // Same coercion as ValueRef.
                if (value == null || ListDeviceValueRef.IndexOf(value) < 0)
                {
                    _value2Ref = ListDeviceValueRef.FirstOrDefault();
                }
                else
                {
                    _value2Ref = value;
                }
                OnPropertyChanged("Value2Ref");
            }
        }

        /// <summary>
        /// Only raises change notifications; it does not re-filter the candidate lists.
        /// </summary>
        public void UpdateValueRef()
        {
            OnPropertyChanged("ValueRef");
            OnPropertyChanged("Value2Ref");
            OnPropertyChanged("ValueRefDescription");
            OnPropertyChanged("Value2RefDescription");
            OnPropertyChanged("ValueRefAvailable");
            OnPropertyChanged("Value2RefAvailable");
        }
        #endregion
        #endregion
        #endregion
        #endregion

        public MappingNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {
            // The collections are created before anything else, so later refreshes can sync them
            // in place.
            ListSource = new List<EnumDescriptor>();
            ListDeviceRef = new ObservableCollection<Device>();
            ListDeviceValueRef = new ObservableCollection<ParameterAddress>();

            // Asks the device features which source kinds this node supports.
            var res = Encm3V5Features.Iec61850_Mapping_Node_GetTypeList(GetViewModel(), this);

            // Keeps the static list's order and its instances, which the index-based checks on
            // Source rely on.
            ListSource.AddRange(ListMappingValueType.Where(m => res.Contains((MappingValueTypeEnum)m.EnumIndex)));

            // Defaults to the first allowed source, or null if none is allowed.
            Source = ListSource.FirstOrDefault();

            if (this.bType == tBasicTypeEnum.Dbpos)
            {
                // Value type choices exist only for Dbpos attributes; for any other type
                // ValueTypeList stays null.
                ValueTypeList = Encm3V5Features.Iec61850_Mapping_Node_GetTsTypeList(GetViewModel(), this);
            }
        }

        /// <summary>
        /// Order matters here. Syncing devices may change DeviceRef, which already rebuilds the
        /// parameter candidates, and the explicit rebuild covers an unchanged device. UpdateSource
        /// then raises the dependent notifications last.
        /// </summary>
        public void Update()
        {
            UpdateListDeviceRef();
            UpdateListDeviceValueRef();
            UpdateSource();
        }
    }
}

/*
 * View model for one mappable data attribute: Source picks whether its value is internal, a
 * literal value, or a reference to a device parameter, and the remaining members serve whichever
 * mode is chosen. In Value mode, ValueString parses text into IntValue, UIntValue, FloatValue or
 * StringValue according to DataType. In reference mode, DeviceRef is picked from the view model's
 * device list, and ValueRef, plus Value2Ref for ON/OFF time stamps, from that device's parameters
 * filtered by DataType, bType and ValueType. Setters chain into update methods that re-announce
 * dependent flags: changing ValueType or DeviceRef rebuilds the parameter list, and changing
 * Source refreshes the reference flags. Both reference lists are synchronised in place, so the
 * same ObservableCollection objects stay bound to the UI.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class MappingNode : ModelNode
    {
        public virtual MappingDataTypeEnum DataType { get { return MappingDataTypeEnum.None; } }

        public virtual tBasicTypeEnum bType { get { return tBasicTypeEnum.UNKNOWN; } }

        /// <summary>
        /// When non-null, the value is edited through EnumValue instead of a text field (see
        /// ValueEnumFieldAvailable).
        /// </summary>
        public virtual List<EnumDescriptor> ListValues { get; set; }

        private EnumDescriptor _enumValue;
        public virtual EnumDescriptor EnumValue
        {
            get
            {
                // Looked up lazily as the ListValues entry whose Index equals IntValue. It stays
                // null when ListValues is null or nothing matches, and once found it is returned
                // without re-reading IntValue.
                if (_enumValue == null)
                {
                    _enumValue = ListValues?.Where(v => v.Index == IntValue)?.FirstOrDefault();
                }
                return _enumValue;
            }
            set
            {
                _enumValue = value;
                // The descriptor's Index becomes the stored integer, so ValueString and ValueIndex
                // follow the selection.
                IntValue = _enumValue.Index;
                UpdateEnumValue();
            }
        }

        protected virtual void UpdateEnumValue()
        {
            OnPropertyChanged("EnumValue");
            OnPropertyChanged("ValueEnumFieldAvailable");
        }

        /// <summary>
        /// Value-source choices allowed for this node, filled in the constructor from
        /// ListMappingValueType.
        /// </summary>
        public List<EnumDescriptor> ListSource { get; set; }


        private EnumDescriptor _source;
        public EnumDescriptor Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
                UpdateSource();
            }
        }

        /// <summary>
        /// A new source changes which editing fields apply, so every availability flag is
        /// re-announced, followed by the reference notifications.
        /// </summary>
        private void UpdateSource()
        {
            OnPropertyChanged("Source");
            OnPropertyChanged("ValueAvailable");
            OnPropertyChanged("ValueFieldAvailable");
            OnPropertyChanged("ValueEnumFieldAvailable");
            OnPropertyChanged("ValueTypeIsAvailable");
            UpdateValueRef();
        }

        // ----------- VALUE ---------

        public bool IsValueInt()
        {
            // BOOLEAN and both enum kinds are held in IntValue along with the signed integer
            // types.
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
                default:
                    return false;
            }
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
                default:
                    return false;
            }
        }
        public bool IsValueFloat()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.FLOAT32:
                case MappingDataTypeEnum.FLOAT64:
                    return true;
                default:
                    return false;
            }
        }
        public bool IsValueArray()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.OCTET_STRING:
                    return true;
                default:
                    return false;
            }
        }
        public bool IsValueString()
        {
            switch (DataType)
            {
                case MappingDataTypeEnum.VISIBLE_STRING:
                case MappingDataTypeEnum.UNICODE_STRING:
                    return true;
                default:
                    return false;
            }
        }
        public bool IsValueType_Value
        {
            get
            {
                // This compares the descriptor's EnumIndex, as ValueRefAvailable does.
                return Source?.EnumIndex == (int)MappingValueTypeEnum.Value;
            }
        }
        public virtual bool ValueAvailable
        {
            get
            {
                // True exactly when Source is the Value entry.
                return IsValueType_Value == true ? true : false;
            }
        }
        public virtual bool ValueFieldAvailable
        {
            get
            {
                // In Value mode a free text field is used when there is no enum list, and the enum
                // picker when there is one, so at most one of this flag and
                // ValueEnumFieldAvailable is true.
                return IsValueType_Value == true && ListValues == null ? true : false;
            }
        }
        public virtual bool ValueEnumFieldAvailable
        {
            get
            {
                return IsValueType_Value == true && ListValues != null ? true : false;
            }
        }

        public string ValueString
        {
            get
            {
                // Picks the backing store by DataType; for INT16U with UIntValue 500 the text is
                // "500". OCTET_STRING and any type outside these groups show an empty string.
                if (IsValueInt())
                {
                    return IntValue.ToString();
                }
                else if (IsValueUInt())
                {
                    return UIntValue.ToString();
                }
                else if (IsValueFloat())
                {
                    return FloatValue.ToString();
                }
                else if (IsValueString())
                {
                    return StringValue;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Each case parses with a converter sized to the type and passes the current
                // value, cast to that size, as the second argument. INT24, INT32 and FLOAT64 share
                // the 32-bit converters, and ENUMERATED and CODED_ENUM use the 8-bit signed one.
                // BOOLEAN, INT64, INT128 and OCTET_STRING have no case, so text set for them
                // changes nothing and raises no notification.
                switch (DataType)
                {
                    case MappingDataTypeEnum.INT8:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.INT16:
                        IntValue = InputValueValidator.ConvertToInt16Valid(value, (short)IntValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.INT24:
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
                        UIntValue = InputValueValidator.ConvertToUInt16Valid(value, (UInt16)UIntValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.INT24U:
                        // INT24U is parsed with the 32-bit converter, as INT24 is.
                        UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.INT32U:
                        UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.FLOAT32:
                        FloatValue = InputValueValidator.ConvertToFloatValid(value, FloatValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.FLOAT64:
                        FloatValue = InputValueValidator.ConvertToFloatValid(value, FloatValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.ENUMERATED:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.CODED_ENUM:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.VISIBLE_STRING:
                        // Visible strings pass through the feature validator while Unicode strings
                        // are stored as typed; both are then subject to the StringValue length
                        // cap.
                        StringValue = Encs3mV2Features.Iec61850_Validation_VisibleString(value);
                        OnPropertyChanged("ValueString");
                        break;
                    case MappingDataTypeEnum.UNICODE_STRING:
                        StringValue = value;
                        OnPropertyChanged("ValueString");
                        break;
                    default:
                        break;
                }
            }
        }

        public virtual int ValueIndex
        {
            get
            {
                // 0 when no enum descriptor is selected.
                return EnumValue?.Index ?? 0;
            }
        }

        public virtual int IntValue { get; set; }

        public virtual uint UIntValue { get; set; }

        public virtual float FloatValue { get; set; }

        private string _stringValue;
        public virtual string StringValue
        {
            get
            {
                return _stringValue;
            }
            set
            {
                // Null or empty input becomes an empty string, and longer text is cut to the
                // model's configured maximum; with a limit of 10, "ABCDEFGHIJKL" is stored as
                // "ABCDEFGHIJ".
                _stringValue = string.IsNullOrEmpty(value) ? string.Empty : value.Substring(0, value.Length < Encs3mV2Features.Iec61850_ModelNode_ValueStringMax(GetViewModel()) ? value.Length : Encs3mV2Features.Iec61850_ModelNode_ValueStringMax(GetViewModel()));
            }
        }

        public bool ValueIsDoubleTs
        {
            get
            {
                // A time stamp bound to a parameter reference may use two source parameters, ON
                // and OFF. This compares the descriptor's EnumIndex.
                return Source?.EnumIndex == (int)MappingValueTypeEnum.ValueRef && bType == tBasicTypeEnum.TIME_STAMP;
            }
        }

        public bool ValueTypeIsAvailable
        {
            get
            {
                // The ON/OFF type selector is offered only when the device features allow it and
                // the node is a time stamp fed by a parameter reference.
                return Encs3mV2Features.Iec61850_Mapping_Node_TsTypeIsSupport(GetViewModel()) && ValueIsDoubleTs;
            }
        }

        public string ValueTypeDescription
        {
            get
            {
                return Localization.Type;
            }
        }

        /// <summary>
        /// Set only for time-stamp nodes, in the constructor; null otherwise.
        /// </summary>
        public List<string> ValueTypeList { get; set; }

        public byte _valueType;
        /// <summary>
        /// 0 selects the ON/OFF pair: Value2Ref becomes available, ValueRef is labelled "ON", and
        /// the parameter list keeps groups marked IsSingleTs. Any other value uses one reference
        /// limited to groups marked IsDoubleTs.
        /// </summary>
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
        /// A type change swaps the parameter filter, so the reference list is rebuilt after the
        /// labels are re-announced.
        /// </summary>
        public void UpdateValueType()
        {
            OnPropertyChanged("ValueType");
            OnPropertyChanged("Value2RefAvailable");
            OnPropertyChanged("ValueRefDescription");
            UpdateListDeviceValueRef();
        }

        public bool ValueRefAvailable
        {
            get
            {
                // Shown for the ValueRef source whatever the data type.
                return Source?.EnumIndex == (int)MappingValueTypeEnum.ValueRef;
            }
        }

        public bool Value2RefAvailable
        {
            get
            {
                return ValueIsDoubleTs && ValueType == 0;
            }
        }

        private ObservableCollection<Device> _listDeviceRef;

        public ObservableCollection<Device> ListDeviceRef
        {
            get
            {
                return _listDeviceRef;
            }
            set
            {
                _listDeviceRef = value;
            }
        }

        public void UpdateListDeviceRef()
        {
            // Climbs from this node until the next parent is the LogicalDevice and takes that
            // parent as ld. For attribute, then data object, then logical node, the climb stops at
            // the logical node. A node without a parent skips the sync and only runs the DeviceRef
            // check.
            ModelNode parent = this;
            if (parent.ParentNode != null)
            {
                while (parent.ParentNode != null)
                {
                    if (parent.ParentNode.Type == TypeNode.LogicalDevice)
                    {
                        break;
                    }
                    parent = parent.ParentNode;
                }

                LogicalDevice ld = parent.ParentNode as LogicalDevice;

                // Iterates from the end so RemoveAt does not shift entries still to be checked.
                // Devices no longer in the view model's list are dropped, then new ones are
                // appended in the view model's order.
                for (int i = _listDeviceRef.Count; i > 0; i--)
                {
                    if (ld.Model.ViewModel.Devices.ListDevices.IndexOf(_listDeviceRef[i - 1]) < 0)
                    {
                        _listDeviceRef.RemoveAt(i - 1);
                    }
                }

                foreach (Device device in ld.Model.ViewModel.Devices.ListDevices)
                {
                    if (_listDeviceRef.IndexOf(device) < 0)
                    {
                        _listDeviceRef.Add(device);
                    }
                }
            }

            // A missing or removed selection falls back to the first device, or null for an empty
            // list; the DeviceRef setter then rebuilds the parameter list.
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
                // Each device change rebuilds the parameter list, which may also reset ValueRef
                // and Value2Ref.
                UpdateListDeviceValueRef();
            }
        }


        private ObservableCollection<ParameterAddress> _listDeviceValueRef;

        public ObservableCollection<ParameterAddress> ListDeviceValueRef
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

        public void UpdateListDeviceValueRef()
        {
            ModelNode parent = this;
            if (parent.ParentNode != null)
            {
                while (parent.ParentNode != null)
                {
                    if (parent.ParentNode.Type == TypeNode.LogicalDevice)
                    {
                        break;
                    }
                    parent = parent.ParentNode;
                }

                LogicalDevice ld = parent.ParentNode as LogicalDevice;

                // Starts from every addressed parameter of the selected device; the branches below
                // narrow it by data type.
                var NewList = ld.Model.ViewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParentDevice == DeviceRef).ToList();

                // BOOLEAN nodes take Ts parameters with no group or with a group marked IsTs; this
                // check runs before the time-stamp one.
                if (DataType == MappingDataTypeEnum.BOOLEAN)
                {
                    NewList = NewList.Where(x => (x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || (x.Group != null && x.Group.IsTs == true)))).ToList();
                }
                else if (bType == tBasicTypeEnum.TIME_STAMP)
                {
                    if (ValueType == 0)
                    {
                        NewList = NewList.Where(x => (x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || (x.Group != null && x.Group.IsSingleTs == true)))).ToList();
                    }
                    else
                    {
                        NewList = NewList.Where(x => (x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || (x.Group != null && x.Group.IsDoubleTs == true)))).ToList();
                    }
                }
                else
                {
                    // All other types take Ti parameters.
                    NewList = NewList.Where(x => x.ParameterType == ParameterTypeEnum.Ti).ToList();
                }

                // Same in-place sync as the device list: remove from the end, then append missing
                // entries in NewList order.
                for (int i = _listDeviceValueRef.Count; i > 0; i--)
                {
                    if (NewList.IndexOf(_listDeviceValueRef[i - 1]) < 0)
                    {
                        _listDeviceValueRef.RemoveAt(i - 1);
                    }
                }

                foreach (ParameterAddress Parameter in NewList)
                {
                    if (_listDeviceValueRef.IndexOf(Parameter) < 0)
                    {
                        _listDeviceValueRef.Add(Parameter);
                    }
                }
            }

            // Both references fall back to the first remaining parameter, or to null when none
            // match; Value2Ref is reset even when it is not shown.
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
                // "ON" only for a time stamp in the ON/OFF pair mode.
                if (bType == tBasicTypeEnum.TIME_STAMP && ValueType == 0)
                {
                    return "ON";
                }
                else
                {
                    return "ValueRef";
                }
            }
        }

        public string Value2RefDescription
        {
            get
            {
                // Any time stamp labels the second reference "OFF"; it is displayed only when
                // Value2RefAvailable is true.
                if (bType == tBasicTypeEnum.TIME_STAMP)
                {
                    return "OFF";
                }
                else
                {
                    return "ValueRef";
                }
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
                // Any value not in ListDeviceValueRef, including null, is replaced by the first
                // entry, so at the time of setting the stored reference comes from the current
                // list, or is null when the list is empty.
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
                // Same rule as ValueRef.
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
        /// Only raises notifications; the reference lists are not rebuilt here.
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


        /// <summary>
        /// Each entry uses the enum value for its three numeric fields and the same label twice;
        /// the table order decides the order of ListSource.
        /// </summary>
        public static List<EnumDescriptor> ListMappingValueType = new List<EnumDescriptor>
        {
            new EnumDescriptor((int)MappingValueTypeEnum.Internal,  (int)MappingValueTypeEnum.Internal,   (int)MappingValueTypeEnum.Internal,  "Internal",      "Internal"),
            new EnumDescriptor((int)MappingValueTypeEnum.Value,     (int)MappingValueTypeEnum.Value,        (int)MappingValueTypeEnum.Value,     "Value",         "Value"),
            new EnumDescriptor((int)MappingValueTypeEnum.ValueRef,  (int)MappingValueTypeEnum.ValueRef,     (int)MappingValueTypeEnum.ValueRef,  "Value Ref.",    "Value Ref."),
        };


        public MappingNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {
            ListSource = new List<EnumDescriptor>();

            // The reference collections are created before anything reads them, because the sync
            // methods only add to and remove from the existing instances.
            ListDeviceRef = new ObservableCollection<Device>();
            ListDeviceValueRef = new ObservableCollection<ParameterAddress>();

            List<MappingValueTypeEnum> types = Encs3mV2Features.Iec61850_Mapping_Node_GetTypeList(GetViewModel(), this);
            // Keeps only the value types the feature table allows for this node, in table order;
            // Source starts at the first of them, or null if none is allowed.
            ListSource.AddRange(ListMappingValueType.Where(m => types.Contains((MappingValueTypeEnum)m.EnumIndex)));
            Source = ListSource.FirstOrDefault();
            if (bType == tBasicTypeEnum.TIME_STAMP)
            {
                // Time-stamp nodes also get their ON/OFF type choices.
                ValueTypeList = Encs3mV2Features.Iec61850_Mapping_Node_GetTsTypeList(GetViewModel(), this);
            }
        }

        /// <summary>
        /// Order matters: the device list is synced first, and a DeviceRef reset there already
        /// rebuilds the parameter list. The parameter list is then rebuilt for the current device,
        /// and the source-dependent flags are re-announced.
        /// </summary>
        public void Update()
        {
            UpdateListDeviceRef();
            UpdateListDeviceValueRef();
            UpdateSource();
        }
    }
}

/*
 * Holds the mapping of one IEC 61850 data node: it can be set internally, as a typed constant, or
 * as a reference to a device parameter. The constructor fills ListSource from the static
 * three-entry type list, filtered by a feature query, and selects its first entry. A constant is
 * entered as text through ValueString, parsed according to DataType, and stored in one of four
 * typed backing properties. For references, UpdateListDeviceRef and UpdateListDeviceValueRef walk
 * up to the enclosing logical device and resync the bound collections in place. Choosing a device
 * or a value type re-filters the parameter list, and Update refreshes both lists before raising
 * the dependent notifications.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class MappingNode : ModelNode
    {
        public MappingNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {
            ListSource = new List<EnumDescriptor>();
            ListDeviceRef = new System.Collections.ObjectModel.ObservableCollection<Device>();
            ListDeviceValueRef = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>();

            // The feature query returns the mapping types allowed for this node. Where keeps the
            // order of ListMappingValueType, so a position in ListSource can differ from EnumIndex
            // when an entry is filtered out. Example: if only Internal and Value Ref. are allowed,
            // Value Ref. sits at position 1.
            var listMappingValueTypeSource = Encs3mEXFeatures.Iec61850_Mapping_Node_GetTypeList(GetViewModel(), this);

            ListSource.AddRange(ListMappingValueType.Where(m => listMappingValueTypeSource.Contains((MappingValueTypeEnum)m.EnumIndex)));
            // Assigning through the property runs UpdateSource, so change notifications already
            // fire during construction. Source is null when the feature query allows no type.
            Source = ListSource.FirstOrDefault();

            // bType is virtual, so a derived override is called here before the derived
            // constructor body has run, and it must not rely on state set there. ValueTypeList
            // stays null for non-boolean nodes.
            if (bType == tBasicTypeEnum.TCK_BOOLEAN)
            {
                ValueTypeList = Encs3mEXFeatures.Iec61850_Mapping_Node_GetTsTypeList(GetViewModel(), this);
            }
        }

        #region Model

        #region Internal

        /// <summary>
        /// The base returns None and the default basic type, so every Is* type test below is false
        /// until a subclass overrides these.
        /// </summary>
        public virtual MappingDataTypeEnum DataType => MappingDataTypeEnum.None;
        public virtual tBasicTypeEnum bType => default(tBasicTypeEnum);

        public virtual List<EnumDescriptor> ListValues { get; set; }
        private EnumDescriptor _enumValue;
        public virtual EnumDescriptor EnumValue
        {
            get
            {
                // The lookup runs only while the cache is null. Once a match is cached, later
                // changes to IntValue do not change what this returns until the setter is used.
                // When nothing matches, the cache stays null and the lookup repeats on the next
                // read.
                if (_enumValue == null)
                    _enumValue = ListValues?.Where(v => v.Index == IntValue).FirstOrDefault();
                return _enumValue;
            }
            set
            {
                _enumValue = value;
                // Copying the index into IntValue keeps the stored number in step with the chosen
                // entry, so ValueString and a later lookup agree with it.
                IntValue = _enumValue.Index;
                UpdateEnumValue();
            }
        }
        protected virtual void UpdateEnumValue()
        {
            OnPropertyChanged(nameof(EnumValue));
            OnPropertyChanged(nameof(ValueEnumFieldAvailable));
        }

        /// <summary>
        /// Shared by every instance. ListSource is built from it per node, and each EnumIndex of 0,
        /// 1 or 2 is cast to MappingValueTypeEnum when filtering.
        /// </summary>
        public static List<EnumDescriptor> ListMappingValueType = new List<EnumDescriptor>
        {
            new EnumDescriptor(0, 0, 0, "Internal", "Internal"),
            new EnumDescriptor(1, 1, 1, "Value", "Value"),
            new EnumDescriptor(2, 2, 2, "Value Ref.", "Value Ref."),
        };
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
        /// Source decides every availability flag below, so each one is re-announced.
        /// UpdateValueRef then re-announces the reference properties that depend on the position of
        /// Source.
        /// </summary>
        private void UpdateSource()
        {
            OnPropertyChanged(nameof(Source));
            OnPropertyChanged(nameof(ValueAvailable));
            OnPropertyChanged(nameof(ValueFieldAvailable));
            OnPropertyChanged(nameof(ValueEnumFieldAvailable));
            OnPropertyChanged(nameof(ValueTypeIsAvailable));
            UpdateValueRef();
        }

        /// <summary>
        /// BOOLEAN, the wider integers and both enumeration kinds are all held in the 32-bit
        /// IntValue, and ValueString shows them from it.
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
        /// <summary>
        /// Tests the descriptor's EnumIndex rather than its position in ListSource, so it holds for
        /// the Value entry however the list was filtered. A null Source gives false.
        /// </summary>
        public bool IsValueType_Value => Source?.EnumIndex == 1;

        public virtual bool ValueAvailable => IsValueType_Value ? true : false;
        /// <summary>
        /// With Value selected, ListValues decides the editor: null means a free text field, and a
        /// list means choosing among EnumValue entries.
        /// </summary>
        public virtual bool ValueFieldAvailable => IsValueType_Value && ListValues == null ? true : false;
        public virtual bool ValueEnumFieldAvailable => IsValueType_Value && ListValues != null ? true : false;

        /// <summary>
        /// Value: Get/Set string value
        /// </summary>
        public string ValueString
        {
            get
            {
                // DataType matches at most one of these tests, so their order does not change the
                // result. OCTET_STRING and None fall through to an empty string.
                if (IsValueInt()) return IntValue.ToString();
                if (IsValueUInt()) return UIntValue.ToString();
                if (IsValueFloat()) return FloatValue.ToString();
                if (IsValueString()) return StringValue;
                return string.Empty;
            }
            set
            {
                // Each branch parses into the typed backing property that the getter reads for
                // that type, passing the current value cast to the converter's width. INT24 and
                // INT24U use the 32-bit converters, FLOAT64 uses the float one, and ENUMERATED and
                // CODED_ENUM use the 8-bit signed one. BOOLEAN, INT64, INT128 and OCTET_STRING
                // have no case, so text set for them is dropped without a notification.
                switch (DataType)
                {
                    case MappingDataTypeEnum.INT8:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.INT16:
                        IntValue = InputValueValidator.ConvertToInt16Valid(value, (short)IntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.INT24:
                        IntValue = InputValueValidator.ConvertToInt32Valid(value, IntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.INT32:
                        IntValue = InputValueValidator.ConvertToInt32Valid(value, IntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.INT8U:
                        UIntValue = InputValueValidator.ConvertToUInt8Valid(value, (byte)UIntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.INT16U:
                        UIntValue = InputValueValidator.ConvertToUInt16Valid(value, (ushort)UIntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.INT24U:
                        UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.INT32U:
                        UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.FLOAT32:
                        FloatValue = InputValueValidator.ConvertToFloatValid(value, (float)FloatValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.FLOAT64:
                        FloatValue = InputValueValidator.ConvertToFloatValid(value, (float)FloatValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.ENUMERATED:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.CODED_ENUM:
                        IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.VISIBLE_STRING:
                        // Visible strings pass through a feature validation before they are
                        // stored, while Unicode strings are stored as given. Both are then cut to
                        // length by the StringValue setter.
                        StringValue = Encs3mEXFeatures.Iec61850_Validation_VisibleString(value);
                        OnPropertyChanged(nameof(ValueString));
                        break;
                    case MappingDataTypeEnum.UNICODE_STRING:
                        StringValue = value;
                        OnPropertyChanged(nameof(ValueString));
                        break;
                }
            }
        }

        /// <summary>
        /// Falls back to 0 when ListValues is null or holds no entry whose Index equals IntValue.
        /// </summary>
        public virtual int ValueIndex => EnumValue != null ? EnumValue.Index : 0;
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
                // Null and empty both become string.Empty, and longer text is truncated to the
                // feature maximum. Example: with a maximum of 10, a 12-character value keeps its
                // first 10 characters, while a 4-character value is kept whole.
                _stringValue = string.IsNullOrEmpty(value)
                    ? string.Empty
                    : value.Substring(0, value.Length < Encs3mEXFeatures.Iec61850_ModelNode_ValueStringMax(GetViewModel()) ? value.Length : Encs3mEXFeatures.Iec61850_ModelNode_ValueStringMax(GetViewModel()));
            }
        }

        /// <summary>
        /// Compares the position of Source in ListSource, not its EnumIndex. It therefore needs at
        /// least three allowed types with the third one selected, plus a boolean basic type.
        /// </summary>
        public bool ValueIsDoubleTs => ListSource.IndexOf(Source) == 2 && bType == tBasicTypeEnum.TCK_BOOLEAN;
        public bool ValueTypeIsAvailable => Encs3mEXFeatures.Iec61850_Mapping_Node_TsTypeIsSupport(GetViewModel()) && ValueIsDoubleTs;
        public string ValueTypeDescription => PeldeZa.Properties.Localization.Type;
        public List<string> ValueTypeList { get; set; }
        public byte _valueType;
        /// <summary>
        /// When bType is boolean and DataType is not BOOLEAN, 0 lists single-Ts parameters and
        /// offers both the ON and OFF references. Any other value lists double-Ts parameters and
        /// offers only the first reference.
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

        public void UpdateValueType()
        {
            OnPropertyChanged(nameof(ValueType));
            // ValueType decides whether the second reference is offered, whether the first one is
            // labelled ON, and which Ts groups are listed, so all three are refreshed.
            OnPropertyChanged(nameof(Value2RefAvailable));
            OnPropertyChanged(nameof(ValueRefDescription));
            UpdateListDeviceValueRef();
        }
        #endregion

        #region Reference 
        public bool ValueRefAvailable
        {
            get
            {
                // Uses the same position test as ValueIsDoubleTs, without the basic type check.
                return ListSource.IndexOf(Source) == 2;
            }
        }
        public bool Value2RefAvailable
        {
            get
            {
                return ValueIsDoubleTs && ValueType == 0;
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<Device> _listDeviceRef;
        /// <summary>
        /// The setter raises no change notification, so UpdateListDeviceRef edits the collection in
        /// place; a replaced collection would not be announced to a bound view.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Device> ListDeviceRef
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
            // Without a parent the list is left as it is, but DeviceRef is still checked against
            // it below.
            var parent = (ModelNode)this;
            if (parent.ParentNode != null)
            {
                // The walk stops on the node whose parent is the logical device. That parent is
                // then cast to LogicalDevice, so such an ancestor must exist.
                while (parent.ParentNode != null)
                {
                    if (parent.ParentNode.Type == TypeNode.LogicalDevice) break;
                    parent = parent.ParentNode;
                }
                var root = (LogicalDevice)parent.ParentNode;
                // The loop runs backwards so RemoveAt does not shift entries not yet visited.
                // Removing stale devices and appending new ones keeps the surviving entries in
                // their order. Example: a list of A, B, C checked against devices B, C, D becomes
                // B, C, D once A is removed and D appended.
                for (int i = _listDeviceRef.Count; i > 0; i--)
                    if (root.Model.ViewModel.Devices.ListDevices.IndexOf(_listDeviceRef[i - 1]) < 0)
                        _listDeviceRef.RemoveAt(i - 1);
                foreach (var device in root.Model.ViewModel.Devices.ListDevices)
                    if (_listDeviceRef.IndexOf(device) < 0)
                        _listDeviceRef.Add(device);
            }
            // The selection is kept while it is still listed. Otherwise the first device is
            // picked, or null on an empty list, and the DeviceRef setter then re-filters the value
            // references.
            if (DeviceRef == null || ListDeviceRef.IndexOf(DeviceRef) < 0)
                DeviceRef = ListDeviceRef.FirstOrDefault();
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
                // Every assignment, even of the same device, re-filters ListDeviceValueRef for
                // that device.
                _deviceRef = value;
                OnPropertyChanged(nameof(DeviceRef));
                UpdateListDeviceValueRef();
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<ParameterAddress> _listDeviceValueRef;
        public System.Collections.ObjectModel.ObservableCollection<ParameterAddress> ListDeviceValueRef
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
            var parent = (ModelNode)this;
            if (parent.ParentNode != null)
            {
                while (parent.ParentNode != null)
                {
                    if (parent.ParentNode.Type == TypeNode.LogicalDevice) break;
                    parent = parent.ParentNode;
                }
                var root = (LogicalDevice)parent.ParentNode;
                // Keeps only the parameters of the selected device; the type filters below narrow
                // this further.
                List<ParameterAddress> parameterAddresses = root.Model.ViewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParentDevice == DeviceRef).ToList();
                // A BOOLEAN DataType takes any Ts parameter that is ungrouped or in a Ts group,
                // whatever ValueType is. Otherwise, a boolean basic type picks single or double Ts
                // groups by ValueType, and every other type takes Ti parameters with no group
                // test.
                switch (DataType)
                {
                    case MappingDataTypeEnum.BOOLEAN:
                        parameterAddresses = parameterAddresses.Where(x => x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || x.Group.IsTs)).ToList();
                        break;
                    default:
                        switch (bType)
                        {
                            case tBasicTypeEnum.TCK_BOOLEAN:// Ts Stream (Il recoit les Boolean TS)
                                if (ValueType == 0)// single
                                    parameterAddresses = parameterAddresses.Where(x => x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || x.Group.IsSingleTs)).ToList();
                                else // double
                                    parameterAddresses = parameterAddresses.Where(x => x.ParameterType == ParameterTypeEnum.Ts && (x.Group == null || x.Group.IsDoubleTs)).ToList();
                                break;
                            default:
                                parameterAddresses = parameterAddresses.Where(x => x.ParameterType == ParameterTypeEnum.Ti).ToList();
                                break;
                        }
                        break;
                }

                // Uses the same backward in-place sync as the device list, so existing selections
                // and bindings keep their objects.
                for (int i = _listDeviceValueRef.Count; i > 0; i--)
                    if (parameterAddresses.IndexOf(_listDeviceValueRef[i - 1]) < 0)
                        _listDeviceValueRef.RemoveAt(i - 1);
                foreach (var parameter in parameterAddresses)
                    if (_listDeviceValueRef.IndexOf(parameter) < 0)
                        _listDeviceValueRef.Add(parameter);
            }
            // Each reference falls back to the first parameter, or to null on an empty list, when
            // its selection was filtered out. Both can therefore end up on the same parameter.
            if (ValueRef == null || ListDeviceValueRef.IndexOf(ValueRef) < 0)
                ValueRef = ListDeviceValueRef.FirstOrDefault();
            if (Value2Ref == null || ListDeviceValueRef.IndexOf(Value2Ref) < 0)
                Value2Ref = ListDeviceValueRef.FirstOrDefault();
        }

        public string ValueRefDescription
        {
            get
            {
                if (bType == tBasicTypeEnum.TCK_BOOLEAN && ValueType == 0)
                    return "ON";
                return "ValueRef";
            }
        }
        public string Value2RefDescription
        {
            get
            {
                if (bType == tBasicTypeEnum.TCK_BOOLEAN)
                    return "OFF";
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
                // Never stores a value missing from ListDeviceValueRef. It substitutes the first
                // entry, or null on an empty list, and still raises the notification.
                if (value == null || ListDeviceValueRef.IndexOf(value) < 0)
                    _valueRef = ListDeviceValueRef.FirstOrDefault();
                else
                    _valueRef = value;
                OnPropertyChanged(nameof(ValueRef));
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
                // Follows the same fallback rule as ValueRef, against the same list.
                if (value == null || ListDeviceValueRef.IndexOf(value) < 0)
                    _value2Ref = ListDeviceValueRef.FirstOrDefault();
                else
                    _value2Ref = value;
                OnPropertyChanged(nameof(Value2Ref));
            }
        }

        /// <summary>
        /// Only raises notifications; it recomputes nothing and leaves the reference lists as they
        /// are.
        /// </summary>
        public void UpdateValueRef()
        {
            OnPropertyChanged(nameof(ValueRef));
            OnPropertyChanged(nameof(Value2Ref));
            OnPropertyChanged(nameof(ValueRefDescription));
            OnPropertyChanged(nameof(Value2RefDescription));
            OnPropertyChanged(nameof(ValueRefAvailable));
            OnPropertyChanged(nameof(Value2RefAvailable));
        }
        #endregion
        #endregion
        /// <summary>
        /// The device list goes first, because a reset of DeviceRef re-filters the value references
        /// that depend on it. The explicit UpdateListDeviceValueRef then covers a DeviceRef that
        /// was kept, and UpdateSource last re-announces availability and references from the
        /// settled values.
        /// </summary>
        public void Update()
        {
            UpdateListDeviceRef();
            UpdateListDeviceValueRef();
            UpdateSource();
        }
    }


}

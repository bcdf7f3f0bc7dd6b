/*
 * Represents a data attribute whose value comes from one of the sources in ListSource: internal, a
 * fixed value typed by DataType, or a reference to a parameter of another device. The constructor
 * fills ListSource by functional constraint and picks a default Source; setting Source raises the
 * visibility notifications, which decide whether the value editor or the reference pickers are
 * shown. ValueString converts typed text into IntValue, UIntValue or FloatValue according to
 * DataType. For references, UpdateListDeviceRef fills the device list from the enclosing
 * LogicalDevice; choosing a DeviceRef rebuilds the parameter list, which then re-checks ValueRef
 * and Value2Ref.
 */
using PeldeZa.Encs.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class MappingNode : ModelNode
	{
		/// <summary>
		/// Static table shared by every instance; the constructor copies entries from it into each
		/// node's ListSource by matching EnumIndex.
		/// </summary>
		public static List<EnumDescriptor> ListMappingValueType = new List<EnumDescriptor>()
		{
			new EnumDescriptor((int)ModelAttributeValueType.INTERNAL, (byte)ModelAttributeValueType.INTERNAL, 0, "Internal", "Internal"),
			new EnumDescriptor((int)ModelAttributeValueType.VALUE, (byte)ModelAttributeValueType.VALUE, 1, "Value", "Value"),
			new EnumDescriptor((int)ModelAttributeValueType.VALUE_REF, (byte)ModelAttributeValueType.VALUE_REF, 2, "Value Ref.", "Value Ref.")
		};


		private EnumDescriptor _enumValue;
		public virtual MappingDataTypeEnum DataType { get { return MappingDataTypeEnum.None; } }
		public virtual List<EnumDescriptor> ListValues { get; set; }

		public virtual EnumDescriptor EnumValue
		{
			get
			{
				// The lookup runs only while the cache is empty: it takes the first ListValues
				// entry whose EnumIndex equals IntValue, or null when ListValues is null or
				// nothing matches. A later change to IntValue does not re-resolve a descriptor
				// that is already cached.
				if (_enumValue == null)
					_enumValue = ListValues?.Where(v => v.EnumIndex == IntValue)?.FirstOrDefault();

				return _enumValue;
			}
			set
			{
				// The setter reads EnumIndex from the value, so it expects a non-null descriptor;
				// that index then becomes IntValue.
				_enumValue = value;
				IntValue = _enumValue.EnumIndex;
				UpdateEnumValue();
			}
		}

		protected virtual void UpdateEnumValue()
		{
			OnPropertyChanged(nameof(EnumValue));
			OnPropertyChanged(nameof(ValueEnumFieldVisibility));
		}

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
		/// ValueRefVisibility and Value2RefVisibility are not raised directly here; UpdateValueRef
		/// raises them at the end.
		/// </summary>
		private void UpdateSource()
		{
			OnPropertyChanged(nameof(Source));
			OnPropertyChanged(nameof(ValueVisibility));
			OnPropertyChanged(nameof(ValueFieldVisibility));
			OnPropertyChanged(nameof(ValueEnumFieldVisibility));
			UpdateValueRef();
		}


		public bool IsValueInt()
		{
			// The base DataType is None, so every IsValue* check returns false unless a subclass
			// overrides DataType. ENUMERATED and CODED_ENUM count as signed integers here.
			switch (DataType)
			{
				case MappingDataTypeEnum.INT8: return true;
				case MappingDataTypeEnum.INT16: return true;
				case MappingDataTypeEnum.INT24: return true;
				case MappingDataTypeEnum.INT32: return true;
				case MappingDataTypeEnum.INT64: return true;
				case MappingDataTypeEnum.INT128: return true;
				case MappingDataTypeEnum.ENUMERATED: return true;
				case MappingDataTypeEnum.CODED_ENUM: return true;
			}

			return false;
		}

		public bool IsValueUInt()
		{
			switch (DataType)
			{
				// BOOLEAN is grouped with the unsigned types, so ValueString shows it through
				// UIntValue even though its setter ignores input.
				case MappingDataTypeEnum.BOOLEAN: return true;
				case MappingDataTypeEnum.INT8U: return true;
				case MappingDataTypeEnum.INT16U: return true;
				case MappingDataTypeEnum.INT24U: return true;
				case MappingDataTypeEnum.INT32U: return true;
			}

			return false;
		}

		public bool IsValueFloat()
		{
			switch (DataType)
			{
				case MappingDataTypeEnum.FLOAT32: return true;
				case MappingDataTypeEnum.FLOAT64: return true;
			}

			return false;
		}

		public bool IsValueArray()
		{
			switch (DataType)
			{
				case MappingDataTypeEnum.OCTET_STRING: return true;
			}

			return false;
		}

		public bool IsValueString()
		{
			switch (DataType)
			{
				case MappingDataTypeEnum.VISIBLE_STRING: return true;
				case MappingDataTypeEnum.UNICODE_STRING: return true;
			}

			return false;
		}


		/// <summary>
		/// A null Source gives null on the left, which is not equal to the constant, so the result
		/// is false.
		/// </summary>
		public bool IsValueType_Value => Source?.EnumIndex == (byte)ModelAttributeValueType.VALUE;
		
		public virtual Visibility ValueVisibility
		{
			get
			{
				if (!IsValueType_Value)
					return Visibility.Collapsed;

				return Visibility.Visible;
			}
		}

		public virtual Visibility ValueFieldVisibility
		{
			get
			{
				// Together with ValueEnumFieldVisibility this shows exactly one editor when the
				// source is VALUE: a text field when ListValues is null, an enum picker otherwise.
				if (!IsValueType_Value || ListValues != null)
					return Visibility.Collapsed;

				return Visibility.Visible;
			}
		}

		public virtual Visibility ValueEnumFieldVisibility
		{
			get
			{
				if (!IsValueType_Value || ListValues == null)
					return Visibility.Collapsed;

				return Visibility.Visible;
			}
		}


		public string ValueString
		{
			get
			{
				if (IsValueInt())
					return IntValue.ToString();
				if (IsValueUInt())
					return UIntValue.ToString();
				if (IsValueFloat())
					return FloatValue.ToString();

				// String and OCTET_STRING types are not shown as text here, so they get an empty
				// string.
				return String.Empty;
			}

			set
			{
				// Each numeric case passes the text and the current value, narrowed to the type's
				// width, to InputValueValidator, stores the result and raises a notification; the
				// cases that return ignore the input and raise nothing.
				switch (DataType)
				{
					case MappingDataTypeEnum.None: return;
					case MappingDataTypeEnum.INT8:
						// In the default unchecked context the cast keeps only the low 8 bits, so
						// an IntValue of 300 is passed as 44.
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
					case MappingDataTypeEnum.INT64:
						return;
					case MappingDataTypeEnum.INT128:
						return;
					case MappingDataTypeEnum.BOOLEAN:
						return;
					case MappingDataTypeEnum.INT8U:
						UIntValue = InputValueValidator.ConvertToUInt8Valid(value, (byte)UIntValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.INT16U:
						UIntValue = InputValueValidator.ConvertToUInt16Valid(value, (ushort)UIntValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.INT24U:
						// INT24U input is limited to the 32-bit unsigned range, and INT24 to the
						// 32-bit signed range.
						UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.INT32U:
						UIntValue = InputValueValidator.ConvertToUint32Valid(value, UIntValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.FLOAT32:
						FloatValue = InputValueValidator.ConvertToFloatValid(value, FloatValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.FLOAT64:
						// FLOAT64 goes through the same single-precision conversion as FLOAT32
						// because FloatValue is a float.
						FloatValue = InputValueValidator.ConvertToFloatValid(value, FloatValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.OCTET_STRING:
						return;
					case MappingDataTypeEnum.ENUMERATED:
						IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.CODED_ENUM:
						IntValue = InputValueValidator.ConvertToInt8Valid(value, (sbyte)IntValue);
						OnPropertyChanged(nameof(ValueString));
						break;
					case MappingDataTypeEnum.VISIBLE_STRING: return;
					case MappingDataTypeEnum.UNICODE_STRING: return;
					default: return;
				}
			}
		}

		//Нужно для того чтобы при загрузке настроек правильно проставлять выбранный фактический тип ноды (из ListValue)
		public virtual int ValueIndex
		{
			get
			{
				// Index is the descriptor's own position field, not EnumIndex; 0 is returned when
				// no descriptor matches IntValue.
				if (EnumValue != null)
					return EnumValue.Index;

				return 0;
			}
		}

		public virtual int IntValue { get; set; }
		public virtual uint UIntValue { get; set; }
		public virtual float FloatValue { get; set; }
		public virtual string StringValue { get; set; }

		#region ValueRef
		public Visibility ValueRefVisibility
		{
			get
			{
				// This compares the position of Source in ListSource, not its EnumIndex, so it
				// depends on the order in which the constructor added the sources. When Source is
				// not in the list, IndexOf gives -1, which keeps the field collapsed.
				if (ListSource.IndexOf(Source) != (int)ModelAttributeValueType.VALUE_REF)
					return Visibility.Collapsed;

				return Visibility.Visible;
			}
		}

		public Visibility Value2RefVisibility
		{
			get
			{
				// A second reference is shown only for stVal attributes under DPC or
				// DoublePointStatus, matching the ON/OFF labels of ValueRefDescription and
				// Value2RefDescription.
				if (ListSource.IndexOf(Source) != (int)ModelAttributeValueType.VALUE_REF || !((this.ParentNode is DPC || this.ParentNode is DoublePointStatus) && this.Name.Contains("stVal")))
					return Visibility.Collapsed;

				return Visibility.Visible;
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
			//ищем ноду LogicalDevice у текущей или у родительских нод
			ModelNode node = this;
			// The loop climbs until the parent is the LogicalDevice, so ld below is that device
			// and not the node itself. The collection is synchronised in place rather than
			// replaced.
			if (node.ParentNode != null)
			{
				while (node.ParentNode != null)
				{
					if (node.ParentNode.Type == TypeNode.LogicalDevice)
						break;

					node = node.ParentNode;
				}

				LogicalDevice ld = node.ParentNode as LogicalDevice;

				// The loop runs backwards so that RemoveAt does not shift items that have not been
				// checked yet.
				for (int i = _listDeviceRef.Count; i > 0; i--)
				{
					if (ld.Model.ViewModel.Devices.ListDevices.IndexOf(_listDeviceRef[i - 1]) < 0)
						_listDeviceRef.RemoveAt(i - 1);
				}

				foreach (var device in ld.Model.ViewModel.Devices.ListDevices)
				{
					if (_listDeviceRef.IndexOf(device) < 0)
						_listDeviceRef.Add(device);
				}
			}

			// For example, if DeviceRef was removed from ListDevices above, IndexOf now returns -1
			// and the first remaining device is selected, or null if none is left. Assigning
			// DeviceRef runs its setter, which rebuilds the parameter list.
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
				_deviceRef = value;
				OnPropertyChanged(nameof(DeviceRef));

				// This runs on every assignment, even when the same device is set again, so the
				// parameter list always follows DeviceRef.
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
			//ищем ноду LogicalDevice у текущей или у родительских нод
			ModelNode node = this;
			if (node.ParentNode != null)
			{
				while (node.ParentNode != null)
				{
					if (node.ParentNode.Type == TypeNode.LogicalDevice)
						break;

					node = node.ParentNode;
				}

				LogicalDevice ld = node.ParentNode as LogicalDevice;

				// Only parameters whose ParentDevice is the selected DeviceRef are kept; with a
				// null DeviceRef these are the parameters whose ParentDevice is null.
				List<ParameterAddress> list = ld.Model.ViewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParentDevice == DeviceRef).ToList();
				for (int i = _listDeviceValueRef.Count; i > 0; i--)
				{
					if (list.IndexOf(_listDeviceValueRef[i - 1]) < 0)
						_listDeviceValueRef.RemoveAt(i - 1);
				}

				foreach (var device in list)
				{
					if (_listDeviceValueRef.IndexOf(device) < 0)
						_listDeviceValueRef.Add(device);
				}
			}

			// If the selected parameter is gone, the ValueRef setter takes the first parameter in
			// the list; Value2Ref is checked in the same way.
			if (ValueRef == null || ListDeviceValueRef.IndexOf(ValueRef) < 0)
				ValueRef = ListDeviceValueRef.FirstOrDefault();

			if (Value2Ref == null || ListDeviceValueRef.IndexOf(Value2Ref) < 0)
				Value2Ref = ListDeviceValueRef.FirstOrDefault();
		}

		public string ValueRefDescription => (this.ParentNode is DPC || this.ParentNode is DoublePointStatus) && Name.Contains("stVal") ? "ON" : "ValueRef";
		public string Value2RefDescription => (this.ParentNode is DPC || this.ParentNode is DoublePointStatus) && Name.Contains("stVal") ? "OFF" : "ValueRef";

		private ParameterAddress _valueRef;
		public ParameterAddress ValueRef
		{
			get
			{
				return _valueRef;
			}

			set
			{
				// Any value that is not in ListDeviceValueRef is replaced by the first entry, so
				// ValueRef is either null or a member of the current list.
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
				if (value == null || ListDeviceValueRef.IndexOf(value) < 0)
					_value2Ref = ListDeviceValueRef.FirstOrDefault();
				else
					_value2Ref = value;

				OnPropertyChanged(nameof(Value2Ref));
			}
		}

		/// <summary>
		/// Raises notifications only; it does not rebuild either list. Callers refresh the lists
		/// first with UpdateListDeviceRef or UpdateListDeviceValueRef.
		/// </summary>
		public void UpdateValueRef()
		{
			OnPropertyChanged(nameof(ValueRef));
			OnPropertyChanged(nameof(Value2Ref));
			OnPropertyChanged(nameof(ValueRefDescription));
			OnPropertyChanged(nameof(Value2RefDescription));
			OnPropertyChanged(nameof(ValueRefVisibility));
			OnPropertyChanged(nameof(Value2RefVisibility));
		}
		#endregion

		public MappingNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }

		public MappingNode(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			ListSource = new List<EnumDescriptor>();
			ListDeviceRef = new ObservableCollection<Device>();
			ListDeviceValueRef = new ObservableCollection<ParameterAddress>();
			
			// MX and ST attributes get all three sources and start as VALUE_REF; any other
			// constraint offers only VALUE and starts with it.
			if (fc == TypeFunctionalConstrain.MX || fc == TypeFunctionalConstrain.ST)
			{
				ListSource.AddRange(ListMappingValueType.Where(m => m.EnumIndex == (int)ModelAttributeValueType.INTERNAL));
				ListSource.AddRange(ListMappingValueType.Where(m => m.EnumIndex == (int)ModelAttributeValueType.VALUE));
				ListSource.AddRange(ListMappingValueType.Where(m => m.EnumIndex == (int)ModelAttributeValueType.VALUE_REF));

				Source = ListSource.Where(m => m.EnumIndex == (int)ModelAttributeValueType.VALUE_REF).FirstOrDefault();
			}
			else
			{
				ListSource.AddRange(ListMappingValueType.Where(m => m.EnumIndex == (int)ModelAttributeValueType.VALUE));
				Source = ListSource.Where(m => m.EnumIndex == (int)ModelAttributeValueType.VALUE).FirstOrDefault();
			}
		}

		/// <summary>
		/// The order matters: the device list settles DeviceRef first, the parameter list is then
		/// built for that device, and the notifications are raised last.
		/// </summary>
		public void Update()
		{
			UpdateListDeviceRef();
			UpdateListDeviceValueRef();
			UpdateSource();
                }
	}
}

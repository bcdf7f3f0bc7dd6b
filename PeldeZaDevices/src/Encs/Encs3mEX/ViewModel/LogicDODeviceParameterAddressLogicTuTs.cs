/*
 * Backs a WPF settings panel for a parameter that ties two Ts selections, TsDevice and TsMustBe,
 * each with an invert flag, to an ON action and an OFF action. Each selection is made device
 * first: a Devices list filters the view model's devices by parameter type, setting the device
 * raises change notices for the matching parameter list, and the parameter is then picked from
 * that list. The ON and OFF actions each have an out-type index that switches their lists between
 * Tu parameters and Sp parameters, plus clamped table and RTU-address indexes. TsDevice and
 * TsMustBe are kept apart by clearing one when the other is set to the same value, and
 * CopySpecific replays another instance's values through the setters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Connection;
using PeldeZa.Devices.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
	/// <summary>
	/// Every list property is rebuilt from _viewModel.Devices each time it is read, so the setters
	/// only raise change notices and keep no cached lists.
	/// </summary>
	public class LogicDODeviceParameterAddressLogicTuTs : ParameterAddress
	{
		/// <summary>
		/// Visible for this type, so the view shows the settings this class backs.
		/// </summary>
		public override Visibility LogicalDOTuTsSettingsVisibility
		{
			get
			{
				return Visibility.Visible;
			}
		}
		
		#region TsDevice

		public string TsDeviceDescription
		{
			get { return Localization.TuState; }
		}

		public string TsDeviceToolTip
		{
			get { return TsDeviceDescription; }
		}

		public List<Device> ListTsDeviceDevices
		{
			get
			{
				// Keeps each device with at least one Ts parameter, then drops ParentDevice when
				// this is its only Ts parameter, because this is later removed from the parameter
				// list and nothing would be left to pick. Example: a ParentDevice whose Ts
				// parameters are {this} is removed; with {this, A} it stays so that A can be
				// chosen.
				var list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList();
				if(list?.IndexOf(ParentDevice) >= 0 && ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x => x != this) == 0)
				{
					list.Remove(ParentDevice);
				}

				return list;
			}
		}

		private Device _tsDeviceDevice;
		public Device TsDeviceDevice
		{
			get
			{
				return _tsDeviceDevice;
			}
			set
			{
				// Changing the device does not clear TsDevice; the notices only make the view read
				// ListTsDevice and TsDevice again.
				_tsDeviceDevice = value;

				OnPropertyChanged("ListTsDevice");

				OnPropertyChanged("TsDevice");
			}
		}

		public List<ParameterAddress> ListTsDevice
		{
			get
			{
				// Null when no device is chosen. This is taken out of the copy so a parameter
				// cannot select itself; the Count check keeps Remove from running when this is not
				// in the list.
				var listParameter = TsDeviceDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
				if(listParameter != null && listParameter.Count(x => x == this) > 0)
				{
					listParameter.Remove(this);
				}

				return listParameter;
			}
		}

		private ParameterAddress _tsDevice;
		public ParameterAddress TsDevice
		{
			get { return _tsDevice; }
			set
			{
				_tsDevice = value;

				// TsDevice and TsMustBe must differ: picking the parameter TsMustBe already holds
				// clears it through the field rather than the setter, so the two setters do not
				// call each other, and both names are raised so the view drops the cleared choice.
				if(TsMustBe == value)
				{
					_tsMustBe = null;
				}

				OnPropertyChanged("TsDevice");
				OnPropertyChanged("TsMustBe");
			}
		}

		#endregion

		#region InvertTsDevice

		public string InvertTsDeviceDescription
		{
			get { return Localization.Invert; }
		}

		public string InvertTsDeviceToolTip
		{
			get { return InvertTsDeviceDescription; }
		}

		public bool InvertTsDevice { get; set; }

		#endregion

		#region TsMustBe

		public string TsMustBeDescription
		{
			get { return Localization.ControlSignal; }
		}

		public string TsMustBeToolTip
		{
			get { return TsMustBeDescription; }
		}

		public List<Device> ListTsMustBeDevices
		{
			get
			{
				// Same filter as ListTsDeviceDevices, so both Ts selections offer the same
				// devices.
				var list =_viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0).ToList();
				if(list?.IndexOf(ParentDevice) >= 0 && ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Count(x => x != this) == 0)
				{
					list.Remove(ParentDevice);
				}

				return list;
			}
		}

		private Device _tsMustBeDevice;
		public Device TsMustBeDevice
		{
			get
			{
				return _tsMustBeDevice;
			}
			set
			{
				_tsMustBeDevice = value;

				OnPropertyChanged("ListTsMustBe");

				OnPropertyChanged("TsMustBe");
			}
		}

		public List<ParameterAddress> ListTsMustBe
		{
			get
			{
				// Same rule as ListTsDevice: the chosen device's Ts parameters without this, or
				// null when no device is chosen.
				var listParameter = TsMustBeDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
				if(listParameter != null && listParameter.Count(x => x == this) > 0)
				{
					listParameter.Remove(this);
				}

				return listParameter;
			}
		}

		private ParameterAddress _tsMustBe;
		public ParameterAddress TsMustBe
		{
			get { return _tsMustBe; }
			set
			{
				_tsMustBe = value;

				// Mirror of the TsDevice setter: choosing the parameter TsDevice holds clears
				// _tsDevice.
				if(TsDevice == value)
				{
					_tsDevice = null;
				}

				OnPropertyChanged("TsDevice");
				OnPropertyChanged("TsMustBe");
			}
		}

		#endregion

		#region InvertTsMustBe

		public string InvertTsMustBeDescription
		{
			get { return Localization.Invert; }
		}

		public string InvertTsMustBeToolTip
		{
			get { return InvertTsMustBeDescription; }
		}

		public bool InvertTsMustBe { get; set; }

		#endregion

		#region TuTable

		public string TuTableDescription
		{
			get { return Localization.TuType; }
		}

		public string TuTableToolTip
		{
			get { return TuTableDescription; }
		}

		public ObservableCollection<string> ListTuTable { get; set; }

		#endregion

		#region AddressRtuTable

		public string AddressRtuTableDescription
		{
			get { return Localization.AddressingTable; }
		}

		public string AddressRtuTableToolTip
		{
			get { return AddressRtuTableDescription; }
		}

		public ObservableCollection<string> ListAddressRtuTable { get; set; }

		#endregion

		#region UseTuOn

		private bool _useTuOn { get; set; }
		public bool UseTuOn
		{
			get { return _useTuOn; }
			set
			{
				_useTuOn = value;

				OnPropertyChanged("UseTuOn");
			}
		}

		#endregion

		/// <summary>
		/// The order of each list fixes the meaning of the indexes bound to it: out-type 0 is the
		/// Tu entry and 1 is WriteToRegister, table 0 is ON and 1 is OFF, and RTU table 0 and 1 are
		/// the two address entries.
		/// </summary>
		public LogicDODeviceParameterAddressLogicTuTs(string name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel viewModel) : base(name, parameterType, device, viewModel)
		{
			ListOutType = new ObservableCollection<string>();
			ListOutType.Add(Localization.Tu);
			ListOutType.Add(Localization.WriteToRegister);

			ListTuTable = new ObservableCollection<string>();
			ListTuTable.Add("ON");
			ListTuTable.Add("OFF");

			ListAddressRtuTable = new ObservableCollection<string>();
			ListAddressRtuTable.Add("Address RTU 1");
			ListAddressRtuTable.Add("Address RTU 2");
		}

		#region OutType

		public string OutTypeDescription
		{
			get { return Localization.CommandType; }
		}

		public string OutTypeToolTip
		{
			get { return OutTypeDescription; }
		}

		public ObservableCollection<string> ListOutType { get; set; }

		private byte _tuOnoutTypeIndex { get; set; }
		public byte TuOnOutTypeIndex
		{
			get
			{
				return _tuOnoutTypeIndex;
			}
			set
			{
				// Clamps to the two ListOutType entries: 0 and 1 stay as they are, and any value
				// of 2 or more, e.g. 7, becomes 1.
				_tuOnoutTypeIndex = (byte)(value >= 2 ? 1 : value);

				UpdateTuOnOutTypeIndex();
			}
		}

		/// <summary>
		/// Raises every property that depends on TuOnOutTypeIndex, that is the table visibility,
		/// both lists, both selections and the invert availability; being public, it can refresh
		/// these bindings without setting the index.
		/// </summary>
		public void UpdateTuOnOutTypeIndex()
		{
			OnPropertyChanged("TuOnOutTypeIndex");
			OnPropertyChanged("TuOnTableVisibility");
			OnPropertyChanged("ListTuOnDevices");
			OnPropertyChanged("TuOnDevice");
			OnPropertyChanged("ListTuOn");
			OnPropertyChanged("TuOn");
			OnPropertyChanged("InvertTuOn_IsAvailable");
		}

		#endregion

		#region TuOnTableVisibility

		public Visibility TuOnTableVisibility
		{
			get
			{
				// The ON/OFF table only applies to out-type 0, so it is collapsed for any other
				// index.
				if(TuOnOutTypeIndex == 0)
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}
		}

		#endregion

		#region TuOnTableIndex

		private byte _tuOnTableIndex { get; set; }
		public byte TuOnTableIndex
		{
			get
			{
				return _tuOnTableIndex;
			}
			set
			{
				// Same clamp as the out type; ListTuOn and TuOn are raised because ListTuOn picks
				// its entries by this index.
				_tuOnTableIndex = (byte)(value >= 2 ? 1 : value);

				OnPropertyChanged("TuOnTableIndex");
				OnPropertyChanged("ListTuOn");
				OnPropertyChanged("TuOn");
			}
		}

		#endregion

		#region TuOnAddressRtuTableIndex

		private byte _tuOnAddressRtuTableIndex { get; set; }
		public byte TuOnAddressRtuTableIndex
		{
			get
			{
				return _tuOnAddressRtuTableIndex;
			}
			set
			{
				// Same clamp; only its own name is raised because no list depends on this index.
				_tuOnAddressRtuTableIndex = (byte)(value >= 2 ? 1 : value);

				OnPropertyChanged("TuOnAddressRtuTableIndex");
			}
		}

		#endregion

		#region TuOn

		public string TuOnDescription
		{
			get { return Localization.Address; }
		}

		public string TuOnToolTip
		{
			get { return TuOnDescription; }
		}

		public List<Device> ListTuOnDevices
		{
			get
			{
				// Out-type 0 offers devices with Tu parameters; any other value, which after the
				// clamp can only be 1, offers devices with Sp parameters.
				if(TuOnOutTypeIndex == 0)
				{
					return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0).ToList();
				}

				return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0).ToList();
			}
		}

		private Device _tuOnDevice;
		public Device TuOnDevice
		{
			get
			{
				return _tuOnDevice;
			}
			set
			{
				// TuOn is not cleared here; the view only reads ListTuOn and TuOn again.
				_tuOnDevice = value;

				OnPropertyChanged("ListTuOn");

				OnPropertyChanged("TuOn");
			}
		}

		public List<ParameterAddress> ListTuOn
		{
			get
			{
				if(TuOnOutTypeIndex == 0)
				{
					// Each Tu parameter is cast to ParameterAddressTuDouble and its ListTu entry
					// at TuOnTableIndex is taken, so table index 0 yields the ON entry of every
					// double and 1 the OFF entry; a Tu parameter of any other type makes the cast
					// throw. Null when no device is chosen.
					return TuOnDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOnTableIndex]).Select<ParameterAddressTu, ParameterAddress>(p => p).ToList();
				}

				// For out-type 1 the device's Sp parameters are listed as they are.
				return TuOnDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
			}
		}

		private ParameterAddress _tuOn;
		public ParameterAddress TuOn
		{
			get { return _tuOn; }
			set
			{
				_tuOn = value;

				OnPropertyChanged("TuOn");
			}
		}

		#endregion

		#region InvertTuOn

		public bool InvertTuOn_IsAvailable
		{
			get
			{
				// True only at out-type 0, so the invert option is offered only with the Tu list.
				return TuOnOutTypeIndex < 1;
			}
		}

		public string InvertTuOnDescription
		{
			get { return Localization.Invert; }
		}

		public string InvertTuOnToolTip
		{
			get { return InvertTuOnDescription; }
		}

		public bool InvertTuOn { get; set; }

		#endregion

		#region UseTuOff

		private bool _useTuOff { get; set; }
		public bool UseTuOff
		{
			get { return _useTuOff; }
			set
			{
				_useTuOff = value;

				OnPropertyChanged("UseTuOff");
			}
		}

		#endregion

		#region OutType

		private byte _tuOffoutTypeIndex { get; set; }
		public byte TuOffOutTypeIndex
		{
			get
			{
				return _tuOffoutTypeIndex;
			}
			set
			{
				// Same clamp and notices as the ON side; the OFF action uses the same ListOutType
				// entries.
				_tuOffoutTypeIndex = (byte)(value >= 2 ? 1 : value);

				UpdateTuOffOutTypeIndex();
			}
		}

		public void UpdateTuOffOutTypeIndex()
		{
			OnPropertyChanged("TuOffOutTypeIndex");
			OnPropertyChanged("TuOffTableVisibility");
			OnPropertyChanged("ListTuOffDevices");
			OnPropertyChanged("TuOffDevice");
			OnPropertyChanged("ListTuOff");
			OnPropertyChanged("TuOff");
			OnPropertyChanged("InvertTuOff_IsAvailable");
		}

		#endregion

		#region TuOffTableVisibility

		public Visibility TuOffTableVisibility
		{
			get
			{
				// Shown only at out-type 0, as on the ON side.
				if(TuOffOutTypeIndex == 0)
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}
		}

		#endregion

		#region TuOffTableIndex

		private byte _tuOffTableIndex { get; set; }
		public byte TuOffTableIndex
		{
			get
			{
				return _tuOffTableIndex;
			}
			set
			{
				// Raises ListTuOff and TuOff because ListTuOff picks each double's entry by this
				// index.
				_tuOffTableIndex = (byte)(value >= 2 ? 1 : value);

				OnPropertyChanged("TuOffTableIndex");
				OnPropertyChanged("ListTuOff");
				OnPropertyChanged("TuOff");
			}
		}

		#endregion

		#region TuOffAddressRtuTableIndex

		private byte _tuOffAddressRtuTableIndex { get; set; }
		public byte TuOffAddressRtuTableIndex
		{
			get
			{
				return _tuOffAddressRtuTableIndex;
			}
			set
			{
				_tuOffAddressRtuTableIndex = (byte)(value >= 2 ? 1 : value);

				OnPropertyChanged("TuOffAddressRtuTableIndex");
			}
		}

		#endregion

		#region TuOff

		public string TuOffDescription
		{
			get { return Localization.Address; }
		}

		public string TuOffToolTip
		{
			get { return TuOffDescription; }
		}

		public List<Device> ListTuOffDevices
		{
			get
			{
				// Out-type 0 offers devices with Tu parameters, 1 devices with Sp parameters.
				if(TuOffOutTypeIndex == 0)
				{
					return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0).ToList();
				}

				return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList().Count > 0).ToList();
			}
		}

		private Device _tuOffDevice;
		public Device TuOffDevice
		{
			get
			{
				return _tuOffDevice;
			}
			set
			{
				_tuOffDevice = value;

				OnPropertyChanged("ListTuOff");

				OnPropertyChanged("TuOff");
			}
		}

		public List<ParameterAddress> ListTuOff
		{
			get
			{
				if(TuOffOutTypeIndex == 0)
				{
					// Same cast and pick as ListTuOn, using TuOffTableIndex: 0 takes each double's
					// ON entry, 1 its OFF entry.
					return TuOffDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Select(t => ((ParameterAddressTuDouble)t).ListTu[TuOffTableIndex]).Select<ParameterAddressTu, ParameterAddress>(p => p).ToList();
				}

				return TuOffDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Sp).ToList();
			}
		}

		private ParameterAddress _tuOff;
		public ParameterAddress TuOff
		{
			get { return _tuOff; }
			set
			{
				_tuOff = value;

				OnPropertyChanged("TuOff");
			}
		}

		#endregion

		#region InvertTuOff

		public bool InvertTuOff_IsAvailable
		{
			get
			{
				// True only at out-type 0, matching the ON side.
				return TuOffOutTypeIndex < 1;
			}
		}

		public string InvertTuOffDescription
		{
			get { return Localization.Invert; }
		}

		public string InvertTuOffToolTip
		{
			get { return InvertTuOffDescription; }
		}

		public bool InvertTuOff { get; set; }

		#endregion

		/// <summary>
		/// Values are copied through the setters so the clamps and change notices run. Each device
		/// is set before its parameter, and each out-type and table index before the device and
		/// parameter, so the view reads lists built for the copied type. TsMustBe is set after
		/// TsDevice because its setter clears _tsDevice when both hold the same parameter.
		/// </summary>
		public override void CopySpecific(ParameterAddress parameter)
		{
			var p = parameter as LogicDODeviceParameterAddressLogicTuTs;
			TsDeviceDevice = p.TsDeviceDevice;
			TsDevice = p.TsDevice;
			InvertTsDevice = p.InvertTsDevice;
			TsMustBeDevice = p.TsMustBeDevice;
			InvertTsMustBe = p.InvertTsMustBe;
			TsMustBe = p.TsMustBe;
			UseTuOn = p.UseTuOn;
			TuOnOutTypeIndex = p.TuOnOutTypeIndex;
			TuOnTableIndex = p.TuOnTableIndex;
			TuOnAddressRtuTableIndex = p.TuOnAddressRtuTableIndex;
			TuOnDevice = p.TuOnDevice;
			TuOn = p.TuOn;
			InvertTuOn = p.InvertTuOn;
			UseTuOff = p.UseTuOff;
			TuOffOutTypeIndex = p.TuOffOutTypeIndex;
			TuOffTableIndex = p.TuOffTableIndex;
			TuOffAddressRtuTableIndex = p.TuOffAddressRtuTableIndex;
			TuOffDevice = p.TuOffDevice;
			TuOff = p.TuOff;
			InvertTuOff = p.InvertTuOff;
		}
	}
}

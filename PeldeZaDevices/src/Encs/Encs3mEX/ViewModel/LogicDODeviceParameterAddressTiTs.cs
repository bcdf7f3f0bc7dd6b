/*
 * Backs a WPF settings panel for a parameter that compares a chosen Ti value against thresholds.
 * The Ti is picked device first: ListTiDevices offers devices with at least one Ti parameter in
 * use, setting TiDevice raises ListTi, and Ti is chosen from that list. ModeIndex selects one of
 * four ListMode conditions and switches the threshold labels and the upper-threshold field, while
 * the Ti's Group and ValueTypeIndex decide whether the value settings and the sign choice are
 * shown. CopySpecific replays another instance's values through the setters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Connection;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mEX;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
	public class LogicDODeviceParameterAddressTiTs : ParameterAddress
	{
		public override Visibility LogicalDOTuTsSettingsVisibility
		{
			get
			{
				return Visibility.Visible;
			}
		}
		
		#region TiDevice

		public string TiDescription
		{
			get { return Localization.Parameter; }
		}

		public string TiToolTip
		{
			get { return TiDescription; }
		}

		public List<Device> ListTiDevices
		{
			get
			{
				// Only parameters with IsUse set count, so a device whose Ti parameters are all
				// unused is left out.
				return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Count(x => x.IsUse) > 0).ToList();
			}
		}

		private Device _tiDevice;
		public Device TiDevice
		{
			get
			{
				return _tiDevice;
			}
			set
			{
				_tiDevice = value;

				OnPropertyChanged("ListTi");

				OnPropertyChanged("Ti");
			}
		}

		public List<ParameterAddress> ListTi
		{
			get
			{
				// Null when no device is chosen; unused Ti parameters are skipped, matching the
				// device filter.
				return TiDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(x => x.IsUse).ToList();
			}
		}

		private ParameterAddress _ti;
		public ParameterAddress Ti
		{
			get { return _ti; }
			set
			{
				_ti = value;

				UpdateTi();
			}
		}

		/// <summary>
		/// Raises the visibilities that depend on Ti through ParameterSettingsAvailability.
		/// </summary>
		public void UpdateTi()
		{
			OnPropertyChanged("Ti");
			OnPropertyChanged("ParameterSettingsVisibility");
			OnPropertyChanged("SignVisibility");
		}

		public bool ParameterSettingsAvailability
		{
			get
			{
				// True when no Ti is chosen, when its Group is null, or when the group's Name is
				// "-"; a Ti in any other named group hides the settings.
				return !(Ti?.Group != null && Ti?.Group.Name != "-");
			}
		}

		public Visibility ParameterSettingsVisibility
		{
			get
			{
				if(!ParameterSettingsAvailability)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility SignVisibility
		{
			get
			{
				// The sign choice is shown only when the settings are available and ValueTypeIndex
				// is 0, the "long" entry of ListValueType.
				if(!ParameterSettingsAvailability || ValueTypeIndex != 0)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public List<string> ListSign { get; set; }
		public int SignIndex { get; set; }
		public List<string> ListValueType { get; set; }
		private int _valueTypeIndex;
		public int ValueTypeIndex
		{
			get
			{
				return _valueTypeIndex;
			}
			set
			{
				_valueTypeIndex = value;

				UpdateValueType();
			}
		}

		public void UpdateValueType()
		{
			OnPropertyChanged("ValueTypeIndex");
			OnPropertyChanged("SignVisibility");
		}

		public string ModeDescription
		{
			get { return Localization.Condition; }
		}

		public string ModeTypeToolTip
		{
			get { return ModeDescription; }
		}

		public List<string> ListMode { get; set; }

		private byte _modeIndex { get; set; }
		public byte ModeIndex
		{
			get
			{
				return _modeIndex;
			}
			set
			{
				// Clamps to the four ListMode entries: 0 to 3 stay as they are, and any larger
				// value, e.g. 9, becomes 3.
				_modeIndex = (byte)(value >= 4 ? 3 : value);

				UpdateModeIndex();
			}
		}

		/// <summary>
		/// Raises the threshold label, its tooltip and the upper-threshold visibility, which all
		/// follow ModeIndex.
		/// </summary>
		public void UpdateModeIndex()
		{
			OnPropertyChanged("ModeIndex");

			OnPropertyChanged("ThersholdDescription");
			OnPropertyChanged("ThersholdToolTip");
			OnPropertyChanged("ThersholdHiVisibility");
		}

		#endregion

		#region ThersholdHi

		public Visibility ThersholdHiVisibility
		{
			get
			{
				// Modes 2 and 3, the OutOfRange and RangeEntry entries, show the upper threshold;
				// modes 0 and 1 use the single threshold.
				if(ModeIndex >= 2)
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}
		}

		public string ThersholdHiDescription
		{
			get { return Localization.UpperThreshold; }
		}

		public string ThersholdHiToolTip
		{
			get { return ThersholdHiDescription; }
		}

		public float thersholdHi;

		public float ThersholdHi
		{
			get { return thersholdHi; }
			set
			{
				thersholdHi = value;
			}
		}

		public string ThersholdHiString
		{
			get
			{
				// float.ToString() formats the value with the current culture.
				return ThersholdHi.ToString();
			}
			set
			{
				ThersholdHi = InputValueValidator.ConvertToFloatValid(value, ThersholdHi);
			}
		}

		#endregion

		#region Thershold

		public string ThersholdDescription
		{
			get
			{
				// In the same modes 2 and 3, the single threshold is labelled as the lower
				// threshold of the pair.
				if(ModeIndex >= 2)
				{
					return Localization.LowerThreshold;
				}

				return Localization.Threshold;
			}
		}

		public string ThersholdToolTip
		{
			get { return ThersholdDescription; }
		}

		public float thershold;

		public float Thershold
		{
			get { return thershold; }
			set
			{
				thershold = value;
			}
		}

		public string ThersholdString
		{
			get
			{
				return Thershold.ToString();
			}
			set
			{
				Thershold = InputValueValidator.ConvertToFloatValid(value, Thershold);
			}
		}

		#endregion

		#region Module

		public string ModuleDescription
		{
			get { return Localization.IgnoreSign; }
		}

		public string ModuleToolTip
		{
			get { return ModuleDescription; }
		}

		public bool Module { get; set; }

		#endregion

		#region Histeresis

		public string HisteresisDescription
		{
			get { return Localization.Hysteresis; }
		}

		public string HisteresisToolTip
		{
			get { return HisteresisDescription; }
		}

		public float histeresis;
		public float Histeresis
		{
			get { return histeresis; }
			set
			{
				histeresis = value;
			}
		}

		public string HisteresisString
		{
			get
			{
				return Histeresis.ToString();
			}
			set
			{
				Histeresis = InputValueValidator.ConvertToFloatValid(value, Histeresis);
			}
		}

		#endregion

		public LogicDODeviceParameterAddressTiTs(string name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel viewModel) : base(name, parameterType, device, viewModel)
		{
			// List order fixes the meaning of each index: ListMode entries 0 to 3 for ModeIndex,
			// ListSign for SignIndex, and ListValueType, where 0 is "long" and 1 is "float".
			ListMode = new List<string>() {Localization.ValueLowerThreshold, Localization.ValueOverThreshold, Localization.OutOfRange, Localization.RangeEntry};
			ListSign = new List<string>() {Localization.unsigned, Localization.signed};
			ListValueType = new List<string>() { "long", "float"};
		}

		/// <summary>
		/// TiDevice is set before Ti so the view reads ListTi again first. Ti, ValueTypeIndex and
		/// ModeIndex go through setters that clamp or raise visibility notices, while the
		/// thresholds, Module and hysteresis are plain assignments that raise none.
		/// </summary>
		public override void CopySpecific(ParameterAddress parameter)
		{
			var p = parameter as LogicDODeviceParameterAddressTiTs;
			TiDevice = p.TiDevice;
			Ti = p.Ti;
			SignIndex = p.SignIndex;
			ValueTypeIndex = p.ValueTypeIndex;
			ModeIndex = p.ModeIndex;
			Thershold = p.Thershold;
			ThersholdHi = p.ThersholdHi;
			Module = p.Module;
			Histeresis = p.Histeresis;
		}
	}
}

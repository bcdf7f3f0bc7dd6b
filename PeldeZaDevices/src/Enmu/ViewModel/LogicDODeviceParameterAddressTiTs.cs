/*
 * Holds the settings for a logic parameter that checks an in-use Ti parameter of some device
 * against a threshold condition. The Ti choice is a cascade from ListTiDevices to TiDevice to
 * ListTi to Ti. The chosen Ti decides whether the value-format settings apply: they are hidden
 * when Ti belongs to a group not named "-". ModeIndex picks one of four conditions, and the two
 * range modes add an upper threshold. Numeric fields are edited through string wrappers that hand
 * parsing to InputValueValidator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class LogicDODeviceParameterAddressTiTs : ParameterAddress
    {
        /// <summary>
        /// ListMode has four entries, so ModeIndex is clamped to 0..3, and indices 2 and 3 are the
        /// two-threshold modes. ListValueType index 0 is long and index 1 is float; the sign choice
        /// appears only for long.
        /// </summary>
        public LogicDODeviceParameterAddressTiTs(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel) :
            base(name, parameterType, device, viewModel)
        {
            #region LogicLevel
            ListMode = new List<string>()
            {
                Properties.Localization.ValueLowerThreshold,
                Properties.Localization.ValueOverThreshold,
                Properties.Localization.OutOfRange,
                Properties.Localization.RangeEntry
            };
            ListSign = new List<string>() { Properties.Localization.unsigned, Properties.Localization.signed };
            ListValueType = new List<string>() { "long", "float" };
            #endregion LogicLevel
        }

        public override Visibility LogicalDOTuTsSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public string TiDescription
        {
            get
            {
                return Properties.Localization.Parameter;
            }
        }

        public string TiToolTip
        {
            get
            {
                return TiDescription;
            }
        }

        /// <summary>
        /// Devices with at least one Ti parameter whose IsUse is set; a new list is built on every
        /// read.
        /// </summary>
        public List<Device> ListTiDevices
        {
            get
            {
                return _viewModel.Devices.ListDevices.Where(
                    d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti && p.IsUse).Count() > 0)?.ToList();
            }
        }

        private Device _tiDevice;
        /// <summary>
        /// Refreshes ListTi and Ti; _ti is left as it was.
        /// </summary>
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

        /// <summary>
        /// Null while no TiDevice is chosen.
        /// </summary>
        public List<ParameterAddress> ListTi
        {
            get
            {
                return TiDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti && p.IsUse)?.ToList();
            }
        }

        private ParameterAddress _ti;
        public ParameterAddress Ti
        {
            get
            {
                return _ti;
            }

            set
            {
                _ti = value;
                UpdateTi();
            }
        }

        /// <summary>
        /// Raises Ti and the two visibilities that depend on it through
        /// ParameterSettingsAvailability; being public, it lets callers refresh without reassigning
        /// Ti.
        /// </summary>
        public void UpdateTi()
        {
            OnPropertyChanged("Ti");
            OnPropertyChanged("ParameterSettingsVisibility");
            OnPropertyChanged("SignVisibility");
        }

        /// <summary>
        /// False only when Ti has a Group whose Name is not "-". With no Ti, no group, or the "-"
        /// group, the settings are editable: Ti in group "-" gives true, and Ti in any other named
        /// group gives false.
        /// </summary>
        public bool ParameterSettingsAvailability
        {
            get
            {
                if (Ti?.Group != null)
                {
                    if (Ti?.Group.Name != "-")
                    {
                        return false;
                    }
                    
                }

                return true;
            }
        }

        public Visibility ParameterSettingsVisibility
        {
            get
            {
                if (ParameterSettingsAvailability == false)
                {
                    return Visibility.Collapsed;
                }
                
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Shown only when settings are available and the value type is long (index 0); a float
        /// value has no sign choice.
        /// </summary>
        public Visibility SignVisibility
        {
            get
            {
                if (ParameterSettingsAvailability == true && ValueTypeIndex == 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public List<string> ListSign { get; set; }
        /// <summary>
        /// Index into ListSign; plain auto-property without clamping or notification.
        /// </summary>
        public int SignIndex { get; set; }

        public List<string> ListValueType { get; set; }
        private int _valueTypeIndex;
        /// <summary>
        /// Not clamped, unlike ModeIndex; each set re-raises SignVisibility through
        /// UpdateValueType.
        /// </summary>
        public int ValueTypeIndex
        {
            get { return _valueTypeIndex; }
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
            get
            {
                return Properties.Localization.Condition;
            }
        }

        public string ModeTypeToolTip
        {
            get
            {
                return ModeDescription;
            }
        }

        public List<string> ListMode { get; set; }

        private byte _modeIndex { get; set; }
        /// <summary>
        /// Values of 4 or more become 3 (for example 9 → 3), keeping a valid ListMode index;
        /// UpdateModeIndex then refreshes the threshold labels and the upper-threshold visibility.
        /// </summary>
        public byte ModeIndex
        {
            get
            {
                return _modeIndex;
            }
            set
            {
                _modeIndex = (byte)((value >= 4) ? 3 : value);
                UpdateModeIndex();
            }
        }
        public void UpdateModeIndex()
        {
            OnPropertyChanged("ModeIndex");
            OnPropertyChanged("ThersholdDescription");
            OnPropertyChanged("ThersholdToolTip");
            OnPropertyChanged("ThersholdHiVisibility");
        }

        /// <summary>
        /// Only the range modes (2 and 3) use an upper threshold.
        /// </summary>
        public Visibility ThersholdHiVisibility
        {
            get
            {
                if (ModeIndex >= 2)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public string ThersholdHiDescription
        {
            get
            {
                return Properties.Localization.UpperThreshold;
            }
        }

        public string ThersholdHiToolTip
        {
            get
            {
                return ThersholdHiDescription;
            }
        }

        public float thersholdHi = 0;
        public float ThersholdHi
        {
            get
            {
                return thersholdHi;
            }
            set
            {
                thersholdHi = value;
            }
        }

        /// <summary>
        /// Text form for binding. Reads format the float with the current culture, and writes hand
        /// the text and the current value to InputValueValidator.ConvertToFloatValid; neither
        /// direction raises PropertyChanged.
        /// </summary>
        public string ThersholdHiString
        {
            get
            {
                return ThersholdHi.ToString();
            }
            set
            {
                ThersholdHi = PeldeZa.Encs.Common.InputValueValidator.ConvertToFloatValid(value, ThersholdHi);
            }
        }

        /// <summary>
        /// In the range modes this field is the lower bound; otherwise it is the single threshold.
        /// </summary>
        public string ThersholdDescription
        {
            get
            {
                if (ModeIndex >= 2)
                    return Properties.Localization.LowerThreshold;
                
                return Properties.Localization.Threshold;
            }
        }

        public string ThersholdToolTip
        {
            get
            {
                return ThersholdDescription;
            }
        }

        public float thershold = 0;
        public float Thershold
        {
            get
            {
                return thershold;
            }
            set
            {
                thershold = value;
            }
        }

        /// <summary>
        /// Same string wrapper as ThersholdHiString, for the lower or single threshold.
        /// </summary>
        public string ThersholdString
        {
            get
            {
                return Thershold.ToString();
            }
            set
            {
                Thershold = PeldeZa.Encs.Common.InputValueValidator.ConvertToFloatValid(value, Thershold);
            }
        }

        public string ModuleDescription
        {
            get
            {
                return Properties.Localization.IgnoreSign;
            }
        }

        public string ModuleToolTip
        {
            get
            {
                return ModuleDescription;
            }
        }

        public bool Module { get; set; }

        public string HisteresisDescription
        {
            get
            {
                return Properties.Localization.Hysteresis;
            }
        }

        public string HisteresisToolTip
        {
            get
            {
                return HisteresisDescription;
            }
        }

        public float histeresis = 0;
        public float Histeresis
        {
            get
            {
                return histeresis;
            }
            set
            {
                histeresis = value;
            }
        }

        /// <summary>
        /// Same string wrapper, for Histeresis.
        /// </summary>
        public string HisteresisString
        {
            get
            {
                return Histeresis.ToString();
            }
            set
            {
                Histeresis = PeldeZa.Encs.Common.InputValueValidator.ConvertToFloatValid(value, Histeresis);
            }
        }

        /// <summary>
        /// Requires an instance of this class, since the as cast otherwise leaves paramTi null and
        /// the first read throws. TiDevice is set before Ti so ListTi matches. ValueTypeIndex and
        /// ModeIndex go through their setters to refresh visibilities and labels, while the floats
        /// are copied directly, bypassing string parsing.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            var paramTi = parameter as LogicDODeviceParameterAddressTiTs;

            TiDevice = paramTi.TiDevice;
            Ti = paramTi.Ti;
            SignIndex = paramTi.SignIndex;
            ValueTypeIndex = paramTi.ValueTypeIndex;
            ModeIndex = paramTi.ModeIndex;
            Thershold = paramTi.Thershold;
            ThersholdHi = paramTi.ThersholdHi;
            Module = paramTi.Module;
            Histeresis = paramTi.Histeresis;
        }
    }
}

/*
 * Backs an editor for a logic discrete-output parameter driven by a threshold test on a Ti
 * parameter. The Ti choice is a cascade of device list, device, parameter list and parameter,
 * limited to Ti parameters with IsUse set. Picking a parameter or a value type refreshes the
 * visibility of the value settings and the sign choice. The mode index picks one of the four
 * ListMode conditions; the two higher modes show an upper threshold and relabel the other
 * threshold as lower. Thresholds and hysteresis are edited as strings parsed through
 * InputValueValidator.
 */
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class LogicDODeviceParameterAddressTiTs : ParameterAddressTs
    {
        public override Visibility LogicalDOTuTsSettingsVisibility => Visibility.Visible;

        #region Ti

        public string TiDescription { get => Localization.Parameter; }
        public string TiToolTip { get => TiDescription; }

        public List<Device> ListTiDevices
        {
            get
            {
                // A device is listed only if at least one of its Ti parameters has IsUse set.
                List<Device> list = _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Count(x => x.IsUse) > 0).ToList();
                return list;
            }
        }
        Device _tiDevice;
        public Device TiDevice
        {
            get => _tiDevice;
            set
            {
                _tiDevice = value;
                // Only notifies. The chosen Ti is kept, and ListTi rebuilds from the new device
                // when it is read.
                OnPropertyChanged("ListTi");
                OnPropertyChanged("Ti");
            }

        }

        public List<ParameterAddress> ListTi
        {
            get
            {
                var td = TiDevice;
                // Null when no device is chosen. Otherwise it holds only the device's Ti
                // parameters that have IsUse set.
                var plst = td?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(x => x.IsUse).ToList();
                return plst;
            }

        }
        ParameterAddress _ti;
        public ParameterAddress Ti
        {
            get => _ti;
            set
            {
                _ti = value;
                UpdateTi();
            }
        }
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
                // Settings are available unless the parameter belongs to a group whose name is not
                // "-". No Ti, no group, or a group named "-" all return true.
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

        public Visibility SignVisibility
        {
            get
            {
                // The sign choice shows only while settings are available and ValueTypeIndex is 0,
                // the "long" entry. The "float" entry hides it.
                if (ParameterSettingsAvailability == false || ValueTypeIndex != 0)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public List<string> ListSign { get; set; }
        public int SignIndex { get; set; }

        public List<string> ListValueType { get; set; }

        private int _valueTypeIndex { get; set; }
        public int ValueTypeIndex
        {
            get => _valueTypeIndex;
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

        #endregion

        #region Options

        public string ModeDescription { get => Localization.Condition; }
        public string ModeTypeToolTip { get => ModeDescription; }

        public List<string> ListMode { get; set; }

        private byte _modeIndex { get; set; }
        public byte ModeIndex
        {
            get => _modeIndex;
            set
            {
                // Clamped to 0..3, the four ListMode entries. Example: 9 becomes 3. The update
                // method then refreshes the threshold label and the upper-threshold visibility.
                _modeIndex = (byte)(value >= 4 ? 3 : value);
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

        public Visibility ThersholdHiVisibility
        {
            get
            {
                // Modes 2 and 3, the out-of-range and range-entry conditions, need an upper bound.
                if (ModeIndex >= 2)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public string ThersholdHiDescription { get => Localization.UpperThreshold; }
        public string ThersholdHiToolTip { get => ThersholdHiDescription; }
        public float thersholdHi = 0;
        public float ThersholdHi { get => thersholdHi; set => thersholdHi = value; }
        public string ThersholdHiString
        {
            get => ThersholdHi.ToString();
            // Parsed by InputValueValidator, which also receives the current value. The getter
            // formats with float.ToString under the current culture.
            set => ThersholdHi = PeldeZa.Encs.Common.InputValueValidator.ConvertToFloatValid(value, ThersholdHi);
        }

        public string ThersholdDescription
        {
            get
            {
                // In the range modes this threshold acts as the lower bound, so its label changes
                // with ModeIndex.
                if (ModeIndex >= 2)
                {
                    return Localization.LowerThreshold;
                }
                return Localization.Threshold;
            }
        }
        public string ThersholdToolTip { get => ThersholdDescription; }
        public float thershold = 0;
        public float Thershold { get => thershold; set => thershold = value; }
        public string ThersholdString
        {
            get => Thershold.ToString();
            set => Thershold = PeldeZa.Encs.Common.InputValueValidator.ConvertToFloatValid(value, Thershold);
        }

        public string ModuleDescription { get => Localization.IgnoreSign; }
        public string ModuleToolTip { get => ModuleDescription; }
        public bool Module { get; set; }

        public string HisteresisDescription { get => Localization.Hysteresis; }
        public string HisteresisToolTip { get => HisteresisDescription; }
        public float histeresis = 0;
        public float Histeresis
        {
            get => histeresis;
            set => histeresis = value;
        }

        public string HisteresisString
        {
            get => Histeresis.ToString();
            set => Histeresis = PeldeZa.Encs.Common.InputValueValidator.ConvertToFloatValid(value, Histeresis);
        }

        #endregion

        public LogicDODeviceParameterAddressTiTs(string name, Device device, Encm3V5ViewModel viewModel) : base(name, device, viewModel)
        {
            ListMode = new List<string>() {
                Localization.ValueLowerThreshold,
                Localization.ValueOverThreshold,
                Localization.OutOfRange,
                Localization.RangeEntry
            };

            ListSign = new List<string>() { Localization.unsigned, Localization.signed };

            // Index 0 ("long") is the only value type for which SignVisibility shows the sign
            // choice.
            ListValueType = new List<string>() { "long", "float" };
        }




        /// <summary>
        /// Requires a LogicDODeviceParameterAddressTiTs source, or the as-cast gives null and the
        /// first read throws. TiDevice is set before Ti. ValueTypeIndex and ModeIndex go through
        /// their setters, so visibility notices fire and the mode is clamped. SignIndex, the
        /// thresholds, Module and Histeresis are plain assignments that raise no change notice.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            LogicDODeviceParameterAddressTiTs copy = parameter as LogicDODeviceParameterAddressTiTs;
            TiDevice = copy.TiDevice;
            Ti = copy.Ti;
            SignIndex = copy.SignIndex;
            ValueTypeIndex = copy.ValueTypeIndex;
            ModeIndex = copy.ModeIndex;
            Thershold = copy.Thershold;
            ThersholdHi = copy.ThersholdHi;
            Module = copy.Module;
            Histeresis = copy.Histeresis;
        }
    }
}

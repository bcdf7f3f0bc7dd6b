/*
 * Holds the editing state for a logical discrete output driven by a Ti measurement compared
 * against thresholds. A device is chosen first, which lists its Ti parameters flagged IsUse, and
 * then one Ti parameter. ModeIndex selects one of four conditions; the upper threshold is shown
 * only for the two range modes. Value type and sign settings are hidden when the chosen Ti belongs
 * to a named group. Threshold, upper threshold and hysteresis are entered as strings and converted
 * through InputValueValidator.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class LogicDODeviceParameterAddressTiTs : ParameterAddress
    {
        public LogicDODeviceParameterAddressTiTs(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel viewModel) :
            base(name, parameterType, device, viewModel)
        {
            // The list order fixes the meaning of the indexes: ModeIndex 0 and 1 are
            // single-threshold conditions and 2 and 3 are range conditions. ValueTypeIndex 0 is
            // long and 1 is float, and sign selection applies only to long.
            ListMode = new List<string>() { Localization.ValueLowerThreshold, Localization.ValueOverThreshold, Localization.OutOfRange, Localization.RangeEntry };
            ListSign = new List<string>() { Localization.unsigned, Localization.signed };
            ListValueType = new List<string>() { "long", "float" };
        }
        public override Visibility LogicalDOTuTsSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        #region Ti
        private Device _tiDevice;
        private ParameterAddress _ti;
        public string TiDescription
        {
            get { return Localization.Parameter; }
        }
        public string TiToolTip
        {
            get
            {
                return TiDescription;
            }
        }

        public List<Device> ListTiDevices
        {
            get
            {
                // The result holds devices with at least one Ti parameter that has IsUse set.
                return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(x=>x.IsUse).Count() > 0).ToList();
            }
        }
        public Device TiDevice
        {
            get
            {
                return _tiDevice;
            }
            set
            {
                // Changing the device refreshes ListTi and Ti, but the chosen Ti is kept until it
                // is set again.
                _tiDevice = value;
                OnPropertyChanged("ListTi");
                OnPropertyChanged("Ti");
            }
        }

        public List<ParameterAddress> ListTi
        {
            get
            {
                // The result is null when no device is chosen.
                return TiDevice?.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(x => x.IsUse).ToList();
            }
        }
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
        /// Обновление настроек при выборе параметра
        /// </summary>
        public void UpdateTi()
        {
            // SignVisibility is also notified, since it depends on the same group check.
            OnPropertyChanged("Ti");
            OnPropertyChanged("ParameterSettingsVisibility");
            OnPropertyChanged("SignVisibility");
        }

        /// <summary>
        /// Доступны ли настройки в зависимости от группы для параметра
        /// </summary>
        public bool ParameterSettingsAvailability
        {
            get
            {
                // This is true when no Ti is chosen, when it has no group, or when its group name
                // is "-". For example, a Ti in a group named "A" gives false and the settings are
                // hidden.
                return !(Ti?.Group != null && Ti?.Group.Name != "-");
            }
        }

        /// <summary>
        /// Видимость настроек, если параметр входит в группу скрываем
        /// </summary>
        public Visibility ParameterSettingsVisibility
        {
            get
            {
                if (ParameterSettingsAvailability)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility SignVisibility
        {
            get
            {
                // Sign is shown only when settings are available and the value type is long (index
                // 0). Choosing float (index 1) collapses it.
                if (!ParameterSettingsAvailability || ValueTypeIndex != 0)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        #endregion

        #region Signed
        public List<string> ListSign { get; set; }
        /// <summary>
        /// This is a plain auto-property with no notification and no range check.
        /// </summary>
        public int SignIndex { get; set; }
        #endregion Signed

        #region ValueType
        public List<string> ListValueType { get; set; }

        int _valueTypeIndex = 0;
        public int ValueTypeIndex
        {
            get
            {
                return _valueTypeIndex;
            }
            set
            {
                // Unlike ModeIndex, the value is stored without clamping before the dependent
                // properties are notified.
                _valueTypeIndex = value;
                UpdateValueType();
            }
        }
        #endregion ValueType


        public void UpdateValueType()
        {
            OnPropertyChanged("ValueTypeIndex");
            OnPropertyChanged("SignVisibility");
        }

        #region Mode
        public string ModeDescription
        {
            get { return Localization.Condition; }
        }
        public string ModeTypeToolTip
        {
            get
            {
                return ModeDescription;
            }
        }

        public List<string> ListMode { get; set; }

        byte _modeIndex { get; set; }
        public byte ModeIndex
        {
            get
            {
                return _modeIndex;
            }
            set
            {
                // The value is clamped to 0 through 3 to match the four ListMode entries; for
                // example, 7 is stored as 3.
                _modeIndex = value < 4 ? value : (byte)3;
                UpdateModeIndex();
            }
        }
        /// <summary>
        /// The threshold label and the upper threshold visibility both depend on the mode, so they
        /// are re-notified with it.
        /// </summary>
        public void UpdateModeIndex()
        {
            OnPropertyChanged("ModeIndex");
            OnPropertyChanged("ThersholdDescription");
            OnPropertyChanged("ThersholdToolTip");
            OnPropertyChanged("ThersholdHiVisibility");
        }
        #endregion Mode

        #region ThersholdHi
        public Visibility ThersholdHiVisibility
        {
            get
            {
                // Modes 0 and 1 use a single threshold, so the upper threshold is hidden. Modes 2
                // and 3 are ranges and show it.
                if(ModeIndex < 2)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        public string ThersholdHiDescription
        {
            get { return Localization.UpperThreshold; }
        }
        public string ThersholdHiToolTip
        {
            get
            {
                return ThersholdHiDescription;
            }
        }
        /// <summary>
        /// The public field and the property share one value, and setting either raises no
        /// notification.
        /// </summary>
        public float thersholdHi;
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
        public string ThersholdHiString
        {
            get
            {
                // float.ToString() formats the value with the current culture.
                return ThersholdHi.ToString();
            }
            set
            {
                // The text is converted by InputValueValidator.ConvertToFloatValid, which also
                // receives the current value, and the result replaces ThersholdHi.
                ThersholdHi = InputValueValidator.ConvertToFloatValid(value, ThersholdHi);
            }
        }
        #endregion ThersholdHi

        #region Thershold
        public string ThersholdDescription
        {
            get
            {
                // In the single-threshold modes this field is the threshold; in the range modes it
                // is the lower bound paired with ThersholdHi.
                if (ModeIndex < 2)
                {
                    return Localization.Threshold;
                }
                else
                {
                    return Localization.LowerThreshold;
                }
            }
        }
        public string ThersholdToolTip
        {
            get
            {
                return ThersholdDescription;
            }
        }

        public float thershold;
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
        public string ThersholdString
        {
            get
            {
                return Thershold.ToString();
            }
            set
            {
                // Conversion follows the same route as ThersholdHiString, with the current
                // Thershold passed along.
                Thershold = InputValueValidator.ConvertToFloatValid(value, Thershold);
            }
        }
        #endregion Thershold

        #region Module
        public string ModuleDescription
        {
            get { return Localization.IgnoreSign; }
        }
        public string ModuleToolTip
        {
            get
            {
                return ModuleDescription;
            }
        }
        public bool Module { get; set; }
        #endregion Module

        #region Histeresis
        public string HisteresisDescription
        {
            get { return Localization.Hysteresis; }
        }
        public string HisteresisToolTip
        {
            get
            {
                return HisteresisDescription;
            }
        }

        public float histeresis;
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
        public string HisteresisString
        {
            get
            {
                return Histeresis.ToString();
            }
            set
            {
                // Conversion follows the same route as the threshold strings, with the current
                // Histeresis passed along.
                Histeresis = InputValueValidator.ConvertToFloatValid(value, Histeresis);
            }
        }
        #endregion Histeresis

        /// <summary>
        /// The argument must be a LogicDODeviceParameterAddressTiTs, otherwise the first read fails
        /// on null. TiDevice is set before Ti so the list is rebuilt first. ValueTypeIndex and
        /// ModeIndex go through setters that notify, and ModeIndex is clamped. The float values are
        /// assigned through their properties, which raise no notifications.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            var logicDev = parameter as LogicDODeviceParameterAddressTiTs;

            TiDevice = logicDev.TiDevice;
            Ti = logicDev.Ti;

            SignIndex = logicDev.SignIndex;
            ValueTypeIndex = logicDev.ValueTypeIndex;

            ModeIndex = logicDev.ModeIndex;
            Thershold = logicDev.Thershold;
            ThersholdHi = logicDev.ThersholdHi;

            Module = logicDev.Module;

            Histeresis = logicDev.Histeresis;
        }
    }
}

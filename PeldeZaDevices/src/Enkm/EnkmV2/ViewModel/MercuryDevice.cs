/*
 * Describes the Mercury device for the EnkmV2 view model: the FT3 protocol, 20 parameters, and a
 * six-byte password with two editable forms. PasswordString shows the first six Password bytes as
 * code page 1251 text, and PasswordDigit shows them through a MercuryPassword object. Both setters
 * write the same bytes and notify both forms. PasswordEncodingAsci chooses which form is visible.
 * The constructor builds the list, calls Init, and then sets a default digit password.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using Parameter = PeldeZa.Properties.Localization;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    //====================================================================================
    // Устройство меркурий
    //====================================================================================
    public class MercuryDevice : Device
    {
        /// <summary>
        /// Starts false, so a new device is in HEX mode: the digit field is visible and the string
        /// field is collapsed.
        /// </summary>
        private bool _passwordEncodingAsci = false;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Mercury;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;
        public override Visibility AdditionalParametersVisibility => Visibility.Visible;
        public override Visibility EnableSynchVisibility => Visibility.Visible;
        public override Visibility PasswordVisibility => Visibility.Visible;
        public override Visibility PasswordEncodingVisibility => Visibility.Visible;

        public string PasswordEncodingAsciDescription => string.Format(Parameter.AsciiEncodingPassword);
        public string PasswordEncodingAsciToolTip => string.Format(Parameter.DevicePasswordEncodingAsciiPropertyFullDescription);

        public bool PasswordEncodingAsci
        {
            get => _passwordEncodingAsci;
            set
            {
                _passwordEncodingAsci = value;
                UpdatePasswordEncodingFormat();
            }
        }

        /// <summary>
        /// Raises changes for the flag and for the three properties computed from it. Bound views
        /// then re-read the format label and swap which password field shows.
        /// </summary>
        private void UpdatePasswordEncodingFormat()
        {
            OnPropertyChanged(nameof(PasswordEncodingAsci));
            OnPropertyChanged(nameof(PasswordEncodingFormat));
            OnPropertyChanged(nameof(PasswordStringVisibility));
            OnPropertyChanged(nameof(PasswordDigitVisibility));
        }

        public string PasswordEncodingFormat => PasswordEncodingAsci ? "ASCII" : "HEX";

        public string PasswordDescription => string.Format(Parameter.Password);
        public string PasswordToolTip => PasswordDescription;
        public override Visibility PasswordStringVisibility => PasswordEncodingAsci ? Visibility.Visible : Visibility.Collapsed;

        public string PasswordString
        {
            // Reads at most six bytes and stops at the first zero. For example, the bytes 61 62 63
            // 00 00 00 read back as "abc".
            get => Encoding.GetEncoding(1251).GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());

            set
            {
                // Code page 1251 uses one byte per character. Text longer than six characters is
                // cut to six, and shorter text is zero-padded, so "abc" writes 61 62 63 00 00 00.
                var bytes = Encoding.GetEncoding(1251).GetBytes(value).ToList();

                for (int i = 0; i < 6; ++i)
                    Password[i] = i < bytes.Count ? bytes[i] : (Byte)0;

                // Both forms read the same Password bytes, so both are notified.
                OnPropertyChanged(nameof(PasswordString));
                OnPropertyChanged(nameof(PasswordDigit));
            }
        }

        public override Visibility PasswordDigitVisibility => PasswordEncodingAsci ? Visibility.Collapsed : Visibility.Visible;

        private MercuryPassword _passwordDigit = new();
        public string PasswordDigit
        {
            get
            {
                // The cached object is rebuilt from the current bytes on every read, so it
                // reflects edits made through PasswordString.
                _passwordDigit = new MercuryPassword(Password.Take(6).ToArray());
                return _passwordDigit.PswString;
            }

            set
            {
                // Reuses the instance from the last read, or the initial one. It writes up to six
                // bytes of Psw and fills the rest with zeros.
                _passwordDigit.PswString = value;
                var bytes = _passwordDigit.Psw.ToList();

                for (int i = 0; i < 6; ++i)
                    Password[i] = i < bytes.Count ? bytes[i] : (Byte)0;

                OnPropertyChanged(nameof(PasswordString));
                OnPropertyChanged(nameof(PasswordDigit));
            }
        }

        public MercuryDevice(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // The 20 entries are 19 Ti measurements followed by one TsState. The Ti block holds
            // total and per-phase active and reactive power, phase voltages and currents,
            // frequency, and four energy counters.
            Parameters = new ObservableCollection<ParameterAddress>();

            Parameters.Add(new ParameterAddress(Parameter.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Parameter.TsState, ParameterTypeEnum.Ts, this, viewModel));

            Init();

            // Because this runs after Init, it is the last write to the first six Password bytes
            // during construction, and it shows in the HEX field.
            PasswordDigit = "1 1 1 1 1 1";
        }

        /// <summary>
        /// Raises a change for EnableSynchVisibility so that bindings re-read it. No other property
        /// is refreshed.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(EnableSynchVisibility));
        }
    }
}

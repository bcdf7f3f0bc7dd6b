/*
 * Models a Mercury meter for the Encs3mV2 view model, polled over FT3, including a six-byte
 * password kept in the first six bytes of the inherited Password buffer. The password can be
 * edited two ways. PasswordString reads and writes those bytes as code-page-1251 text.
 * PasswordDigit goes through a MercuryPassword object. Each setter rewrites all six bytes and
 * raises both properties, since they are two views of the same data. PasswordEncodingAsci only
 * picks which editor is visible. The constructor builds a parameter list whose optional groups
 * depend on Encs3mV2Features checks of the view model, then sets a default digit password.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class MercuryDevice : Device
    {
        /// <summary>
        /// Held only in this field, not in Password, and false by default, so the HEX/digit editor
        /// is shown first.
        /// </summary>
        private bool _passwordEncodingAsci;

        /// <summary>
        /// Reused by the PasswordDigit setter, so it must never be null. The constructor creates
        /// one, and each PasswordDigit read replaces it with a fresh instance built from the
        /// current bytes.
        /// </summary>
        private MercuryPassword _passwordDigit;

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Mercury; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        /// <summary>
        /// Computed from the view model, unlike the constant visibilities below, so UpdateVersion
        /// re-raises it.
        /// </summary>
        public override Visibility EnableSynchVisibility {
            get
            {
                return Encs3mV2Features.DeviceDisableSynchVisibility(_viewModel);
            }
        }

        public override Visibility PasswordVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility PasswordEncodingVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Setting this raises four notifications, because PasswordEncodingFormat and both editor
        /// visibilities are derived from it.
        /// </summary>
        public bool PasswordEncodingAsci
        {
            get
            {
                return this._passwordEncodingAsci;
            }
            set
            {
                this._passwordEncodingAsci = value;
                UpdatePasswordEncodingFormat();
            }
        }

        private void UpdatePasswordEncodingFormat()
        {
            this.OnPropertyChanged("PasswordEncodingAsci");
            this.OnPropertyChanged("PasswordEncodingFormat");
            this.OnPropertyChanged("PasswordStringVisibility");
            this.OnPropertyChanged("PasswordDigitVisibility");
        }

        public string PasswordEncodingFormat
        {
            get
            {
                return PasswordEncodingAsci ? "ASCII" : "HEX";
            }
        }

        /// <summary>
        /// Visible only in ASCII mode, the exact opposite of PasswordDigitVisibility, so exactly
        /// one editor is shown.
        /// </summary>
        public override Visibility PasswordStringVisibility
        {
            get
            {
                return PasswordEncodingAsci ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string PasswordString
        {
            get
            {
                // Takes at most six bytes and stops at the first zero byte. For example, bytes
                // 0x31 0x32 0x33 0 0 0 decode to "123". A zero in the first byte gives an empty
                // string.
                return Encoding.GetEncoding(1251).GetString(this.Password.Take(6).TakeWhile(x => x != 0).ToArray());
            }
            set
            {
                // A null value throws ArgumentNullException from GetBytes. Longer input is cut to
                // its first six encoded bytes, and shorter input is padded with zeros. For
                // example, "12" writes 0x31 0x32 0 0 0 0.
                var bytes = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                for (int i = 0; i < 6; ++i)
                {
                    if (i < bytes.Count)
                    {
                        this.Password[i] = bytes[i];
                    }
                    else
                    {
                        this.Password[i] = 0;
                    }
                }
                // PasswordDigit is raised too, because it is derived from the same six bytes.
                this.OnPropertyChanged("PasswordString");
                this.OnPropertyChanged("PasswordDigit");
            }
        }

        public override Visibility PasswordDigitVisibility
        {
            get
            {
                return PasswordEncodingAsci ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public string PasswordDigit
        {
            get
            {
                // Rebuilt from the current bytes on every read, so the cached object reflects any
                // change made through PasswordString.
                _passwordDigit = new MercuryPassword(this.Password.Take(6).ToArray());
                return _passwordDigit.PswString;
            }
            set
            {
                // The new text is applied to the cached MercuryPassword, and its Psw bytes are
                // copied back with the same six-byte truncate-or-zero-pad rule as PasswordString.
                _passwordDigit.PswString = value;
                var bytes = _passwordDigit.Psw.ToList();
                for (int i = 0; i < 6; ++i)
                {
                    if (i < bytes.Count)
                    {
                        this.Password[i] = bytes[i];
                    }
                    else
                    {
                        this.Password[i] = 0;
                    }
                }

                this.OnPropertyChanged("PasswordString");
                this.OnPropertyChanged("PasswordDigit");
            }
        }

        public MercuryDevice(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            _passwordDigit = new MercuryPassword();

            // The list is built once, so its shape is fixed for this instance. With no optional
            // group there are 20 entries, and with all three optional groups there are 29: the
            // state, 8 power rows, 4 apparent, 4 cos, 3 voltage, 3 current, frequency, 4 energy
            // and time.
            this.Parameters = new ObservableCollection<ParameterAddress>();
            this.Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));

            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            // Apparent power rows are added only when Encs3mV2Features allows them for this view
            // model. When they are absent, every later entry moves up four positions.
            if(Encs3mV2Features.DeviceMercuryDeviceSAvailabilityForDevice(viewModel)){
                this.Parameters.Add(new ParameterAddress(Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
                this.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
                this.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
                this.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            }

            // The power-factor group is optional in the same way. Its per-phase labels "cos a",
            // "cos b" and "cos c" are literal and not localized.
            if(Encs3mV2Features.DeviceMercuryDeviceCosAvailabilityForDevice(viewModel)){
                this.Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
                this.Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
                this.Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
                this.Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            }
            this.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));

            this.Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));

            this.Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            this.Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            // The time parameter, in seconds, is appended last and only when allowed, so it never
            // shifts the earlier entries.
            if (Encs3mV2Features.Device_MercuryDevice_TimeParameterAvailabilityForDevice(viewModel))
            {
                this.Parameters.Add(new ParameterAddress(Localization.Time + ", " + Localization.UnitSec, ParameterTypeEnum.Ti,
                    this, viewModel));
            }

            // Init runs before the default password is set, so the digit default is the last write
            // to the first six password bytes during construction.
            Init();
            // Goes through the PasswordDigit setter, which needs _passwordDigit created above, and
            // raises both password notifications.
            this.PasswordDigit = "1 1 1 1 1 1";
        }

        /// <summary>
        /// Only EnableSynchVisibility depends on the view model here, so it is the one property
        /// re-announced.
        /// </summary>
        public override void UpdateVersion()
        {
            this.OnPropertyChanged("EnableSynchVisibility");
        }
    }
}

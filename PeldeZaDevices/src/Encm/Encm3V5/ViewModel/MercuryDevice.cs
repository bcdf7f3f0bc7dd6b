/*
 * Describes a Mercury device polled over FT3: a fixed list of polling parameters plus a six-byte
 * password held in the first six bytes of the inherited Password array. The password has two
 * editable views, PasswordString (text in code page 1251) and PasswordDigit (through
 * MercuryPassword), and PasswordEncodingAsci decides which one is visible. Both setters rewrite
 * the same six bytes, zero-padding the rest, and raise change notifications for both views, so
 * either editor shows the current bytes. The constructor creates the MercuryPassword helper,
 * builds the parameter list, calls Init and finally seeds the password with "1 1 1 1 1 1" through
 * the digit setter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class MercuryDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Mercury; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public override Visibility EnableSynchVisibility
        {
            get { return Visibility.Visible; }
        }
        public override Visibility PasswordVisibility
        {
            get {return Visibility.Visible;}
        }

        public override Visibility PasswordEncodingVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Selects the password view; false, the default value of a bool field, means the HEX
        /// format and the digit editor.
        /// </summary>
        private bool _passwordEncodingAsci;
        public bool PasswordEncodingAsci
        {
            get { return _passwordEncodingAsci; }
            set
            {
                _passwordEncodingAsci = value;
                // Every change raises notifications for the flag, the format label and both editor
                // visibilities, since all four are computed from this field.
                UpdatePasswordEncodingFormat();
            }
        }
        
        private void UpdatePasswordEncodingFormat()
        {
            OnPropertyChanged("PasswordEncodingAsci");
            OnPropertyChanged("PasswordEncodingFormat");
            OnPropertyChanged("PasswordStringVisibility");
            OnPropertyChanged("PasswordDigitVisibility");
        }
        public string PasswordEncodingFormat             
        {
            get
            {
                return PasswordEncodingAsci ? "ASCII" : "HEX";
            }
        }
        /// <summary>
        /// PasswordStringVisibility and PasswordDigitVisibility are exact opposites, so exactly one
        /// password editor is shown at a time.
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
                // Code page 1251 is looked up on each read and write; getter and setter use the
                // same code page, so plain text round-trips through the bytes.
                var encoding = Encoding.GetEncoding(1251);
                // Only the first six bytes count, and decoding stops at the first zero byte; for
                // example bytes 41 42 00 43 44 45 read back as "AB", and the bytes after the zero
                // are ignored.
                return encoding.GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            }
            set
            {
                var encoding = Encoding.GetEncoding(1251);
                var bytes = encoding.GetBytes(value).ToList();
                // Exactly six bytes are always written: text shorter than six bytes is zero-padded
                // and longer text is cut to its first six bytes, so "abc" becomes 61 62 63 00 00
                // 00.
                for (int i = 0; i < 6; i++ )
                {
                    if (i < bytes.Count)
                        Password[i] = bytes[i];
                    else
                        Password[i] = 0;
                }
                // Both views are notified because they read the same six bytes.
                OnPropertyChanged("PasswordString");
                OnPropertyChanged("PasswordDigit");
            }
        }

        /// <summary>
        /// Holds the MercuryPassword used by the digit view; the getter replaces it on every read
        /// and the setter writes into whatever instance is current, so it must not be null when the
        /// setter runs.
        /// </summary>
        private MercuryPassword _passwordDigit;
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
                // Rebuilt from the current six bytes on each read, so the digit view reflects
                // edits made through PasswordString.
                _passwordDigit = new MercuryPassword(Password.Take(6).ToArray());
                return _passwordDigit.PswString;
            }
            set
            {
                // The text is handed to the cached instance, then its PasswordBytes are copied
                // into the first six bytes with the same zero-padding and truncation rule as
                // PasswordString.
                _passwordDigit.PswString = value;
                var bytes = _passwordDigit.PasswordBytes.ToList();
                for (int i = 0; i < 6; i++)
                {
                    if (i < bytes.Count)
                        Password[i] = bytes[i];
                    else
                        Password[i] = 0;
                }
                OnPropertyChanged("PasswordString");
                OnPropertyChanged("PasswordDigit");
            }
        }
        
        public MercuryDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // Must be assigned before the PasswordDigit assignment at the end of the constructor,
            // whose setter dereferences this field.
            _passwordDigit = new MercuryPassword();
            var version = viewModel.deviceInfo.version;
            Parameters = new ObservableCollection<ParameterAddress>();
            // One TsOprosa entry followed by 27 Ti entries in fixed order, so the list has 28
            // entries, or 29 with the optional time entry below.
            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            // The time entry is appended last, and only when Encm3V5Features allows it for this
            // view model.
            if (Encm3V5Features.Device_MercuryDevice_TimeParameterAvailabilityForDevice(viewModel))
                Parameters.Add(new ParameterAddress(Localization.Time + ", " + Localization.UnitSec, ParameterTypeEnum.Ti, this, viewModel));
            Init();
            // Seeds the password through the digit setter, which overwrites the first six bytes of
            // Password and notifies both password views.
            PasswordDigit = "1 1 1 1 1 1";
        }
        
        /// <summary>
        /// Only EnableSynchVisibility is re-announced; this class returns a constant Visible for
        /// it.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
        }
    }
}

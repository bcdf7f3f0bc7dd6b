/*
 * Defines an FT3-polled Mercury device with a six-byte password kept in the first six cells of the
 * inherited Password store. The same bytes can be edited in two ways: as text in code page 1251
 * (PasswordString) or in digit form through a MercuryPassword helper (PasswordDigit).
 * PasswordEncodingAsci only decides which editor is shown, and the stored bytes stay the same when
 * it changes. Each editor's setter rewrites all six bytes and raises notifications for both views,
 * so they stay in step. The constructor fills a fixed list of measurements and then sets a default
 * password through PasswordDigit.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using PeldeZa.Properties;
    using Localization = PeldeZa.Properties.Localization;

    public class MercuryDevice : Device
    {
        /// <summary>
        /// True selects the text (ASCII) editor and false selects the digit (HEX) editor; this
        /// field is not stored in Password.
        /// </summary>
        private bool _passwordEncodingAsci;
        /// <summary>
        /// Helper used to convert between the six password bytes and their digit string. It is
        /// rebuilt on every PasswordDigit read, and its setter writes into whichever instance was
        /// built last.
        /// </summary>
        private MercuryPassword _passwordDigit;

        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Mercury; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public override Visibility EnableSynchVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility PasswordVisibility { get { return Visibility.Visible; } }

        public override Visibility PasswordEncodingVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Changing the mode does not touch the password bytes. It only refreshes the format label
        /// and the two editor visibilities.
        /// </summary>
        public bool PasswordEncodingAsci
        {
            get{return _passwordEncodingAsci;}
            set
            {
                _passwordEncodingAsci = value;
                UpdatePasswordEncodingFormat();
            }
        }

        /// <summary>
        /// The format string and both editor visibilities are computed from PasswordEncodingAsci,
        /// so all of them are raised together with the flag itself.
        /// </summary>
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

        public override Visibility PasswordStringVisibility
        {
            get
            {
                return PasswordEncodingAsci ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Read: takes the first six bytes, stops at the first zero byte, and decodes the rest with
        /// code page 1251. For bytes 61 62 63 00 00 00 (hex) this gives "abc".
        /// </summary>
        public string PasswordString
        {
            get
            {
                return Encoding.GetEncoding(1251).GetString((Password.Take(6).TakeWhile(x => x != 0)).ToArray());
            }
            set
            {
                // The text is encoded with the same code page 1251 used for reading, so a stored
                // value reads back unchanged.
                var password = Encoding.GetEncoding(1251).GetBytes(value).ToList();

                // Writes exactly six bytes. Characters beyond the sixth encoded byte are dropped,
                // and a shorter value is padded with zeros, so "abc" is stored as 61 62 63 00 00
                // 00 (hex).
                for (int i = 0; i < 6; i++)
                {
                    if (i < password.Count)
                        Password[i] = password[i];
                    else
                        Password[i] = 0;
                }

                // Both views are raised because they show the same six bytes.
                OnPropertyChanged("PasswordString");
                OnPropertyChanged("PasswordDigit");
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
                // Rebuilds the helper from the current six bytes on every read, so the digit text
                // always reflects the latest Password contents, including changes made through
                // PasswordString.
                _passwordDigit = new MercuryPassword(Password.Take(6).ToArray());

                return _passwordDigit.PswString;
            }
            set
            {
                // Relies on _passwordDigit being non-null; the constructor creates it before
                // anything else runs.
                _passwordDigit.PswString = value;
                var password = _passwordDigit.Psw.ToList();

                // Same six-byte write as PasswordString: missing bytes become zero and extra bytes
                // are dropped.
                for (int i = 0; i < 6; i++)
                {
                    if (i < password.Count)
                        Password[i] = password[i];
                    else
                        Password[i] = 0;
                }

                OnPropertyChanged("PasswordString");
                OnPropertyChanged("PasswordDigit");
            }
        }


        /// <summary>
        /// The helper must exist before the PasswordDigit setter runs at the end of this
        /// constructor.
        /// </summary>
        public MercuryDevice(EnmuViewModel viewModel):base(viewModel)
        {
            _passwordDigit = new MercuryPassword();
            DeviceVersion version = viewModel.deviceInfo.version;

            // One TS-status entry followed by 27 TI measurements, with no TS or TU entries.
            Parameters = new ObservableCollection<ParameterAddress>();

            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa,this,viewModel));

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

            // Init is called after the list is complete, and the default password is assigned
            // afterwards through the digit setter.
            Init();

            PasswordDigit = "1 1 1 1 1 1";
        }

        /// <summary>
        /// Tells bindings to reread the synchronization option's visibility when the device version
        /// changes.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
        }
    }
}

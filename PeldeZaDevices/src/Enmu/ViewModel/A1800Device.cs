/*
 * Describes an A1800 meter for the polling configuration UI. It reports a fixed device type and
 * protocol, shows the sync, password and sync-mode controls, and builds a fixed list of thirty
 * polled parameters. The password is edited as text through PasswordString, which converts between
 * a string and the first eight bytes of the inherited Password buffer using code page 1251. The
 * constructor assigns Parameters, calls Init, and only then writes the default password text, so
 * the password bytes are set last.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class A1800Device : Device
    {
        /// <summary>
        /// Type and Protocol are constants, so every A1800Device reports the same identifiers
        /// whatever its settings are.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.A1800;
            }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.A1800;
            }
        }

        /// <summary>
        /// Each visibility override returns Visible unconditionally, so these controls are shown
        /// for this device regardless of its state.
        /// </summary>
        public override Visibility EnableSynchVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility PasswordVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility PasswordStringVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility A1800SynchModeVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }
        public string PasswordString
        {
            get
            {
                // Reads at most the first eight bytes of Password and stops at the first zero
                // byte, so any bytes after a zero are ignored even when non-zero. Example: bytes
                // 0x61 0x62 0x00 0x63 decode to "ab".
                return Encoding.GetEncoding(1251).GetString(Password.Take(8).TakeWhile(x => x != 0).ToArray());
            }
            set
            {
                // Encoding.GetBytes throws ArgumentNullException for a null string, so a null
                // value fails here before any byte of Password is changed.
                var passwordArray = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Exactly eight bytes are written: input longer than eight bytes is cut off and
                // shorter input is padded with zeros. Example: "abc" writes 0x61 0x62 0x63 and
                // then five zeros, which the getter reads back as "abc". Password must hold at
                // least eight bytes, otherwise the indexing throws.
                for(int i =0; i < 8; i++)
                {
                    if(i < passwordArray.Count)
                    {
                        Password[i] = passwordArray[i];
                    }
                    else
                    {
                        Password[i] = 0x00;
                    }
                }
                // Only PasswordString is announced as changed, even though the underlying Password
                // bytes were rewritten.
                OnPropertyChanged(nameof(PasswordString));
            }
        }

        public string A1800SynchModeDescription
        {
            get { return string.Format(Localization.CommercialAccounting); }
        }
        public string A1800SynchModeToolTip
        {
            get { return string.Format(Localization.A1800SynchModeFullDescription); }
        }

        private bool _a1800SynchMode;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including when the new value
        /// equals the old one.
        /// </summary>
        public bool A1800SynchMode
        {
            get
            {
                return _a1800SynchMode;
            }
            set
            {
                _a1800SynchMode = value;
                OnPropertyChanged(nameof(A1800SynchMode));
            }
        }

        public A1800Device(EnmuViewModel viewModel)
            : base(viewModel)
        {
            // Thirty entries. The first is the TsOprosa state entry and the other twenty-nine are
            // Ti values: frequency, then groups of four for voltage, current, apparent power,
            // active power, reactive power and cos, then four energy entries.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAverage, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CurrentAverage, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerTotal, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotal, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotal, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CosinusAverage, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel)
            };
            // Init is called after Parameters is assigned, which is the same order every device
            // constructor in this document uses.
            Init();
            // The default is eight '0' characters, stored as eight non-zero bytes rather than
            // zeros, so the getter returns "00000000". The assignment also raises the
            // PasswordString change during construction.
            PasswordString = "00000000";
        }

        /// <summary>
        /// Empty override: this device has no version-specific behaviour.
        /// </summary>
        public override void UpdateVersion()
        {
        }
    }
}

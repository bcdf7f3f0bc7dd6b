/*
 * Describes a device of the Set type, polled over FT3, with thirty TI measurements and a six-byte
 * password. The constructor fills Parameters with the poll-state TS, followed by power, power
 * factor, voltage, current, frequency and energy entries, runs Init and then writes a default
 * password. PasswordString is a text view in code page 1251 over the first six bytes of the base
 * Password buffer. The synchronization, password and password-text settings are shown for this
 * type.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;
using System.Windows;
using System.Text;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class SetDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Set; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public override Visibility EnableSynchVisibility { get { return Visibility.Visible; } }

        public override Visibility PasswordVisibility { get { return Visibility.Visible; } }

        public override Visibility PasswordStringVisibility => Visibility.Visible;

        /// <summary>
        /// Reads and writes only Password[0] to Password[5]; any later bytes of the buffer are left
        /// untouched.
        /// </summary>
        public string PasswordString
        {
            // Decoding stops at the first zero byte within the six, so a padded password comes
            // back without its padding: bytes 31 32 00 00 00 00 read as "12".
            get => Encoding.GetEncoding(1251).GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            set
            {
                // Code page 1251 maps each character to one byte, so the byte count equals the
                // text length.
                var tmp = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Always writes exactly six bytes. Text longer than six characters is cut to its
                // first six, and shorter text is zero-padded, so "12" stores 31 32 00 00 00 00.
                // Password must hold at least six bytes or the indexer throws.
                for (int i = 0; i < 6; i++)
                {
                    if (i < tmp.Count)
                    {
                        Password[i] = tmp[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }
                // The notification is raised only after all six bytes are written, so a binding
                // that re-reads the text sees the whole update.
                OnPropertyChanged("PasswordString");
            }
        }

        public SetDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // Entries are appended in a fixed order, poll state at index 0 and thirty TI
            // measurements after it, so each measurement has the same position in every instance.
            Parameters = new ObservableCollection<ParameterAddress>();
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
            // The per-phase cosine labels here and the current labels below are literal strings,
            // not localized.
            Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineAB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineBC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            Init();
            // Runs after Init. The default "000000" is six non-zero character bytes, so
            // PasswordString reads back all six characters.
            PasswordString = "000000";
        }


        /// <summary>
        /// When the version changes, only the synchronization visibility is re-announced; this
        /// override does nothing else.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
        }
    }
}

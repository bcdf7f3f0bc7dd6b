/*
 * Configures an FT3-polled device with synchronisation and password options. Its password occupies
 * the first six bytes of the inherited Password array. PasswordString decodes those bytes as code
 * page 1251 text up to the first zero byte, and writes text back as exactly six bytes, truncating
 * or zero-padding. The constructor builds a fixed list of 19 measurement Ti entries plus one Ts
 * state entry, runs Init, and then sets the password to six '0' characters.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class SetDevice : Device
    {        
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Set; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// This and the three overrides below return Visible unconditionally, so the
        /// additional-parameters, synchronisation and password fields are shown for every
        /// SetDevice.
        /// </summary>
        public override Visibility AdditionalParametersVisibility { get { return Visibility.Visible; } }

        public override Visibility EnableSynchVisibility { get { return Visibility.Visible; } }
        
        public override Visibility PasswordVisibility { get { return Visibility.Visible; } }
        public override Visibility PasswordStringVisibility { get { return Visibility.Visible; } }

        public string PasswordDescription { get { return string.Format(Localization.Password); } }
        public string PasswordToolTip { get { return PasswordDescription; } }
        /// <summary>
        /// Setter example: "1234" encodes to 0x31 0x32 0x33 0x34, so Password[0..3] get those bytes
        /// and Password[4..5] become 0. The getter then stops at Password[4] and returns "1234".
        /// Text longer than six bytes keeps only its first six.
        /// </summary>
        public string PasswordString 
        { 
            get
            {
                // TakeWhile stops at the first zero byte, so a zero in the middle hides every byte
                // after it.
                return Encoding.GetEncoding(1251).GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            } 
            set
            {
                var list = Encoding.GetEncoding(1251).GetBytes(value).ToList();

                // All six slots are written every time, which clears bytes left over from a longer
                // previous password.
                for (int i = 0; i < 6; i++)
                {
                    if (i < list.Count)
                    {
                        Password[i] = list[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }
                OnPropertyChanged("PasswordString");
            }
        }

        public SetDevice(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // Parameter order: total and per-phase active power, then total and per-phase reactive
            // power, phase voltages, phase currents, frequency, active energy import/export and
            // reactive energy import/export, with the Ts state entry last.
            Parameters = new ObservableCollection<ParameterAddress>();
            Parameters.Add(new ParameterAddress(Localization.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel));
            
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(string.Format("Ia, A"), ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(string.Format("Ib, A"), ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(string.Format("Ic, A"), ParameterTypeEnum.Ti, this, viewModel));
            
            Parameters.Add(new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel));

            Init();

            // Each '0' is byte 0x30 in code page 1251, so all six password bytes become 0x30 and
            // none are zero.
            PasswordString = "000000";
        }

        /// <summary>
        /// On a version change, only the synchronisation visibility is re-announced.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility"); 
        }        
    }
}

/*
 * Builds the view model for an A1800 polling device with its own type and protocol, always-visible
 * password fields and a fixed list of thirty parameter addresses. The constructor fills the list
 * before calling Init. The password text lives in the base class's Password bytes as at most eight
 * code page 1251 bytes padded with zeros, and is read back up to the first zero byte. The A1800
 * synchronisation-mode visibility is worked out from the view model on each read, so UpdateVersion
 * only has to raise a change notice to make bindings read it again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class A1800Device : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.A1800;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.A1800;
        /// <summary>
        /// The base synchronisation switch follows the same show or hide rule as the A1800 mode,
        /// because it simply returns A1800SynchModeVisibility.
        /// </summary>
        public override Visibility EnableSynchVisibility => A1800SynchModeVisibility;
        public override Visibility PasswordVisibility => Visibility.Visible;
        public override Visibility PasswordStringVisibility => Visibility.Visible;

        /// <summary>
        /// Text view of the first eight bytes of Password; Password must hold at least eight
        /// elements, because the setter writes indexes 0 to 7.
        /// </summary>
        public string PasswordString
        {
            get
            {
                // Reads at most eight bytes and stops at the first zero, so zero acts as a
                // terminator: bytes 97 98 99 0 0 0 0 0 give "abc", and a zero in the first byte
                // gives an empty string.
                return Encoding.GetEncoding(1251).GetString(Password.Take(8).TakeWhile(x => x != 0).ToArray());
            }

            set
            {
                // A null value makes GetBytes throw before any byte of Password is changed.
                var tempPassword = Encoding.GetEncoding(1251).GetBytes(value).ToList();

                // Always writes exactly eight bytes. Code page 1251 uses one byte per character,
                // so a longer text keeps only its first eight characters, and "abc" is padded to
                // 97 98 99 0 0 0 0 0 and reads back as "abc".
                for (var i = 0; i < 8; i++)
                {
                    if (i < tempPassword.Count)
                        Password[i] = tempPassword[i];
                    else
                        Password[i] = 0;
                }

                // Raised only after all eight bytes are written, so a bound view reads the final
                // value.
                OnPropertyChanged("PasswordString");
            }
        }
        /// <summary>
        /// Recomputed from the view model on every read and never cached, which is why
        /// UpdateVersion has to announce a change to it.
        /// </summary>
        public override Visibility A1800SynchModeVisibility => Encs3mV2Features.A1800SynchModeVisibility(_viewModel);
        /// <summary>
        /// Format gets no arguments, so the localized text comes back as it stands.
        /// </summary>
        public string A1800SynchModeDescription => String.Format(Localization.CommercialAccounting);
        public string A1800SynchModeToolTip => String.Format(Localization.A1800SynchModeFullDescription);
        private bool _a1800SynchMode;

        public bool A1800SynchMode
        {
            get => _a1800SynchMode;
            set
            {
                // Stores the value and notifies on every set, even when the value is unchanged.
                _a1800SynchMode = value;
                OnPropertyChanged("A1800SynchMode");
            }
        }

        public A1800Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Thirty entries. The TsOprosa poll-state entry comes first, then twenty-nine Ti
            // readings: frequency, four voltages, four currents, twelve power values, four cosines
            // and four energy totals.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState,ParameterTypeEnum.TsOprosa,this,viewModel),
                new ParameterAddress(Localization.FrequencyAbbreviation,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.VoltagePhaseA,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.VoltagePhaseB,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.VoltagePhaseC,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.VoltagePhaseAverage,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress("Ia",ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress("Ib",ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress("Ic",ParameterTypeEnum.Ti,this,viewModel),           
                new ParameterAddress(Localization.CurrentAverage,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseA,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseB,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseC,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ApparentPowerTotal,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseA,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseB,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseC,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ActivePowerTotal,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseA,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseB,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseC,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ReactivePowerTotal,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress("cos a",ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress("cos b",ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress("cos c",ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.CosinusAverage,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportAbbreviation,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportAbbreviation,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation,ParameterTypeEnum.Ti,this,viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation,ParameterTypeEnum.Ti,this,viewModel),
            };
            // Init runs only after Parameters has been assigned, so it works on this list.
            Init();
            // The default password is eight '0' characters. These are bytes 0x30, not zero
            // terminators, so PasswordString reads back "00000000".
            PasswordString = "00000000";
        }

        public override void UpdateVersion()
        {
            // Sends only a notification: bindings then read A1800SynchModeVisibility again, and
            // that read recomputes it from the view model.
            OnPropertyChanged("A1800SynchModeVisibility");
        }
    }
}

/*
 * Describes an A1800 device for the Encs3mEX view model. It fixes the polling type and protocol,
 * builds a 30-entry parameter list once in the constructor, and shows the synchronisation and
 * password settings. The password text is not held in a field of its own: PasswordString reads and
 * writes the first eight bytes of the inherited Password buffer directly, encoded in code page
 * 1251 and padded with zero bytes. The synchronisation mode flag lives only in a private field and
 * raises a property change on every set.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Прибор коммерческого учета A1800
    /// </summary>
    public class A1800Device : Device
    {
        /// <summary>
        /// Прибор коммерческого учета A1800
        /// </summary>
        /// <param name="viewModel"></param>
        public A1800Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // Fixed list of one TsOprosa state entry followed by 29 Ti entries: frequency, phase
            // and average voltages, phase and average currents, apparent, active and reactive
            // powers per phase and total, power factors, then active and reactive import/export
            // energies. Each entry is bound to this device and to the view model.
            this.Parameters = new ObservableCollection<ParameterAddress>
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

            // Called only after Parameters holds the full 30-entry list.
            this.Init();

            // Goes through the setter below, so eight '0' digit characters (not 0x00 padding
            // bytes) are written into Password bytes 0–7 and the change notification is raised.
            this.PasswordString = "00000000";
        }

        /// <inheritdoc/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.A1800;

        /// <inheritdoc/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.A1800;

        /// <inheritdoc/>
        public override Visibility EnableSynchVisibility => Visibility.Visible;

        /// <inheritdoc/>
        public override Visibility PasswordVisibility => Visibility.Visible;

        /// <inheritdoc/>
        public override Visibility PasswordStringVisibility => Visibility.Visible;

        /// <inheritdoc/>
        public override Visibility A1800SynchModeVisibility => Visibility.Visible;

        /// <inheritdoc/>
        public string PasswordString
        {
            get
            {
                // Reads at most eight bytes and stops at the first 0x00, so anything after a zero
                // byte is ignored: bytes 31 32 33 00 39 … read back as "123".
                return Encoding.GetEncoding(1251).GetString(Password.Take(8).TakeWhile(x => x != 0x00).ToArray());
            }

            set
            {
                // Encodes the text in code page 1251, one byte per character, so eight characters
                // fill the whole slot.
                var passwordBytes = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Always rewrites exactly bytes 0–7. Extra input bytes are dropped and missing
                // ones become 0x00. For example, "abc" gives 61 62 63 00 00 00 00 00, and
                // "0123456789" keeps only "01234567". An empty string clears all eight bytes, and
                // the getter then returns an empty string.
                for (var i = 0; i < 8; i++)
                {
                    if (i < passwordBytes.Count)
                    {
                        Password[i] = passwordBytes[i];
                    }
                    else
                    {
                        Password[i] = 0x00;
                    }
                }

                // Raised only after all eight bytes are written, so listeners read the final
                // value.
                OnPropertyChanged("PasswordString");
            }
        }

        /// <inheritdoc/>
        public string A1800SynchModeDescription => string.Format(Localization.CommercialAccounting);

        /// <inheritdoc/>
        public string A1800SynchModeToolTip => string.Format(Localization.A1800SynchModeFullDescription);

        /// <summary>
        /// Backing field for A1800SynchMode. Unlike the password, it is not written into the
        /// Password buffer anywhere in this class.
        /// </summary>
        private bool _a1800SynchMode;

        /// <inheritdoc/>
        public bool A1800SynchMode
        {
            get
            {
                return _a1800SynchMode;
            }

            set
            {
                _a1800SynchMode = value;
                // Raised on every set, even when the value has not changed.
                OnPropertyChanged("A1800SynchMode");
            }
        }

        /// <inheritdoc/>
        public override void UpdateVersion()
        {
           
        }
    }
}

/*
 * Describes a Set device polled over FT3. It shows the synchronisation and password fields, builds
 * a fixed list of measured parameters, and maps a text password onto the first six bytes of the
 * inherited Password buffer. PasswordString converts between those raw bytes and a string using
 * code page 1251, so the UI edits text while the device keeps bytes. The constructor fills
 * Parameters, then calls Init, then writes the default password.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class SetDevice: Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Set; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }
        public override System.Windows.Visibility EnableSynchVisibility { get { return System.Windows.Visibility.Visible; } }
        public override System.Windows.Visibility PasswordVisibility { get { return System.Windows.Visibility.Visible; } }
        public override System.Windows.Visibility PasswordStringVisibility { get { return System.Windows.Visibility.Visible; } }

        /// <summary>
        /// Text view of Password bytes 0 to 5. Both accessors assume Password holds at least six
        /// bytes.
        /// </summary>
        public string PasswordString
        {
            get
            {
                // Reads at most six bytes and stops at the first zero byte, so a zero acts as a
                // terminator. For example, the bytes '1','2',0,0,0,0 decode to "12".
                return System.Text.Encoding.GetEncoding(1251)
                    .GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            }
            set
            {
                // Code page 1251 uses one byte per character, so each character fills exactly one
                // password slot.
                List<byte> bytes = System.Text.Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Copies the first six encoded bytes and zero-fills the remaining slots. Longer
                // text is cut to six characters and shorter text is padded, so "abc" becomes
                // a,b,c,0,0,0 and reads back as "abc".
                for (int i = 0; i < 6; i++)
                {
                    if (i < bytes.Count)
                    {
                        Password[i] = bytes[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }

                // Raised after all six bytes are written, so bindings never read a half-updated
                // password.
                OnPropertyChanged("PasswordString");
            }
        }

        public SetDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>();
            // Rows are added in a fixed order: one TsOprosa row first, then thirty Ti rows for
            // power, power factor, voltage, current, frequency and energy.
            Parameters.Add(new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ActivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ReactivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.VoltageLineAB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.VoltageLineBC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Properties.Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Properties.Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            // The time row is added only when the feature check on the view model passes, so the
            // list ends with either 31 or 32 rows.
            if (Encs3mEXFeatures.DeviceSetDevice_TimeParameterAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress($"{Properties.Localization.Time}, {Properties.Localization.UnitSec}",
                    ParameterTypeEnum.Ti, this, viewModel));
            }
            // Init is called only after the list is complete, so it also sees the optional time
            // row.
            Init();

            // Set after Init, this default writes six '0' character bytes. None of them is zero,
            // so the getter returns all six characters.
            PasswordString = "000000";
        }

        /// <summary>
        /// Only re-raises the change notification for EnableSynchVisibility so that bindings read
        /// it again; no state changes here.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
        }
    }
}

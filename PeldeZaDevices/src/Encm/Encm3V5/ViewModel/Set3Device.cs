/*
 * Defines a Set3 device polled with the FT3 protocol that shows the synch, password and
 * password-text controls. The device's password is exposed as text through PasswordString, which
 * reads and writes the first six bytes of the base Password array in code page 1251. The
 * constructor builds forty-six parameter addresses, calls Init, and only then sets the default
 * password text. UpdateVersion raises a change notice so bindings re-read EnableSynchVisibility.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Set3Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get => TypePollingDeviceEnum.Set3;
        }

        public override TypePollingProtocolEnum Protocol
        {
            get => TypePollingProtocolEnum.FT3;
        }

        public override Visibility EnableSynchVisibility
        {
            get => Visibility.Visible;
        }
        public override Visibility PasswordVisibility
        {
            get => Visibility.Visible;
        }
        public override Visibility PasswordStringVisibility
        {
            get => Visibility.Visible;
        }

        /// <summary>
        /// Text view over Password[0..5]. Password must have at least six elements, and bytes past
        /// index 5 are never read or written here.
        /// </summary>
        public string PasswordString
        {
            // Reading stops at the first zero byte within the six. For example, bytes 41 42 00 43
            // 00 00 read back as "AB", and the 43 after the zero is ignored.
            get => System.Text.Encoding.GetEncoding(1251).GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            set
            {
                // Each character becomes one byte in code page 1251, so the byte count equals the
                // text length.
                var enc = System.Text.Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Always writes exactly six bytes. Text longer than six characters is cut to its
                // first six, and shorter text is padded with zeros. For example, "AB" stores 41 42
                // followed by four zero bytes, and the getter then returns "AB".
                for (int i = 0; i < 6; i++)
                {
                    if (i < enc.Count)
                    {
                        Password[i] = enc[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }
                // Raised after all six bytes are written, so a handler reads the finished value.
                OnPropertyChanged("PasswordString");
            }
        }

        public Set3Device(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // Every entry after the first TsOprosa one is a Ti entry. Most labels join a localized
            // quantity with its unit after a comma, as in the phase A voltage name followed by ",
            // " and the volt unit.
            this.Parameters = new ObservableCollection<ParameterAddress>();

            this.Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this,viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ApparentPower + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltageLineAB + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltageLineBC + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.VoltageLineCA + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ia, " + Localization.UnitA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ib, " + Localization.UnitA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ic, " + Localization.UnitA, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation + ", " + Localization.UnitHz, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation + ", " + Localization.UnitWh, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation + ", " + Localization.UnitWh, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation + ", " + Localization.UnitVarh, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation + ", " + Localization.UnitVarh, ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ku a, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ku b, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ku c, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ku ab, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ku bc, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ku ca, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("K2u, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("K0u, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ki a, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ki b, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Ki c, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("K2i, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("K0i, %", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress("Т, °С", ParameterTypeEnum.Ti, this, viewModel));
            this.Parameters.Add(new ParameterAddress(Localization.Time + ", " + Localization.UnitSec, ParameterTypeEnum.Ti, this, viewModel));

            // Runs once all forty-six entries are in place.
            this.Init();

            // Set after Init, so this value replaces any password bytes Init may have left.
            // "000000" is six '0' characters, which are non-zero bytes, so the getter returns all
            // six.
            this.PasswordString = "000000";
        }

        /// <summary>
        /// Only raises a change notice. Bindings re-read EnableSynchVisibility, which here always
        /// returns Visible.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
        }
    }
}

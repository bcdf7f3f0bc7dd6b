/*
 * Defines a Set.3 device that is polled over FT3 and measures power, voltage, current, frequency,
 * energy and quality coefficients. The constructor builds a list of forty-five parameters, plus a
 * time parameter when the view model's feature check allows it. It then calls Init, and after that
 * sets the password to "000000" through PasswordString. PasswordString is a text view over the
 * first six bytes of the inherited Password buffer, encoded in Windows code page 1251. The sync,
 * password and password-string controls are always visible for this device. UpdateVersion
 * refreshes only the sync visibility binding.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// ViewModel для устрйства Set.3
    /// </summary>
    public class Set3Device : Device
    {
        /// <summary>
        /// Тип устройства
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Set3; }
        }

        /// <summary>
        /// Тип протокола опроса устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        /// <summary>
        /// Always Visible, so the sync control is shown whatever the firmware version is.
        /// </summary>
        public override Visibility EnableSynchVisibility
        {
            get => Visibility.Visible;
        }

        /// <summary>
        /// The password control and the password text field (the next property) are both forced
        /// visible for this device.
        /// </summary>
        public override Visibility PasswordVisibility
        {
            get => Visibility.Visible;
        }

        public override Visibility PasswordStringVisibility
        {
            get => Visibility.Visible;
        }

        /// <summary>
        /// The text is stored directly in the first six bytes of Password; there is no separate
        /// string field.
        /// </summary>
        public string PasswordString
        {
            // The getter takes at most six bytes, stops at the first zero byte, and decodes the
            // rest as code page 1251. For example, the bytes 31 32 33 00 00 00 give "123", and six
            // nonzero bytes give a six-character string.
            get => Encoding.GetEncoding(1251).GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            set
            {
                // Code page 1251 is single-byte, so each character of value becomes one byte. A
                // null value throws from GetBytes before Password is touched.
                var bytes = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Exactly six bytes are written: extra input bytes are dropped and short input is
                // padded with zeros. For example, "12345678" stores "123456", and "12" stores 31
                // 32 00 00 00 00, which reads back as "12". Password must hold at least six bytes.
                for (int i = 0; i < 6; i++)
                {
                    if (i < bytes.Count)
                        Password[i] = bytes[i];
                    else
                        Password[i] = 0;
                }
                // Only PasswordString is announced, even though Password's contents have changed.
                OnPropertyChanged(nameof(PasswordString));
            }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public Set3Device(Encs3mEXViewModel viewModel)
            : base(viewModel)
        {
            // The parameters are added one at a time so that the optional time entry can be
            // appended conditionally at the end.
            Parameters = new ObservableCollection<ParameterAddress>();
            // Position 0 is the TsOprosa state entry, and every entry after it is a Ti
            // measurement.
            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            // Most labels combine a localized name with ", " and a unit resource, for example the
            // active power abbreviation followed by ", " and the watt unit.
            Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC + ", " + Localization.UnitW, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC + ", " + Localization.UnitVar, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPower + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC + ", " + Localization.UnitVA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineAB + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineBC + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineCA + ", " + Localization.UnitV, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia, " + Localization.UnitA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib, " + Localization.UnitA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic, " + Localization.UnitA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation + ", " + Localization.UnitHz, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation + ", " + Localization.UnitWh, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation + ", " + Localization.UnitWh, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation + ", " + Localization.UnitVarh, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation + ", " + Localization.UnitVarh, ParameterTypeEnum.Ti, this, viewModel));
            // The Ku and Ki coefficient labels are literal text with "%" attached, so they are not
            // localized.
            Parameters.Add(new ParameterAddress("Ku a, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ku b, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ku c, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ku ab, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ku bc, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ku ca, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("K2u, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("K0u, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ki a, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ki b, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ki c, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("K2i, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("K0i, " + "%", ParameterTypeEnum.Ti, this, viewModel));
            // This is the last unconditional entry, which makes forty-five in total at positions 0
            // to 44.
            Parameters.Add(new ParameterAddress("\u0422, °С", ParameterTypeEnum.Ti, this, viewModel));

            // Only when the feature check on the view model passes is a forty-sixth entry added at
            // position 45; otherwise the list stops at forty-five.
            if (Encs3mEXFeatures.DeviceSetDevice_TimeParameterAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress(Localization.Time + ", " + Localization.UnitSec, ParameterTypeEnum.Ti, this, viewModel));
            }

            // Init is called after the optional time entry has been appended, so it sees the final
            // list in either case.
            Init();

            // This goes through the PasswordString setter, which writes six '0' bytes into
            // Password and raises the change notification. Because none of the bytes is zero, the
            // getter returns the full "000000".
            PasswordString = "000000";
        }

        /// <summary>
        /// EnableSynchVisibility is a constant here, so this notification only makes bindings read
        /// it again after a version change.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(EnableSynchVisibility));
        }
    }
}

/*
 * Models a meter polled over the FT3 protocol. Its parameter list is fixed: a polling-status TS
 * entry, then TI entries for power, power factor, voltage, current, frequency and energy, plus an
 * optional time entry. The first six bytes of the inherited Password array hold the device
 * password. The password is shown two ways: as text decoded with code page 1251 (PasswordString)
 * or in digit form through MercuryPassword (PasswordDigit). PasswordEncodingAsci only chooses
 * which of the two editors is visible and never converts the stored bytes. Both editors write the
 * same six bytes and raise change notifications for each other, so the two views stay consistent.
 */
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Описывает ПУ Меркурий
    /// </summary>
    public class MercuryDevice : Device
    {
        /// <summary>
        /// Тип опрашиваемого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Mercury; } }

        /// <summary>
        /// Протокол опрашиваемого устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// Видимость синхронизации времени
        /// </summary>
        public override Visibility EnableSynchVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Видимость пароля
        /// </summary>
        public override Visibility PasswordVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Видимость поддержки кодировки пароля ASCII
        /// </summary>
        public override Visibility PasswordEncodingVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Display flag only; toggling it leaves the six password bytes unchanged, and it starts
        /// false, so a new device shows the HEX/digit editor.
        /// </summary>
        private bool _passwordEncodingAsci;
        /// <summary>
        /// Поддержка кодировки пароля ASCII
        /// </summary>
        public bool PasswordEncodingAsci
        {
            get { return _passwordEncodingAsci; }
            set
            {
                _passwordEncodingAsci = value;
                // Every assignment raises the notifications, even when the value is unchanged.
                UpdatePasswordEncodingFormat();
            }
        }

        /// <summary>
        /// Notifies the flag itself and the three properties computed from it, so bindings re-read
        /// the format label and swap which password editor is visible.
        /// </summary>
        private void UpdatePasswordEncodingFormat()
        {
            OnPropertyChanged("PasswordEncodingAsci");
            OnPropertyChanged("PasswordEncodingFormat");
            OnPropertyChanged("PasswordStringVisibility");
            OnPropertyChanged("PasswordDigitVisibility");
        }

        /// <summary>
        /// Тип кодировки пароля, отображаемый в списке параметров
        /// </summary>
        public string PasswordEncodingFormat
        {
            get
            {
                // False maps to "HEX", true to "ASCII"; the label follows the same flag that
                // switches the two editor visibilities.
                if (!PasswordEncodingAsci)
                {
                    return "HEX";
                }
                else
                {
                    return "ASCII";
                }
            }
        }

        /// <summary>
        /// Видимость пароля, записаного в кодировке ASCII
        /// </summary>
        public override Visibility PasswordStringVisibility
        {
            get
            {
                // The text editor is visible only in ASCII mode; PasswordDigitVisibility is its
                // exact opposite, so exactly one editor shows at a time.
                if (!PasswordEncodingAsci)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Пароль в кодировке ASCII
        /// </summary>
        public string PasswordString
        {
            get
            {
                // Reads at most six bytes and stops at the first zero byte, then decodes with
                // Windows code page 1251; e.g. bytes 31 32 00 41 00 00 give "12", and the 41 after
                // the zero is ignored.
                return Encoding.GetEncoding(1251).GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            }
            set
            {
                // The text may encode to any number of bytes; only the first six are stored.
                List<byte> passwordString = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Copies encoded bytes into slots 0–5 and zero-fills the rest, so "abc" becomes 61
                // 62 63 00 00 00; the zero padding is what the getter treats as the end of the
                // text.
                for (int i = 0; i < 6; i++)
                {
                    if (i < passwordString.Count)
                    {
                        Password[i] = passwordString[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }
                // Both views are notified because they read the same six bytes.
                OnPropertyChanged("PasswordString");
                OnPropertyChanged("PasswordDigit");
            }
        }

        /// <summary>
        /// Видимость пароля, записаного в цифровой кодировке
        /// </summary>
        public override Visibility PasswordDigitVisibility
        {
            get
            {
                // Digit editor is shown whenever ASCII mode is off, including the default state.
                if (PasswordEncodingAsci)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Reused by the PasswordDigit setter and replaced by every getter call; it must be
        /// non-null before the first assignment to PasswordDigit.
        /// </summary>
        private MercuryPassword _passwordDigit;
        /// <summary>
        /// Пароль в цифровой кодировке
        /// </summary>
        public string PasswordDigit
        {
            get
            {
                // Rebuilt from the current bytes on each read, so edits made through
                // PasswordString are reflected here.
                _passwordDigit = new MercuryPassword(Password.Take(6).ToArray());
                return _passwordDigit.PswString;
            }
            set
            {
                // Writes into whichever MercuryPassword instance is current, then copies the bytes
                // it exposes into slots 0–5, zero-filling any slot it does not cover.
                _passwordDigit.PswString = value;
                List<byte> passwordDigit = _passwordDigit.Password.ToList();
                for (int i = 0; i < 6; i++)
                {
                    if (i < passwordDigit.Count)
                    {
                        Password[i] = passwordDigit[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }
                // Mirrors the PasswordString setter so the text view refreshes after a digit edit.
                OnPropertyChanged("PasswordString");
                OnPropertyChanged("PasswordDigit");
            }
        }

        /// <summary>
        /// Builds the fixed parameter list, runs Init, then applies a default digit password.
        /// </summary>
        public MercuryDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // Must come before the PasswordDigit assignment at the end of the constructor, because
            // that setter dereferences this field.
            _passwordDigit = new MercuryPassword();
            DeviceVersion version = viewModel.deviceInfo.version;
            // The order of the Add calls fixes the order of the entries in the list: the status TS
            // entry first, then TI values grouped by quantity with total before phases A, B, C.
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

            // The time entry, in seconds, is appended last and only when the feature check for
            // this view model returns true; otherwise the list ends with the energy entries.
            if (Encs3mEXFeatures.Device_MercuryDevice_TimeParameterAvailabilityForDevice(viewModel) == true)
            {
                Parameters.Add(new ParameterAddress(Localization.Time + ", " + Localization.UnitSec, ParameterTypeEnum.Ti, this, viewModel));
            }

            // Runs only after the complete list, including the optional time entry, is built.
            Init();
            // Goes through the property setter, so it runs after Init and overwrites password
            // bytes 0–5 with the default digit password, notifying both views.
            PasswordDigit = "1 1 1 1 1 1";
        }

        /// <summary>
        /// Обновление свойств при изменении версии устройства
        /// </summary>
        public override void UpdateVersion()
        {
            // Only synchronisation visibility is re-announced on a version change; in this class
            // that property is constant Visible.
            OnPropertyChanged("EnableSynchVisibility");
        }
    }
}

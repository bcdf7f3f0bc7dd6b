/*
 * Describes an A1800 meter as a polled device: it fixes the device type and protocol, exposes a
 * text password and a clock synchronization flag for binding, and builds the list of polled
 * points. The text password is a view over the first eight bytes of the inherited Password array.
 * Those bytes are written as Windows-1251 codes and read back up to the first zero byte. The
 * constructor fills Parameters, calls Init and then sets the default password, so every new
 * instance starts with eight '0' characters.
 */
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class A1800Device : Device
    {
        /// <summary>
        /// Backing field for A1800SynchMode. It starts false, and within this class only the
        /// property setter changes it.
        /// </summary>
        bool _a1800SynchMode = false;
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.A1800; } }
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.A1800;

        /// <summary>
        /// The synchronization option is shown whenever A1800SynchModeVisibility is, and this class
        /// fixes that at Visible.
        /// </summary>
        public override Visibility EnableSynchVisibility { get { return A1800SynchModeVisibility; } }
        /// <summary>
        /// Both the byte password and its text form are shown, since PasswordString reads and
        /// writes the same bytes as Password.
        /// </summary>
        public override Visibility PasswordVisibility { get { return Visibility.Visible; } }
        public override Visibility PasswordStringVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Строковый пароль
        /// </summary>
        public string PasswordString
        {
            get
            {
                // Пароль 8 байт
                byte[] pass = Password.Take(8).TakeWhile(x => x != 0).ToArray();
                // Code page 1251 is the Windows Cyrillic single-byte encoding, so each byte maps
                // to exactly one character.
                return Encoding.GetEncoding(1251).GetString(pass);
            }
            set
            {
                // Uses the same code page as the getter so that a value of up to 8 characters
                // round-trips.
                List<byte> ls = Encoding.GetEncoding(1251).GetBytes(value).ToList();

                // Writes exactly 8 bytes. Longer input is cut to its first 8 bytes, and shorter
                // input is padded with zeros: "abc" gives 61 62 63 00 00 00 00 00, which the
                // getter reads back as "abc". Bytes of Password after index 7 are left untouched.
                for (int i = 0; i < 8; i++)
                {
                    if (i < ls.Count)
                    {
                        Password[i] = ls[i];
                    }
                    else
                    {
                        // Clearing the tail matters because otherwise bytes left from a longer
                        // earlier password would still be read by the getter after the new
                        // characters.
                        Password[i] = 0;
                    }
                }

                // Only PasswordString is announced here, although the underlying Password bytes
                // changed too.
                OnPropertyChanged("PasswordString");
            }
        }

        /// <summary>
        /// Видимость параметра синхронизации часов
        /// </summary>
        public override Visibility A1800SynchModeVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Описание параметра синхронизации часов
        /// </summary>
        public string A1800SynchModeDescription { get { return string.Format(Localization.CommercialAccounting); } }

        /// <summary>
        /// Полное описание параметра синхронизации часов
        /// </summary>
        public string A1800SynchModeToolTip { get { return string.Format(Localization.A1800SynchModeFullDescription); } }

        /// <summary>
        /// Глобальный параметр синхронизации часов
        /// </summary>
        public bool A1800SynchMode
        {
            get
            { return _a1800SynchMode; }
            set
            {
                // The flag lives only in this field and is not stored in Password. The setter
                // notifies even when the value does not change.
                _a1800SynchMode = value;
                OnPropertyChanged("A1800SynchMode");
            }
        }

        public A1800Device(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // There are 30 points. The first is the TsOprosa state point and the other 29 are Ti
            // measurements: frequency; phase and average voltages, currents, apparent, active and
            // reactive powers, and cosines; then active and reactive energy import and export.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState,                          ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.FrequencyAbbreviation,            ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseA,                    ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseB,                    ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseC,                    ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAverage,              ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia",                                          ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib",                                          ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic",                                          ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CurrentAverage,                   ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseA,              ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseB,              ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseC,              ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerTotal,               ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseA,                ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseB,                ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseC,                ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotal,                 ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseA,              ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseB,              ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseC,              ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotal,               ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos a",                                       ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos b",                                       ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos c",                                       ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CosinusAverage,                   ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportAbbreviation,   ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportAbbreviation,   ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel),
            };
            // Init is called only after Parameters holds this device's 30-entry list.
            Init();
            // Eight '0' characters fill all 8 password bytes with code 0x30. The default therefore
            // has no zero terminator and reads back as "00000000".
            PasswordString = "00000000";
        }

        public override void UpdateVersion()
        {
            // Only re-announces A1800SynchModeVisibility so that bound views re-read it. Its value
            // is constant for this class.
            OnPropertyChanged("A1800SynchModeVisibility");
        }
    }
}

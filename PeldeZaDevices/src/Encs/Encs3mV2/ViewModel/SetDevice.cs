/*
 * Describes the SET device, polled over FT3, whose constructor assembles a TI list of power,
 * voltage, current, frequency and energy values. Optional groups (apparent power, power factor,
 * line voltages and a time value) are included only when Encs3mV2Features reports them for the
 * current firmware. The first six bytes of the shared Password array hold a remote-access
 * password, which is read and written as Windows-1251 text through PasswordString. The visibility
 * of the synchronisation flag depends on the firmware and is re-raised by UpdateVersion.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SetDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Set; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        #region Флаг синхронизации

        public override Visibility EnableSynchVisibility
        {
            get { return Encs3mV2Features.DeviceDisableSynchVisibility(_viewModel); }
        }

        #endregion

        #region Пароль

        /// <summary>
        /// Доступность параметра Пароль
        /// </summary>
        public override Visibility PasswordVisibility
        {
            // Both password controls are always shown for this device.
            get { return Visibility.Visible; }
        }

        public override Visibility PasswordStringVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Пароль удалённого доступа
        /// </summary>
        public string PasswordString
        {
            get
            {
                // The getter takes at most the first six Password bytes, stops at the first zero
                // byte and decodes the rest as code page 1251. For example, the bytes
                // '1','2',0,0,0,0 give "12", and six non-zero bytes give a six-character string.
                return Encoding.GetEncoding(1251).GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            }
            set
            {

                // A null value makes GetBytes throw ArgumentNullException before Password is
                // touched.
                var chars = Encoding.GetEncoding(1251).GetBytes(value).ToList();
                // Exactly six bytes are written, the encoded bytes first and zeros after them.
                // Longer input is cut to six bytes, so "1234567" keeps "123456". For "12", bytes 2
                // to 5 are left zero, which is where the getter stops.
                for (int i = 0; i < 6; i++)
                {
                    if (i < chars.Count)
                    {
                        Password[i] = chars[i];
                    }
                    else
                    {
                        Password[i] = 0;
                    }
                }

                OnPropertyChanged("PasswordString");
            }
        }

        #endregion

        #region Конструктор

        public SetDevice(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            // Rows are appended in a fixed order, and each optional group is inserted at its place
            // only when supported. A TI row's position therefore depends on which groups are
            // enabled: without apparent power, the power factor row directly follows reactive
            // power phase C.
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

            if (Encs3mV2Features.DeviceSetDeviceSAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress(Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            }

            // The power factor group is a total row followed by per-phase rows with the literal
            // names cos a, cos b and cos c.
            if (Encs3mV2Features.DeviceSetDeviceCosAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            }

            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));

            // When supported, line voltages sit between the phase voltages and the currents.
            if (Encs3mV2Features.DeviceSetDeviceULineAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress(Localization.VoltageLineAB, ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress(Localization.VoltageLineBC, ParameterTypeEnum.Ti, this, viewModel));
                Parameters.Add(new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, viewModel));
            }

            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            // When present, the time value in seconds is the last row of the list.
            if (Encs3mV2Features.Device_SetDevice_TimeParameterAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress(Localization.Time + ", " + Localization.UnitSec, ParameterTypeEnum.Ti, this, viewModel));
            }

            // Init runs once the list is complete, including whichever optional rows were added.
            Init();

            // This is set after Init, so the default password of six '0' characters fills all six
            // password bytes and raises PasswordString.
            PasswordString = "000000";
        }

        #endregion Конструктор

        #region Обновление после смены прошивки

        /// <summary>
        /// Only the visibility of the sync flag is re-raised here, and this method does not revisit
        /// the optional TI groups chosen in the constructor.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
        }

        #endregion Обновление после смены прошивки
    }
}

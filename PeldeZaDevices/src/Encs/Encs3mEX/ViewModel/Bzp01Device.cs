/*
 * Describes the БЗП-01 unit for the Encs3mEX view model. The constructor fills Parameters with a
 * fixed, ordered list of 66 entries: one polling-state signal, 48 discrete signals, 15
 * measurements and two double commands. It then sets a default password of 1 and calls Init. The
 * unit reports MODBUS polling and always shows both password panels, but shows the time
 * synchronization controls only when the feature check on the view model allows it. The password
 * lives in the first two bytes of Password; PasswordUShort and PasswordUShortString read and write
 * those bytes, notify both bindings, and CopySpecific carries them over from another БЗП-01.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Encs.Common;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Устройство БЗП-01
    /// </summary>
    public class Bzp01Device : Device
    {
        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="viewModel"></param>
        public Bzp01Device(Encs3mEXViewModel viewModel)
            : base(viewModel)
        {
            // An entry's position in this collection is the index noted in the trailing comments.
            // The groups are 0 for polling state, 1–7 for inputs, 8–13 for K outputs, 14–48 for
            // further discrete signals, 49–63 for Ti measurements and 64–65 for double commands.
            // Inserting or removing an entry shifts every later index, so every later trailing
            // comment would need renumbering. Literal labels such as "In 01", "K1" and "Ia, A"
            // read the same in every language; the rest come from Localization.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),//0

                new ParameterAddress("In 01", ParameterTypeEnum.Ts, this, viewModel), //1
                new ParameterAddress("In 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("In 07", ParameterTypeEnum.Ts, this, viewModel),

                new ParameterAddress("K1", ParameterTypeEnum.Ts, this, viewModel), // 8
                new ParameterAddress("K2", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K3", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K4", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K5", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("K6", ParameterTypeEnum.Ts, this, viewModel),

                new ParameterAddress(Localization.AtsReady, ParameterTypeEnum.Ts, this, viewModel), // 14
                new ParameterAddress(Localization.AtsStart, ParameterTypeEnum.Ts, this, viewModel), // 15
                new ParameterAddress(Localization.ClosingByAts, ParameterTypeEnum.Ts, this, viewModel), // 16
                new ParameterAddress(Localization.OpeningByAts, ParameterTypeEnum.Ts, this, viewModel), // 17
                new ParameterAddress(Localization.UnsuccessfulAts, ParameterTypeEnum.Ts, this, viewModel), // 18
                new ParameterAddress(Localization.SectionCbClosingByAts, ParameterTypeEnum.Ts, this, viewModel), // 19
                new ParameterAddress(Localization.SectionCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel), // 20
                new ParameterAddress(Localization.BusCbOpeningByAts, ParameterTypeEnum.Ts, this, viewModel), // 21

                new ParameterAddress(Localization.AutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel), // 22
                new ParameterAddress(Localization.UnsuccessfulAutomaticReclosing, ParameterTypeEnum.Ts, this, viewModel), // 23
                new ParameterAddress(Localization.CircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel), // 24
                new ParameterAddress(Localization.CircuitBreakerFailureProtectionStart, ParameterTypeEnum.Ts, this, viewModel), // 25
                new ParameterAddress(Localization.CurrentStart, ParameterTypeEnum.Ts, this, viewModel), // 26
                new ParameterAddress(Localization.CbSolenoidFailure, ParameterTypeEnum.Ts, this, viewModel), // 27
                new ParameterAddress(Localization.IntermediateState, ParameterTypeEnum.Ts, this, viewModel), // 28
                new ParameterAddress(Localization.CircuitBreakerFailure, ParameterTypeEnum.Ts, this, viewModel), // 29
                new ParameterAddress(Localization.ElectromagnetProtection, ParameterTypeEnum.Ts, this, viewModel), // 30
                new ParameterAddress(Localization.SpontaneousOpening, ParameterTypeEnum.Ts, this, viewModel), // 31
                new ParameterAddress(Localization.BlockingProtection, ParameterTypeEnum.Ts, this, viewModel), // 32
                new ParameterAddress(Localization.BusCbOpeningByCircuitBreakerFailureProtection, ParameterTypeEnum.Ts, this, viewModel), // 33
                new ParameterAddress(Localization.EarthFault, ParameterTypeEnum.Ts, this, viewModel), // 34
                new ParameterAddress(Localization.ReverseInterlockedBusbarProtection, ParameterTypeEnum.Ts, this, viewModel), // 35
                new ParameterAddress(Localization.Close, ParameterTypeEnum.Ts, this, viewModel), // 36
                new ParameterAddress(Localization.Open, ParameterTypeEnum.Ts, this, viewModel), // 37

                new ParameterAddress(Localization.ManualClosing, ParameterTypeEnum.Ts, this, viewModel), // 38
                new ParameterAddress(Localization.ManualOpening, ParameterTypeEnum.Ts, this, viewModel), // 39
                new ParameterAddress(Localization.HardwareFailure, ParameterTypeEnum.Ts, this, viewModel), // 40
                new ParameterAddress(Localization.BzpIedBlocking, ParameterTypeEnum.Ts, this, viewModel), // 41
                new ParameterAddress(Localization.Acknowledgment, ParameterTypeEnum.Ts, this, viewModel), // 42
                new ParameterAddress(Localization.BzpError, ParameterTypeEnum.Ts, this, viewModel), // 43
                new ParameterAddress(Localization.BzpIedFailure, ParameterTypeEnum.Ts, this, viewModel), // 44
                new ParameterAddress(Localization.BzpIedReady, ParameterTypeEnum.Ts, this, viewModel), // 45
                new ParameterAddress(Localization.BzpIedCall, ParameterTypeEnum.Ts, this, viewModel), // 46
                new ParameterAddress(Localization.PositionRelayIsOn, ParameterTypeEnum.Ts, this, viewModel), // 47
                new ParameterAddress(Localization.PositionRelayIsOff, ParameterTypeEnum.Ts, this, viewModel), // 48

                new ParameterAddress(Localization.PhythicalDiDo, ParameterTypeEnum.Ti, this, viewModel), // 49
                new ParameterAddress(Localization.StatusRegister01, ParameterTypeEnum.Ti, this, viewModel), // 50
                new ParameterAddress(Localization.StatusRegister23, ParameterTypeEnum.Ti, this, viewModel), // 51
                new ParameterAddress(Localization.StatusRegister45, ParameterTypeEnum.Ti, this, viewModel), // 52
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel), // 53
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel), // 54
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel), // 55
                new ParameterAddress("3Io, A", ParameterTypeEnum.Ti, this, viewModel ), // 56
                new ParameterAddress(Localization.VoltageLineABWithUnitKV, ParameterTypeEnum.Ti, this, viewModel), // 57
                new ParameterAddress(Localization.VoltageLineBCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel), // 58
                new ParameterAddress(Localization.VoltageLineCAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel), // 59
                new ParameterAddress(Localization.ThreeVoltageZeroWithUnitKV, ParameterTypeEnum.Ti, this, viewModel), // 60
                new ParameterAddress(Localization.VoltagePhaseAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel), // 61
                new ParameterAddress(Localization.VoltagePhaseBWithUnitKV, ParameterTypeEnum.Ti, this, viewModel), // 62
                new ParameterAddress(Localization.VoltagePhaseCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel), // 63

                new ParameterAddressTuDouble(string.Format("{0} 01", Localization.Tu), this, viewModel), // 64
                new ParameterAddressTuDouble(Localization.Acknowledgment, this, viewModel) // 65
            };
            // Default password 1. With BitConverter on a little-endian machine, this writes 0x01
            // into Password[0] and 0x00 into Password[1]. It runs after Parameters is built and
            // before Init.
            PasswordUShort = 1;
            // Init is called last, once Parameters and the password are both in place.
            Init();
        }


        #endregion



        #region Свойства - переопределения базового класса

        /// <summary>
        /// Тип устройства БЗП-01
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get
            {
                // Constant, so every instance reports the same device type whatever its settings.
                return TypePollingDeviceEnum.Bzp01;
            }
        }
        /// <summary>
        /// Протокол опроса - MODBUS
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                // Fixed to MODBUS for this unit.
                return TypePollingProtocolEnum.MODBUS;
            }
        }

        /// <summary>
        /// Видимость элементов управления связанных с синхронизацией времени в окне устройства ( true=Visible false=Collapsed)
        /// </summary>
        public override Visibility EnableSynchVisibility
        {
            get
            {
                // Collapsed hides the synchronization controls and removes them from the layout.
                // They appear only when Encs3mEXFeatures reports support for the current
                // _viewModel, which is checked on each read.
                if (!Encs3mEXFeatures.Device_Bzp_Synchrohization_IsSupportSettings(_viewModel)) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Если stackPanel_Password Видиман
        /// </summary>
        public override Visibility PasswordVisibility
        {
            get
            {
                // The password panel is shown for this unit regardless of the view model's
                // features.
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Если stackPanel_PasswordUShort Видиман
        /// </summary>
        public override Visibility PasswordUShortVisibility
        {
            get
            {
                // The 16-bit password panel is likewise shown unconditionally, so both password
                // panels are visible together.
                return Visibility.Visible;
            }
        }


        /// <summary>
        /// Пароль устройства c типом
        /// </summary>
        public ushort PasswordUShort
        {
            get
            {
                // Reads Password[0] and Password[1] as one 16-bit number in machine byte order; on
                // a little-endian machine, bytes 0x34, 0x12 give 0x1234 = 4660. Bytes past the
                // second are ignored, and BitConverter throws if Password holds fewer than two.
                return (System.BitConverter.ToUInt16(Password.ToArray(), 0));
            }
            set
            {
                // GetBytes of a ushort yields exactly two bytes in the same machine byte order the
                // getter reads, so a value written here reads back unchanged, e.g. 4660 → 0x34,
                // 0x12 → 4660.
                var byteArray = System.BitConverter.GetBytes(value).ToList();
                // Only the first two bytes are overwritten and any further bytes of Password keep
                // their values. Password must already hold at least two elements for the indexed
                // writes.
                for (int i = 0; i < 2; i++)
                {
                    Password[i] = byteArray[i];
                }

                // Both names are raised because PasswordUShortString is computed from the same two
                // bytes and has no storage of its own.
                OnPropertyChanged("PasswordUShort");
                OnPropertyChanged("PasswordUShortString");
            }
        }

        /// <summary>
        /// Text form of PasswordUShort for text input bindings; it stores nothing itself and always
        /// reflects the current bytes.
        /// </summary>
        public string PasswordUShortString
        {
            get
            {
                // Returns the decimal text of the stored number, e.g. 1 gives "1", not the raw
                // text last typed in.
                return PasswordUShort.ToString();
            }
            set
            {
                // The typed text and the current PasswordUShort are both handed to
                // ConvertToUint16Valid. Its result is written through PasswordUShort, which
                // updates the bytes and raises both notifications.
                PasswordUShort = InputValueValidator.ConvertToUint16Valid(value, PasswordUShort);
                // Raised once more after the write so listeners re-read the getter's formatted
                // number.
                OnPropertyChanged("PasswordUShortString");
            }
        }
        #endregion Свойства



        #region Методы - переопределения базового класса

        /// <summary>
        /// Копирует  специфичные данные устройства из копируемого объекта в текущий объект
        /// </summary>
        public override void CopySpecific(Device device)
        {
            // Direct cast, so passing a Device of any other class, including Bzp0203Device, throws
            // InvalidCastException. A null device passes the cast but makes the next line throw
            // NullReferenceException.
            Bzp01Device currentDevice = (Bzp01Device)device;
            // Only the two password bytes are copied, through the setter so bindings are notified;
            // Parameters and other settings are left untouched here.
            PasswordUShort = currentDevice.PasswordUShort;
        }
        #endregion

    }
}

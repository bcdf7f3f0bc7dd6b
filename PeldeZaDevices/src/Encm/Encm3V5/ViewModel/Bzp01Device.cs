/*
 * Models one Bzp01 device on an Encm3V5 view model. It reports a fixed device type and the MODBUS
 * protocol, shows a numeric password, and builds its list of polled parameters. The password has
 * no field of its own: it sits in the first two bytes of the inherited Password collection.
 * PasswordUShort converts those bytes to and from a ushort with BitConverter, and
 * PasswordUShortString wraps that ushort for text input. The constructor fills Parameters, sets
 * the password to 1 and only then calls Init, and CopySpecific copies the password from another
 * Bzp01Device.
 */
using System;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Beyond Device, this class adds only the ushort view of the password and its own parameter
    /// list. All password state is read from and written to the inherited Password bytes, so those
    /// bytes are the single source of truth.
    /// </summary>
    public class Bzp01Device : Device
    {
        #region Overrides of Device

        /// <summary>
        /// The getter returns Bzp01 whatever the object's state, so it reads the same before Init,
        /// after Init and after CopySpecific.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Bzp01; }
        }

        /// <summary>
        /// Fixed at MODBUS regardless of any settings. Bzp0203Device returns the same value, while
        /// Ce6850mDevice returns CE850M.
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        /// <summary>
        /// Returning Visible rather than Collapsed or Hidden makes any WPF element bound to this
        /// property appear, so the password can be edited for this device type.
        /// </summary>
        public override Visibility PasswordVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// This is separate from PasswordVisibility. It governs the ushort form of the password
        /// served by PasswordUShort and PasswordUShortString, and here both return Visible.
        /// </summary>
        public override Visibility PasswordUShortVisibility
        {
            get { return Visibility.Visible; }
        }

        #region Additional variables

        /// <summary>
        /// Treats the first two bytes of Password as one unsigned 16-bit number. Bytes after index
        /// 1 are neither read nor written, so they keep whatever Password already held.
        /// </summary>
        public ushort PasswordUShort
        {
            // BitConverter uses the machine's byte order. On a little-endian machine the bytes
            // [0x34, 0x12] read as 0x1234, which is 4660. Password must hold at least two bytes,
            // or ToUInt16 throws ArgumentException.
            get { return BitConverter.ToUInt16(Password.ToArray(), 0); }
            // The bytes are overwritten in place through the indexer rather than replacing the
            // collection. Any other holder of the same Password object therefore sees the new
            // value.
            set
            {
                // GetBytes on a ushort always yields exactly two bytes in machine order; for
                // example, 4660 gives [0x34, 0x12] on a little-endian machine. That is the order
                // the getter reads back, so a set followed by a get returns the same number.
                var value2 = BitConverter.GetBytes(value).ToList();
                // The bound of 2 matches the size of a ushort. Password needs at least two slots,
                // or the indexer assignment fails.
                for (int i = 0; i < 2; i++)
                {
                    Password[i] = value2[i];
                }
                // Both names are raised because PasswordUShortString is computed from this value
                // and has no backing field. Without the second notification, a view bound only to
                // the text form would keep showing the old number.
                OnPropertyChanged("PasswordUShort");
                OnPropertyChanged("PasswordUShortString");
            }
        }

        /// <summary>
        /// The getter formats the ushort as decimal text. The setter sends edited text through
        /// InputValueValidator and stores the result through PasswordUShort.
        /// </summary>
        public string PasswordUShortString
        {
            // Plain decimal digits with no padding, so a password of 1 reads as "1" and 4660 reads
            // as "4660".
            get { return PasswordUShort.ToString(); }
            set
            {
                // The current PasswordUShort is passed to ConvertToUint16Valid together with the
                // new text. Whatever it returns is assigned through PasswordUShort, which rewrites
                // Password[0] and Password[1] and fires both notifications even when the number is
                // unchanged.
                PasswordUShort = InputValueValidator.ConvertToUint16Valid(value, PasswordUShort);
                // Raises the text notification again after the one from the PasswordUShort setter.
                // A bound view then rereads the text from the stored number, not from the raw
                // input.
                OnPropertyChanged("PasswordUShortString");
            }
        }

        #endregion

        /// <summary>
        /// viewModel goes first to the base constructor, then into every parameter entry along with
        /// this device.
        /// </summary>
        public Bzp01Device(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // Replaces Parameters with a new collection whose entries appear in the order written
            // here. First comes the single TsOprosa state entry, then ParameterAddressTs signals
            // for inputs In 01–In 07, outputs K1–K6 and protection states, then Ti status
            // registers, currents and voltages. Last come two TU entries built by
            // Encm3V5Features.DeviceCreateParameterTu. Inserting or removing an entry shifts the
            // index of every entry after it.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                {

                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),                                                        // Состояние входов дискретных сигналов

                    new ParameterAddressTs("In 01", this, viewModel),                                                                                               // Состояние входа In 01
                    new ParameterAddressTs("In 02", this, viewModel),                                                                                               // Состояние входа In 02
                    new ParameterAddressTs("In 03", this, viewModel),                                                                                               // Состояние входа In 03
                    new ParameterAddressTs("In 04", this, viewModel),                                                                                               // Состояние входа In 04
                    new ParameterAddressTs("In 05", this, viewModel),                                                                                               // Состояние входа In 05
                    new ParameterAddressTs("In 06", this, viewModel),                                                                                               // Состояние входа In 06
                    new ParameterAddressTs("In 07", this, viewModel),                                                                                               // Состояние входа In 07

                    new ParameterAddressTs("K1", this, viewModel),                                                                                                  // Состояние выхода K1
                    new ParameterAddressTs("K2", this, viewModel),                                                                                                  // Состояние выхода K2
                    new ParameterAddressTs("K3", this, viewModel),                                                                                                  // Состояние выхода K3
                    new ParameterAddressTs("K4", this, viewModel),                                                                                                  // Состояние выхода K4
                    new ParameterAddressTs("K5", this, viewModel),                                                                                                  // Состояние выхода K5
                    new ParameterAddressTs("K6", this, viewModel),                                                                                                  // Состояние выхода K6

                    new ParameterAddressTs(Localization.AtsReady, this, viewModel),                                                                                      // АВР готово
                    new ParameterAddressTs(Localization.AtsStart, this, viewModel),                                                                                      // АВР пуск
                    new ParameterAddressTs(Localization.ClosingByAts, this, viewModel),                                                                                  // Включение АВР
                    new ParameterAddressTs(Localization.OpeningByAts, this, viewModel),                                                                                  // Отключение АВР
                    new ParameterAddressTs(Localization.UnsuccessfulAts, this, viewModel),                                                                               // Неуспешное АВР
                    new ParameterAddressTs(Localization.SectionCbClosingByAts, this, viewModel),                                                                         // Включение ВВ отсека АВР
                    new ParameterAddressTs(Localization.SectionCbOpeningByAts, this, viewModel),                                                                         // Отключение ВВ отсека АВР
                    new ParameterAddressTs(Localization.BusCbOpeningByAts, this, viewModel),                                                                             // Отключение рабочего ВВ при неуспешном АВР

                    new ParameterAddressTs(Localization.AutomaticReclosing, this, viewModel),                                                                                  // АПВ
                    new ParameterAddressTs(Localization.UnsuccessfulAutomaticReclosing, this, viewModel),                                                                               // Неуспешное АПВ

                    new ParameterAddressTs(Localization.CircuitBreakerFailureProtection, this, viewModel),                                                                 // УРОВ
                    new ParameterAddressTs(Localization.CircuitBreakerFailureProtectionStart, this, viewModel),                                                             // Пуск УРОВ
                    new ParameterAddressTs(Localization.CurrentStart, this, viewModel),                                                                                  // Пуск по току
                    new ParameterAddressTs(Localization.CbSolenoidFailure, this, viewModel),                                                                             // Обрыв цепей электромагнита отключения (ЭО) выключателя
                    new ParameterAddressTs(Localization.IntermediateState,this,viewModel),                                                                               // Промежуточное положение выключателя
                    new ParameterAddressTs(Localization.CircuitBreakerFailure, this, viewModel),                                                                        // Неисправность выключателя
                    new ParameterAddressTs(Localization.ElectromagnetProtection, this, viewModel),                                                                   // ЭМЗ (включение в КЗ)
                    new ParameterAddressTs(Localization.SpontaneousOpening, this, viewModel),                                                                        // Самопроизвольное отключение
                    new ParameterAddressTs(Localization.BlockingProtection, this, viewModel),                                                                            // Блокировка МТЗ
                    new ParameterAddressTs(Localization.BusCbOpeningByCircuitBreakerFailureProtection, this, viewModel),                                                    // Отключение РВВ при срабатывании УРОВ

                    new ParameterAddressTs(Localization.EarthFault, this, viewModel),                                                                                 // Замыкание на землю
                    new ParameterAddressTs(Localization.ReverseInterlockedBusbarProtection, this, viewModel),                                                            // Блокировка от ошибки персонала (обратная блокировка сборок)
                     
                    new ParameterAddressTs(Localization.Close, this, viewModel),                                                                                             // Включить
                    new ParameterAddressTs(Localization.Open, this, viewModel),                                                                                              // Отключить

                    new ParameterAddressTs(Localization.ManualClosing, this, viewModel),                                                                                    // Включение ВВ оператором
                    new ParameterAddressTs(Localization.ManualOpening, this, viewModel),                                                                                    // Отключение ВВ оператором

                    new ParameterAddressTs(Localization.HardwareFailure, this, viewModel),                                                                               // Аппаратная неисправность
                    new ParameterAddressTs(Localization.BzpIedBlocking, this, viewModel),                                                                                // Блокировка БЗП-ИЭД от контроллера Ensaif
                    new ParameterAddressTs(Localization.Acknowledgment,this, viewModel),                                                                                // Квитирование

                    new ParameterAddressTs(Localization.BzpError, this, viewModel),                                                                                      // Ошибка БЗП-ИЭД
                    new ParameterAddressTs(Localization.BzpIedFailure, this, viewModel),                                                                                 // Неисправность БЗП-ИЭД
                    new ParameterAddressTs(Localization.BzpIedReady, this, viewModel),                                                                                   // БЗП-ИЭД готово
                    new ParameterAddressTs(Localization.BzpIedCall, this, viewModel),                                                                                    // Вызов БЗП-ИЭД

                    new ParameterAddressTs(Localization.PositionRelayIsOn, this, viewModel),                                                                             // Реле положений  включено
                    new ParameterAddressTs(Localization.PositionRelayIsOff, this, viewModel),                                                                            // Реле положений выключено

                    new ParameterAddress(Localization.PhythicalDiDo, ParameterTypeEnum.Ti, this, viewModel),                                                                     // Физическое состояние ДИ/ДО
                    new ParameterAddress(Localization.StatusRegister01, ParameterTypeEnum.Ti, this, viewModel),                                                                  // Регистр состояния 01
                    new ParameterAddress(Localization.StatusRegister23, ParameterTypeEnum.Ti, this, viewModel),                                                                  // Регистр состояния 23
                    new ParameterAddress(Localization.StatusRegister45, ParameterTypeEnum.Ti, this, viewModel),                                                                  // Регистр состояния 45

                    new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),                                                                                     // Ток фазы А
                    new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),                                                                                     // Ток фазы B
                    new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),                                                                                     // Ток фазы C
                    new ParameterAddress("3Io, A", ParameterTypeEnum.Ti, this, viewModel),                                                                                    // Ток нулевой последовательности

                    new ParameterAddress(Localization.VoltageLineABWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),                                                               // Напряжение линейное AB[кВ]
                    new ParameterAddress(Localization.VoltageLineBCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),                                                               // Напряжение линейное BС[кВ]
                    new ParameterAddress(Localization.VoltageLineCAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),                                                               // Напряжение линейное СA[кВ]
                    new ParameterAddress(Localization.ThreeVoltageZeroWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                              // Напряжение нулевой последовательности[кВ]
                    new ParameterAddress(Localization.VoltagePhaseAWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                                 // Напряжение фазное A[кВ]
                    new ParameterAddress(Localization.VoltagePhaseBWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                                 // Напряжение фазное B[кВ]
                    new ParameterAddress(Localization.VoltagePhaseCWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                                 // Напряжение фазное C[кВ]

                    Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 01", this), // Выходной сигнал ТУ 1

                    Encm3V5Features.DeviceCreateParameterTu(viewModel, Localization.Acknowledgment, this)                                                                    // Квитирование
                };
            // Sets the default password to 1, which on a little-endian machine writes Password[0]
            // = 1 and Password[1] = 0. Because this happens before Init, Init already sees the
            // password in place.
            PasswordUShort = 1;

            // Called last, once both Parameters and the password hold this constructor's values.
            // Calling it earlier would run it before the new parameter collection is assigned.
            Init();
        }

        /// <summary>
        /// Copies the only state this class adds, the two-byte password, from another Bzp01Device.
        /// This method touches no other member of Device.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            // A direct cast: a device of another class throws InvalidCastException. A null
            // argument leaves devcopy null, so the next line throws NullReferenceException.
            var devcopy = (Bzp01Device)device;
            // Copying through the property means only Password[0] and Password[1] are overwritten
            // and both change notifications fire. Any later bytes in this device's Password stay
            // as they were.
            PasswordUShort = devcopy.PasswordUShort;
        }

        #endregion
    }
}

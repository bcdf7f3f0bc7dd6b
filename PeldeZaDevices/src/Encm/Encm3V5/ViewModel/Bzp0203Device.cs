/*
 * Models one Bzp0203 device on an Encm3V5 view model. Its password handling and structure match
 * Bzp01Device, but it builds a longer parameter list. The password lives in the first two bytes of
 * the inherited Password collection. PasswordUShort maps them to a ushort through BitConverter,
 * and PasswordUShortString exposes that number as editable text. The constructor replaces
 * Parameters, sets the password to 1 and calls Init last, and CopySpecific transfers the password
 * from another Bzp0203Device.
 */
using System;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// This class repeats Bzp01Device's password members line for line, so a change to the byte
    /// layout in one class does not reach the other. What sets the two apart is the Type value and
    /// the contents of Parameters.
    /// </summary>
    public class Bzp0203Device : Device
    {
        #region Overrides of Device

        /// <summary>
        /// The getter ignores all state, so the type reported before Init, after Init and after
        /// CopySpecific is the same.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            // Bzp0203 is the value that distinguishes this class from Bzp01Device, which shares
            // its protocol and password handling.
            get { return TypePollingDeviceEnum.Bzp0203; }
        }

        /// <summary>
        /// Constant MODBUS, as for Bzp01Device. No setting of this object can change it.
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            // Returned unconditionally; Ce6850mDevice in the same namespace is the class here that
            // returns a different protocol, CE850M.
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        /// <summary>
        /// Visible makes any WPF element bound to this property show, so the password can be edited
        /// for this device.
        /// </summary>
        public override Visibility PasswordVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Governs the ushort form of the password, backed by PasswordUShort and
        /// PasswordUShortString. It returns Visible just like PasswordVisibility, but the two
        /// overrides are independent of each other.
        /// </summary>
        public override Visibility PasswordUShortVisibility
        {
            get { return Visibility.Visible; }
        }

        #region Additional variables

        /// <summary>
        /// Reads and writes only the first two elements of Password. Any elements from index 2
        /// onward are left exactly as they were.
        /// </summary>
        public ushort PasswordUShort
        {
            // Converts in machine byte order. On a little-endian machine, Password starting with
            // [0x01, 0x02] yields 0x0201, which is 513. If Password has fewer than two bytes,
            // ToUInt16 throws ArgumentException.
            get { return BitConverter.ToUInt16(Password.ToArray(), 0); }
            // The setter writes into the existing Password through its indexer instead of
            // assigning a new collection, so every holder of that Password object sees the change.
            set
            {
                // GetBytes on a ushort returns exactly two bytes, low byte first on a
                // little-endian machine. For example, 513 becomes [0x01, 0x02], the same order the
                // getter decodes, so a set followed by a get returns the value unchanged.
                var value2 = BitConverter.GetBytes(value).ToList();
                // Two iterations, one per byte of a ushort. Password must have at least two slots,
                // or the assignment fails.
                for (int i = 0; i < 2; i++)
                {
                    Password[i] = value2[i];
                }
                // Both notifications are needed because PasswordUShortString is derived from this
                // value with no stored copy. Raising only this one would leave text bindings
                // showing the previous number.
                OnPropertyChanged("PasswordUShort");
                OnPropertyChanged("PasswordUShortString");
            }
        }

        /// <summary>
        /// The getter renders the ushort as decimal text. The setter hands typed text to
        /// InputValueValidator and stores the result through PasswordUShort, so the text and
        /// numeric forms always describe the same two bytes.
        /// </summary>
        public string PasswordUShortString
        {
            // No padding or base change, so 1 shows as "1" and 513 as "513".
            get { return PasswordUShort.ToString(); }
            set
            {
                // ConvertToUint16Valid receives both the typed text and the current
                // PasswordUShort. Its return value goes through the PasswordUShort setter, so
                // Password[0], Password[1] and both notifications are refreshed on every text
                // assignment, even when the number stays the same.
                PasswordUShort = InputValueValidator.ConvertToUint16Valid(value, PasswordUShort);
                // A second text notification after the one raised inside the PasswordUShort
                // setter. Views reading the text afterwards get the stored number formatted by the
                // getter, not the raw input.
                OnPropertyChanged("PasswordUShortString");
            }
        }

        #endregion

        /// <summary>
        /// viewModel reaches the base constructor first and is then passed, with this device, to
        /// every parameter entry below.
        /// </summary>
        public Bzp0203Device(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // Assigns a fresh collection in the order written. First comes one TsOprosa state
            // entry. Then come ParameterAddressTs signals for inputs In 01–In 10, outputs K1–K8
            // and protection, ATS and BZP states, followed by Ti registers and measurements. Last
            // come two TU entries from Encm3V5Features.DeviceCreateParameterTu. Compared with
            // Bzp01Device, it adds In 08–In 10, K7–K8, further states such as bus voltage and
            // arc-protection opening, and frequency, power, cos and active-energy readings.
            // Inserting or removing an entry shifts the index of every entry after it.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                {

                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),                           // Состояние входов дискретных сигналов

                    new ParameterAddressTs("In 01", this, viewModel),                                                                                           // Состояние входа In 01
                    new ParameterAddressTs("In 02", this, viewModel),                                                                                           // Состояние входа In 02
                    new ParameterAddressTs("In 03", this, viewModel),                                                                                           // Состояние входа In 03
                    new ParameterAddressTs("In 04", this, viewModel),                                                                                           // Состояние входа In 04
                    new ParameterAddressTs("In 05", this, viewModel),                                                                                           // Состояние входа In 05
                    new ParameterAddressTs("In 06", this, viewModel),                                                                                           // Состояние входа In 06
                    new ParameterAddressTs("In 07", this, viewModel),                                                                                           // Состояние входа In 07
                    new ParameterAddressTs("In 08", this, viewModel),                                                                                           // Состояние входа In 08
                    new ParameterAddressTs("In 09", this, viewModel),                                                                                           // Состояние входа In 09
                    new ParameterAddressTs("In 10", this, viewModel),                                                                                           // Состояние входа In 10

                    new ParameterAddressTs("K1", this, viewModel),                                                                                              // Состояние выхода K1
                    new ParameterAddressTs("K2", this, viewModel),                                                                                              // Состояние выхода K2
                    new ParameterAddressTs("K3", this, viewModel),                                                                                              // Состояние выхода K3
                    new ParameterAddressTs("K4", this, viewModel),                                                                                              // Состояние выхода K4
                    new ParameterAddressTs("K5", this, viewModel),                                                                                              // Состояние выхода K5
                    new ParameterAddressTs("K6", this, viewModel),                                                                                              // Состояние выхода K6
                    new ParameterAddressTs("K7", this, viewModel),                                                                                              // Состояние выхода K7
                    new ParameterAddressTs("K8", this, viewModel),                                                                                              // Состояние выхода K8

                    new ParameterAddressTs(Localization.BusVoltage, this, viewModel),                                                                                  // Наличие напряжения на шинах
                    new ParameterAddressTs(Localization.UnsuccessfulAts, this, viewModel),                                                                             // Неуспешное АВР
                    new ParameterAddressTs(Localization.AtsStart, this, viewModel),                                                                                    // АВР пуск
                    new ParameterAddressTs(Localization.BzpIedOperTime, this, viewModel),                                                                              // Условие срабатывания БЗП-ИЭД
                    new ParameterAddressTs(Localization.BzpIedResetTime, this, viewModel),                                                                             // Условие возврата БЗП-ИЭД
                    new ParameterAddressTs(Localization.BusCbClosingByAts, this, viewModel),                                                                           // Включение рабочего ВВ после успешного АВР
                    new ParameterAddressTs(Localization.BusCbOpeningByAts, this, viewModel),                                                                           // Отключение рабочего ВВ при неуспешном АВР
                    new ParameterAddressTs(Localization.SectionCbClosingByAts, this, viewModel),                                                                       // Включение ВВ отсека АВР
                    new ParameterAddressTs(Localization.SectionCbOpeningByAts, this, viewModel),                                                                       // Отключение ВВ отсека АВР

                    new ParameterAddressTs(Localization.AutomaticReclosing, this, viewModel),                                                                                   // АПВ
                    new ParameterAddressTs(Localization.UnsuccessfulAutomaticReclosing, this, viewModel),                                                                                // Неуспешное АПВ

                    new ParameterAddressTs(Localization.CircuitBreakerFailureProtection, this, viewModel),                                                        // УРОВ
                    new ParameterAddressTs(Localization.CircuitBreakerFailureProtectionStart, this, viewModel),                                                    // Пуск УРОВ
                    new ParameterAddressTs(Localization.CurrentStart, this, viewModel),                                                                                   // Пуск по току
                    new ParameterAddressTs(Localization.CbSolenoidFailure, this, viewModel),                                                                              // Обрыв цепей электромагнита отключения (ЭО) выключателя
                    new ParameterAddressTs(Localization.IntermediateState,this,viewModel),                                                                                // Промежуточное положение выключателя
                    new ParameterAddressTs(Localization.CircuitBreakerFailure, this, viewModel),                                                                   // Неисправность выключателя
                    new ParameterAddressTs(Localization.ElectromagnetProtection, this, viewModel),                                                                  // ЭМЗ (включение в КЗ)
                    new ParameterAddressTs(Localization.SpontaneousOpening, this, viewModel),                                                                       // Самопроизвольное отключение
                    new ParameterAddressTs(Localization.BlockingProtection, this, viewModel),                                                                            // Блокировка защит секции ввода
                    new ParameterAddressTs(Localization.BlockingAutomaticReclosing, this, viewModel),                                                                    // Блокировка АПВ
                    new ParameterAddressTs(Localization.CbOpeningByCircuitBreakerFailureProtection, this, viewModel),                                              // Отключение РВВ при срабатывании УРОВ
                    new ParameterAddressTs(Localization.ТocVoltageFailure, this, viewModel),                                                                             // Неисправность цепей напряжения ТОС

                    new ParameterAddressTs(Localization.EarthFault, this, viewModel),                                                                              // Замыкание на землю
                    new ParameterAddressTs(Localization.ReverseInterlockedBusbarProtection, this, viewModel),                                                      // Блокировка от ошибки персонала (обратная блокировка сборок)

                    new ParameterAddressTs(Localization.BzpIedClose, this, viewModel),                                                                                   // БЗП-ИЭД включить
                    new ParameterAddressTs(Localization.Disabled,this, viewModel),                                                                                       // Запретить БЗП-ИЭД                    

                    new ParameterAddressTs(Localization.BusCbOpeningByArcProtection, this, viewModel),                                                                      // Отключение рабочего ВВ при срабатывании ДЗ
                    new ParameterAddressTs(Localization.OpeningByArcProtection, this, viewModel),                                                        // Отключение от дуговой защиты
                    new ParameterAddressTs(Localization.ManualClosing, this, viewModel),                                                                              // Оперативное включение ВВ
                    new ParameterAddressTs(Localization.ManualOpening, this, viewModel),                                                                              // Оперативное отключение ВВ

                    new ParameterAddressTs(Localization.HardwareFailure, this, viewModel),                                                                         // Аппаратная неисправность
                    new ParameterAddressTs(Localization.Blocking, this, viewModel),                                                                                       // Блокировка от Ensaif
                    new ParameterAddressTs(Localization.Acknowledgment,this, viewModel),                                                                                // Квитирование

                    new ParameterAddressTs(Localization.BzpError, this, viewModel),                                                                                // Ошибка БЗП-ИЭД
                    new ParameterAddressTs(Localization.BzpIedFailure, this, viewModel),                                                                           // Неисправность БЗП-ИЭД
                    new ParameterAddressTs(Localization.BzpIedReady, this, viewModel),                                                                             // БЗП-ИЭД готово
                    new ParameterAddressTs(Localization.BzpIedCall, this, viewModel),                                                                              // Вызов БЗП-ИЭД

                    new ParameterAddressTs(Localization.PositionRelayIsOn, this, viewModel),                                                                             // Реле положений  включено
                    new ParameterAddressTs(Localization.PositionRelayIsOff, this, viewModel),                                                                            // Реле положений выключено

                    new ParameterAddress(Localization.PhythicalDiDo, ParameterTypeEnum.Ti, this, viewModel),                                                     // Физическое состояние ДИ/ДО
                    new ParameterAddress(Localization.StatusRegister01, ParameterTypeEnum.Ti, this, viewModel),                                                  // Регистр состояния 01
                    new ParameterAddress(Localization.StatusRegister23, ParameterTypeEnum.Ti, this, viewModel),                                                  // Регистр состояния 23
                    new ParameterAddress(Localization.StatusRegister45, ParameterTypeEnum.Ti, this, viewModel),                                                  // Регистр состояния 45

                    new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),                                                                             // Ток фазы А
                    new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),                                                                             // Ток фазы B
                    new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),                                                                             // Ток фазы C
                    new ParameterAddress("3Io, A", ParameterTypeEnum.Ti, this, viewModel),                                                                            // Ток нулевой последовательности

                    new ParameterAddress(Localization.VoltageLineABWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),                                                           // Напряжение линейное AB[кВ]
                    new ParameterAddress(Localization.VoltageLineBCWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),                                                           // Напряжение линейное BС[кВ]
                    new ParameterAddress(Localization.VoltageLineCAWithUnitKV, ParameterTypeEnum.Ti, this, viewModel),                                                           // Напряжение линейное СA[кВ]
                    new ParameterAddress(Localization.ThreeVoltageZeroWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                   // Напряжение нулевой последовательности[кВ]
                    new ParameterAddress(Localization.FrequencyWithUnitHz,ParameterTypeEnum.Ti, this,viewModel),                                                         // Частота[Гц]
                    new ParameterAddress(Localization.VoltagePhaseAWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                 // Напряжение фазное A[кВ]
                    new ParameterAddress(Localization.VoltagePhaseBWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                 // Напряжение фазное B[кВ]
                    new ParameterAddress(Localization.VoltagePhaseCWithUnitKV,ParameterTypeEnum.Ti,this,viewModel),                                                 // Напряжение фазное C[кВ]
                    new ParameterAddress(Localization.ActivePowerWithUnitKW,ParameterTypeEnum.Ti,this,viewModel),                                                  // Активная мощность[кВт]
                    new ParameterAddress(Localization.ReactivePowerWithUnitKVar,ParameterTypeEnum.Ti,this,viewModel),                                               // Реактивная мощность[кВАр]
                    new ParameterAddress(Localization.ApparentPowerWithUnitKVa,ParameterTypeEnum.Ti,this,viewModel),                                                // Полная мощность[кВА]
                    new ParameterAddress("cos",ParameterTypeEnum.Ti,this,viewModel),                                                                                      // Косинус 
                    new ParameterAddress(Localization.ActiveEnergyWithUnitKWH,ParameterTypeEnum.Ti,this,viewModel),                                                 // Активная энергия[кВт*ч]

                    Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 01", this), // Выходной сигнал ТУ 1

                    Encm3V5Features.DeviceCreateParameterTu(viewModel, Localization.Acknowledgment, this)                                                                    // Квитирование
                };
            // Sets the default password to 1, which is Password[0] = 1 and Password[1] = 0 on a
            // little-endian machine. It is set before Init, so Init runs with this password
            // already stored.
            PasswordUShort = 1;

            // Runs only after Parameters and the password have been assigned. Moving it above the
            // collection assignment would make it run before this device's parameters exist.
            Init();
        }

        /// <summary>
        /// Transfers the one piece of state this class adds, the ushort password, from another
        /// Bzp0203Device. No other member of Device is copied by this method.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            // An explicit cast: any other Device subclass, including Bzp01Device, throws
            // InvalidCastException here. A null argument gives a null devcopy and a
            // NullReferenceException on the next line.
            var devcopy = (Bzp0203Device)device;
            // The copy goes through the property pair, so only Password[0] and Password[1] change
            // and both notifications fire. Any extra trailing bytes in this device's Password are
            // kept.
            PasswordUShort = devcopy.PasswordUShort;
        }

        #endregion
    }
}

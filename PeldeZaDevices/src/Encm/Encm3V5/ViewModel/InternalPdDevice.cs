/*
 * Holds the settings of one internal-polling device in the Encm3V5 configuration: the position,
 * ground and blocking telesignal selections with their inversion flags, the drive timing, the
 * battery and temperature alarm thresholds, and two TU settings. Each numeric property clamps its
 * value in its setter. Each matching string property parses text through InputValueValidator,
 * scales it, and assigns it through the numeric setter so that the clamping still applies. The
 * constructor builds Parameters in a fixed order that depends on the new-parameters feature check,
 * then sets NumTu, appends the polling-state entry and calls Init. CopySpecific pushes this
 * instance's settings into another InternalPdDevice.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Внутренний опрос
    /// </summary>
    public class InternalPdDevice:Device
    {
        #region Параметры, не привязанные к свойствам

        /// <summary>
        /// Устройство позиционнного ТС
        /// </summary>
        private Device _posDevice;

        /// <summary>
        /// Задействованный ТС позиции
        /// </summary>
        private ParameterAddress _posTs1;

        /// <summary>
        /// Индекс выбранного ТС отключено
        /// </summary>
        private ushort _posTsOffIndex;

        /// <summary>
        /// Inversion flag for the first position telesignal, exposed through InverseTs1.
        /// </summary>
        private bool _inverseTs1;

        /// <summary>
        /// Задействованный ТС позиции
        /// </summary>
        private ParameterAddress _posTs2;

        /// <summary>
        /// Индекс выбранного ТС включено
        /// </summary>
        private ushort _posTsOnIndex;

        /// <summary>
        /// Inversion flag for the second position telesignal, exposed through InverseTs2.
        /// </summary>
        private bool _inverseTs2;

        /// <summary>
        /// Индекс выбранного ТС заземления
        /// </summary>
        private ushort _posTsGndIndex;

        /// <summary>
        /// Inversion flag paired with the ground telesignal index, exposed through InverseTsGnd.
        /// </summary>
        private bool _inverseTsGnd;

        /// <summary>
        /// Device that supplies the blocking telesignal; setting it through PosTsBlockDevice
        /// refreshes ListPosTsBlock.
        /// </summary>
        private Device _posTsBlockDevice;

        /// <summary>
        /// Задействованный ТС позиции
        /// </summary>
        private ParameterAddress _posTsBlock;

        /// <summary>
        /// Индекс выбранного ТС блокировки
        /// </summary>
        private ushort _posTsBlockIndex;

        private bool _inverseTsBlock;

        /// <summary>
        /// Backing value for SoftStart; no range or dependency is attached to it.
        /// </summary>
        private bool _softStart;

        /// <summary>
        /// Backing value for Reverse; no range or dependency is attached to it.
        /// </summary>
        private bool _reverse;

        /// <summary>
        /// Время работы привода
        /// </summary>
        private ushort _maxWorkTime;

        /// <summary>
        /// Пауза между попытками переключения
        /// </summary>
        private ushort _attemptPause;

        /// <summary>
        /// Количество попыток переключения
        /// </summary>
        private ushort _attemptCount;

        /// <summary>
        /// Аварийное напряжение батареи по нижнему порогу
        /// </summary>
        private ushort _batteryVoltageLow;

        /// <summary>
        /// Аварийное напряжение батареи по верхнему порогу
        /// </summary>
        private ushort _batteryVoltageHigh;

        /// <summary>
        /// Таймер аварии на пониженном напряжении двигателя
        /// </summary>
        private ushort _batteryVoltageLowTimeDelay;

        /// <summary>
        /// Аварийная температура по нижнему порогу
        /// </summary>
        private short _temperatureLow;

        /// <summary>
        /// Аварийная температура по верхнему порогу
        /// </summary>
        private short _temperatureHigh;






        #endregion

        #region Свойства

        /// <summary>
        /// Тип устройства
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.InternalPD; }
        }

        /// <summary>
        /// Порт
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            // Reports no polling protocol for this device type.
            get { return TypePollingProtocolEnum.None; }
        }

        /// <summary>
        /// Участвует в списке внутреннего опроса
        /// </summary>
        public override bool InternalPdAvailable
        {
            // Always true for this class.
            get { return true; }
        }

        /// <summary>
        /// Видимость ТУ
        /// </summary>
        public override Visibility NumTuVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Количество ТУ
        /// </summary>
        public override ushort NumTu
        {
            get { return _numTU; }
            set
            {
                // The count is clamped to the range from 1 to the feature's DO count, e.g. with a
                // limit of 2, an input of 0 becomes 1 and an input of 5 becomes 2.
                if (value < 1)
                {
                    value = 1;
                }
                if (value > Encm3V5Features.Device_InternalPdDevice_DoCount(_viewModel))
                {
                    value = Encm3V5Features.Device_InternalPdDevice_DoCount(_viewModel);
                }
                // The clamped value is stored first without an update, and then
                // UpdateDynamicParameters is run once using the stored field, so the parameter
                // list is rebuilt only for an in-range count.
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU,ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }

        /// <summary>
        /// Видимость дополнительных настроек
        /// </summary>
        public bool InternalPdDevice_IsNewParameters
        {
            get
            {
                // The feature check runs again on every read and nothing is cached;
                // InternalPdDevice_IsOldParameters is its negation, so exactly one of the two is
                // true.
                return Encm3V5Features.Device_InternalPdDevice_NewParameters_IsSupport(_viewModel);
            }
        }
        /// <summary>
        /// Видимость дополнительных настроек
        /// </summary>
        public bool InternalPdDevice_IsOldParameters
        {
            get { return !InternalPdDevice_IsNewParameters; }
        }

        /// <summary>
        /// Список доступных названий для внутренних ТС
        /// </summary>
        public List<string> ListInternalTs { get; set; }

        /// <summary>
        /// Список доступных устройств позиции
        /// </summary>
        public List<Device> ListPosDevices
        {
            get
            {
                // Rebuilt on every read, this list holds each device in the view model that has at
                // least one Ts parameter, kept in the view model's order.
                return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p=>p.ParameterType == ParameterTypeEnum.Ts).ToList().Count>0).ToList();
            }
        }

        /// <summary>
        /// Устройство, на котором находится ТС
        /// </summary>
        public Device PosDevice
        {
            get { return _posDevice; }
            set
            {
                // Changing the device raises ListPosTs so the telesignal choices follow it; PosTs1
                // and PosTs2 are left as they are.
                _posDevice = value;
                OnPropertyChanged("ListPosTs");
                OnPropertyChanged("PosDevice");
            }
        }

        /// <summary>
        /// Список доступных ТС для позиции
        /// </summary>
        public List<ParameterAddress> ListPosTs
        {
            get
            {
                var d = PosDevice;
                // Returns null rather than an empty list when no device is chosen, so bindings
                // must accept null.
                if (d == null)
                {
                    return null;
                }
                return d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            }
        }

        /// <summary>
        /// Задейстованный ТС
        /// </summary>
        public ParameterAddress PosTs1
        {
            get { return _posTs1; }
            set
            {
                _posTs1 = value;
                OnPropertyChanged("PosTs1");
            }
        }

        /// <summary>
        /// Индекс ТС в списке ТС из устройства
        /// </summary>
        public ushort PosTsOffIndex
        {
            get { return _posTsOffIndex; }
            set
            {
                // Stored without any range check against the six entries of ListInternalTs.
                _posTsOffIndex = value;
                OnPropertyChanged("PosTsOffIndex");
            }
        }

        public string InverseTs1Description
        {
            // All four inversion captions share the same localized text, and each tooltip simply
            // returns its caption.
            get { return Localization.Invert; }
        }

        public string InverseTs1ToolTip
        {
            get { return InverseTs1Description; }
        }

        public bool InverseTs1
        {
            get { return _inverseTs1; }
            set
            {
                _inverseTs1 = value;
                OnPropertyChanged("InverseTs1");
            }
        }

        

        /// <summary>
        /// Задейстованный ТС
        /// </summary>
        public ParameterAddress PosTs2
        {
            get { return _posTs2; }
            set
            {
                _posTs2 = value;
                OnPropertyChanged("PosTs2");
            }
        }

        /// <summary>
        /// Индекс ТС в списке ТС из устройства
        /// </summary>
        public ushort PosTsOnIndex
        {
            get { return _posTsOnIndex; }
            set
            {
                _posTsOnIndex = value;
                OnPropertyChanged("PosTsOnIndex");
            }
        }

        public string InverseTs2Description
        {
            get { return Localization.Invert; }
        }

        public string InverseTs2ToolTip
        {
            get { return InverseTs2Description; }
        }

        public bool InverseTs2
        {
            get { return _inverseTs2; }
            set
            {
                _inverseTs2 = value;
                OnPropertyChanged("InverseTs2");
            }
        }

        /// <summary>
        /// Индекс ТС в списке ТС из устройства
        /// </summary>
        public ushort PosTsGndIndex
        {
            get { return _posTsGndIndex; }
            set
            {
                _posTsGndIndex = value;
                OnPropertyChanged("PosTsGndIndex");
            }
        }

        public string InverseTsGndDescription
        {
            get { return Localization.Invert; }
        }

        public string InverseTsGndToolTip
        {
            get { return InverseTsGndDescription; }
        }

        public bool InverseTsGnd
        {
            get { return _inverseTsGnd; }
            set
            {
                _inverseTsGnd = value;
                OnPropertyChanged("InverseTsGnd");
            }
        }

        /// <summary>
        /// Устройство ТС блокировки
        /// </summary>
        public Device PosTsBlockDevice
        {
            get { return _posTsBlockDevice; }
            set
            {
                _posTsBlockDevice = value;
                OnPropertyChanged("ListPosTsBlock");
                OnPropertyChanged("PosTsBlockDevice");
            }
        }

        /// <summary>
        /// Список доступных ТС блокировки
        /// </summary>
        public List<ParameterAddress> ListPosTsBlock
        {
            get
            {
                var d = PosTsBlockDevice;
                if (d == null)
                {
                    return null;
                }
                return d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            }
        }

        /// <summary>
        /// Задейстованный ТС
        /// </summary>
        public ParameterAddress PosTsBlock
        {
            get { return _posTsBlock; }
            set
            {
                _posTsBlock = value;
                OnPropertyChanged("PosTsBlock");
            }
        }

        /// <summary>
        /// Индекс ТС блокировки в списке ТС из устройства
        /// </summary>
        public ushort PosTsBlockIndex
        {
            get { return _posTsBlockIndex; }
            set
            {
                _posTsBlockIndex = value;
                OnPropertyChanged("PosTsBlockIndex");
            }
        }

        public string InverseTsBlockDescription
        {
            get { return Localization.Invert; }
        }

        public string InverseTsBlockToolTip
        {
            get { return InverseTsBlockDescription; }
        }

        public bool InverseTsBlock
        {
            get { return _inverseTsBlock; }
            set
            {
                _inverseTsBlock = value;
                OnPropertyChanged("InverseTsBlock");
            }
        }

        public string SoftStartDescription
        {
            // A fixed literal rather than a localized resource, unlike the inversion captions.
            get { return "Soft Start"; }
        }
        public string SoftStartToolTip
        {
            get { return SoftStartDescription; }
        }
        public bool SoftStart
        {
            get { return _softStart; }
            set
            {
                _softStart = value;
                OnPropertyChanged("SoftStart");
            }
        }

        public string ReverseDescription
        {
            get { return "Reverse"; }
        }
        public string ReverseToolTip
        {
            get { return ReverseDescription; }
        }
        public bool Reverse
        {
            get { return _reverse; }
            set
            {
                _reverse = value;
                OnPropertyChanged("Reverse");
            }
        }

        /// <summary>
        /// Время работы привода
        /// </summary>
        public ushort MaxWorkTime
        {
            get
            {
                return _maxWorkTime; 
            }
            set
            {
                // Clamps to the range 4 to 63, e.g. 2 becomes 4 and 100 becomes 63.
                _maxWorkTime = value < 4 ? (ushort)4 : (value > 63) ? (ushort)63 : value;
                OnPropertyChanged("MaxWorkTime");
                OnPropertyChanged("MaxWorkTimeString");
            }
        }
        /// <summary>
        /// Строка максимального времени работы привода
        /// </summary>
        public string MaxWorkTimeString
        {
            // Shown as the stored value times 100, e.g. 10 is shown as "1000".
            get { return $"{MaxWorkTime*100}"; }
            set
            {
                // Text is parsed as uint, falling back to the current displayed value, then
                // divided by 100 with truncation and masked to 16 bits before the setter clamps
                // it. For example, "1550" gives 15 and "250" gives 2, which the setter raises to
                // 4. Invalid text gives back the current value unchanged. "9999999" gives 99999,
                // which masks to 34463 and is then clamped to 63.
                MaxWorkTime = (ushort)((InputValueValidator.ConvertToUint32Valid(value, (uint)(MaxWorkTime*100))/100) & 0xFFFF);
                // Raised again here so the text box resyncs even when the parsed value was
                // truncated or clamped to the same number.
                OnPropertyChanged("MaxWorkTimeString");
            }
        }

        /// <summary>
        /// Пауза между попытками переключения
        /// </summary>
        public ushort AttemptPause
        {
            get { return _attemptPause; }
            set
            {
                // Only an upper bound of 63 applies, so 0 is accepted.
                _attemptPause = (value > 63) ? (ushort)63 : value;
                OnPropertyChanged("AttemptPause");
                OnPropertyChanged("AttemptPauseString");
            }
        }

        /// <summary>
        /// Строка паузы между попытками переключения
        /// </summary>
        public string AttemptPauseString
        {
            get { return AttemptPause.ToString(); }
            set
            {
                // The current pause is passed as the fallback, so text that fails to parse leaves
                // the value unchanged.
                AttemptPause = InputValueValidator.ConvertToUint16Valid(value, AttemptPause);
                OnPropertyChanged("AttemptPauseString");
            }
        }

        /// <summary>
        /// Максимальное количество попыток переключения
        /// </summary>
        public ushort AttemptCount
        {
            get { return _attemptCount; }
            set
            {
                // No range is enforced on the attempt count.
                _attemptCount = value;
                OnPropertyChanged("AttemptCount");
                OnPropertyChanged("AttemptCountString");
            }
        }

        /// <summary>
        /// Строка максимального количества попыток переключения
        /// </summary>
        public string AttemptCountString
        {
            get { return AttemptCount.ToString(); }
            set
            {
                AttemptCount = InputValueValidator.ConvertToUint16Valid(value, AttemptCount);
                OnPropertyChanged("AttemptCountString");
            }
        }
        /// <summary>
        /// Аварийное напряжение батареи по нижнему порогу
        /// </summary>
        public ushort BatteryVoltageLow
        {
            get { return _batteryVoltageLow; }
            set 
            {
                // Only a lower bound of 700 applies, which is shown as 7 through the 0.01 scale.
                _batteryVoltageLow = (value < 700) ? (ushort)700 : value;
                OnPropertyChanged("BatteryVoltageLow");
            }
        }
        /// <summary>
        /// Строка аварийного напряжения батареи по нижнему порогу
        /// </summary>
        public string BatteryVoltageLowString
        {
            // Formatted as a double with the current culture, e.g. 1250 is shown as 12.5 with that
            // culture's decimal separator.
            get { return $"{BatteryVoltageLow*0.01}"; }
            set 
            {
                // uint.MaxValue serves as the parse-failure marker, so invalid text keeps the
                // current threshold. Valid input is multiplied by 100 and masked to 16 bits. For
                // example, "12" becomes 1200, and "5" becomes 500, which the setter raises to 700.
                // "700" becomes 70000, which masks to 4464.
                var v = InputValueValidator.ConvertToUint32Valid(value, uint.MaxValue);
                BatteryVoltageLow = v == uint.MaxValue ? BatteryVoltageLow : (ushort)((v * 100) & 0xFFFF);
                // The numeric setter does not raise BatteryVoltageLowString, so the string
                // notification is raised here; setting BatteryVoltageLow directly does not refresh
                // the text.
                OnPropertyChanged("BatteryVoltageLow");
                OnPropertyChanged("BatteryVoltageLowString");
            }
        }
        /// <summary>
        /// Аварийное напряжение батареи по верхнему порогу
        /// </summary>
        public ushort BatteryVoltageHigh
        {
            get { return _batteryVoltageHigh; }
            set
            {
                // Only an upper bound of 2500 applies, which is shown as 25 through the 0.01
                // scale.
                _batteryVoltageHigh = (value > 2500) ? (ushort)2500 : value;
                OnPropertyChanged("BatteryVoltageHigh");
            }
        }/// <summary>
         /// Строка аварийного напряжения батареи по верхнему порогу
         /// </summary>
        public string BatteryVoltageHighString
        {
            get { return $"{BatteryVoltageHigh * 0.01}"; }
            set
            {
                var v = InputValueValidator.ConvertToUint32Valid(value, uint.MaxValue);
                // This uses the same parse, marker and ×100 path as the lower threshold, e.g. "30"
                // becomes 3000, which is clamped to 2500.
                BatteryVoltageHigh = v == uint.MaxValue ? BatteryVoltageHigh : (ushort)((v * 100) & 0xFFFF);
                OnPropertyChanged("BatteryVoltageHigh");
                OnPropertyChanged("BatteryVoltageHighString");
            }
        }

        /// <summary>
        /// Таймер аварии на пониженном напряжении двигателя
        /// </summary>
        public ushort BatteryVoltageLowTimeDelay
        {
            get { return _batteryVoltageLowTimeDelay; }
            set
            {
                // Capped at 3000 with no scaling; the text is stored as typed.
                _batteryVoltageLowTimeDelay = (value > 3000) ? (ushort)3000 : value;
                OnPropertyChanged("BatteryVoltageLowTimeDelay");
            }
        }/// <summary>
         /// Строка таймера аварии на пониженном напряжении двигателя
         /// </summary>
        public string BatteryVoltageLowTimeDelayString
        {
            get { return $"{BatteryVoltageLowTimeDelay}"; }
            set
            {
                // Parsed straight to ushort, with the current delay as the fallback for invalid
                // text.
                BatteryVoltageLowTimeDelay = InputValueValidator.ConvertToUint16Valid(value, BatteryVoltageLowTimeDelay);
                OnPropertyChanged("BatteryVoltageLowTimeDelay");
                OnPropertyChanged("BatteryVoltageLowTimeDelayString");
            }
        }

        /// <summary>
        /// Аварийная температура по нижнему порогу
        /// </summary>
        public short TemperatureLow
        {
            get { return _temperatureLow; }
            set 
            {
                // Only a lower bound of -300 applies, which is shown as -30 through the 0.1 scale.
                _temperatureLow = (value < -300) ? (short)-300 : value;
                OnPropertyChanged("TemperatureLow");
            }
        }/// <summary>
         /// Строка аварийной температуры по нижнему порогу
         /// </summary>
        public string TemperatureLowString
        {
            // Shown as the stored value times 0.1, e.g. -125 is shown as -12.5 in the current
            // culture's format.
            get { return $"{TemperatureLow*0.1}"; }
            set 
            {
                // short.MinValue marks a parse failure and keeps the current value. Valid input is
                // multiplied by 10 as an int and then cast to short. For example, "-45" gives
                // -450, which is clamped to -300. "5000" gives 50000, which wraps to -15536 and is
                // then raised to -300.
                var t = InputValueValidator.ConvertToInt16Valid(value, short.MinValue);
                TemperatureLow = t == short.MinValue ? TemperatureLow : (short)(t * 10);
                OnPropertyChanged("TemperatureLowString");
            }
        }
        /// <summary>
        /// Аварийная температура по верхнему порогу
        /// </summary>
        public short TemperatureHigh
        {
            get { return _temperatureHigh; }
            set 
            {
                // Only an upper bound of 800 applies, which is shown as 80 through the 0.1 scale.
                _temperatureHigh = (value > 800) ? (short)800 : value;
                OnPropertyChanged("TemperatureHigh");
            }
        }/// <summary>
         /// Строка аварийной температуры по верхнему порогу
         /// </summary>
        public string TemperatureHighString
        {
            get { return $"{TemperatureHigh*0.1}"; }
            set
            {
                var t = InputValueValidator.ConvertToInt16Valid(value, short.MinValue);
                // This uses the same ×10 path as the low threshold, e.g. "70" gives 700 and "90"
                // gives 900, which is clamped to 800.
                TemperatureHigh = t == short.MinValue ? TemperatureHigh : (short)(t * 10);
                OnPropertyChanged("TemperatureHighString");
            }
        }

        /// <summary>
        /// Настройка ТУ 1
        /// </summary>
        public InternalPdDeviceTu Tu1 { get; set; }

        /// <summary>
        /// Настройка ТУ 2
        /// </summary>
        public InternalPdDeviceTu Tu2 { get; set; }

        #endregion
        /// <summary>
        /// Parameters is replaced before anything is added, so the order of entries here defines
        /// their positions in the list.
        /// </summary>
        public InternalPdDevice(Encm3V5ViewModel viewModel):base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>();
            // With new-parameter support, six Ts entries are created (on, off, ground, voltage,
            // temperature, blocking); without it, three are created (position, voltage,
            // temperature).
            if (Encm3V5Features.Device_InternalPdDevice_NewParameters_IsSupport(viewModel))
            {
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " вкл.", this, viewModel));
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " откл.", this, viewModel));
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " заземл.", this, viewModel));
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " " + Localization.Voltage, this, viewModel));
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " " + Localization.Temperature, this, viewModel));
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " блокировки", this, viewModel));
            }
            else
            {
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " " + Localization.Position, this, viewModel));
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " " + Localization.Voltage, this, viewModel));
                Parameters.Add(new ParameterAddressTs(Localization.Ts + " " + Localization.Temperature, this, viewModel));
            }
            // Five Ti entries follow the Ts entries in both branches.
            Parameters.Add(new ParameterAddress(Localization.Voltage, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.Temperature, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Среднее напряжение", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Минимальное напряжение", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Счётчик операций", ParameterTypeEnum.Ti, this, viewModel));
            // Assigning through the NumTu setter clamps the value and calls
            // UpdateDynamicParameters after the Ts and Ti entries exist but before the
            // polling-state entry is appended.
            NumTu = 1;
            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            // Init runs after the full parameter list is in place; DisableTsOprosa is set only
            // afterwards.
            Init();
            DisableTsOprosa = true;

            // Both TU settings are built from the view model, which they query for their device
            // and TU lists.
            Tu1 = new InternalPdDeviceTu(_viewModel);
            Tu2 = new InternalPdDeviceTu(_viewModel);

            // Six fixed internal telesignal captions, numbered 1 to 6.
            ListInternalTs = new List<string>() {Localization.Ts+" 1", Localization.Ts + " 2", Localization.Ts + " 3",
                Localization.Ts + " 4", Localization.Ts + " 5", Localization.Ts + " 6" };
        }


        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException if the target is not an InternalPdDevice.
            var dev = (InternalPdDevice) device;
            
            // Values are copied from this instance to the target through the target's setters, so
            // clamping and change notifications run there as well.
            dev.PosTs1 = PosTs1;
            dev.InverseTs1 = InverseTs1;
            dev.PosTs2 = PosTs2;
            dev.InverseTs2 = InverseTs2;
            dev.MaxWorkTime = MaxWorkTime;
            dev.AttemptPause = AttemptPause;
            dev.AttemptCount = AttemptCount;
            dev.BatteryVoltageLow = BatteryVoltageLow;
            dev.BatteryVoltageHigh = BatteryVoltageHigh;
            dev.BatteryVoltageLowTimeDelay = BatteryVoltageLowTimeDelay;
            dev.TemperatureLow = TemperatureLow;
            dev.TemperatureHigh = TemperatureHigh;
            // InternalPdDeviceTu.Copy writes the object it is called on into its argument.
            dev.Tu1.Copy(Tu1);
            dev.Tu2.Copy(Tu2);
            
        }
    }
}

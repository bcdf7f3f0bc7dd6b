using System.Globalization;
using PeldeZa.Encs.Common;
using EnsCommon;
using PeldeZa.Properties;
using TypeConverter = PeldeZa.Devices.Bradalia.Common.TypeConverter;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// Адаптивный алгоритм
    /// </summary>
    public class AlgoritmAdaptiveSettings : NotifyPropertyChanged
    {
        #region Поля

        private bool _enableAbsolut;

        private ushort _deltaAbsolut;

        private bool _enableRelative;

        private ushort _deltaRelative;

        private bool _enableLimit;

        private ushort _upperBound;

        private ushort _lowerBound;

        #endregion Поля

        #region Свойства

        /// <summary>
        /// Абсолютный адаптивный алгоритм авторизован?
        /// </summary>
        public string EnableAbsolutDescription => Localization.EnableAbsolutPropertyDescription;

        public string EnableAbsolutToolTip => EnableAbsolutDescription;

        /// <summary>
        /// Абсолютный адаптивный алгоритм авторизован?
        /// </summary>
        public bool EnableAbsolut
        {
            get { return _enableAbsolut; }
            set
            {
                _enableAbsolut = value;
                OnPropertyChanged("EnableAbsolut");
                OnPropertyChanged("EnableAbsolutString");
            }
        }

        /// <summary>
        /// Абсолютный адаптивный алгоритм авторизован?
        /// </summary>
        public string EnableAbsolutString => TypeConverter.BoolToString(EnableAbsolut);

        /// <summary>
        /// Абсолютный адаптивный алгоритм: размер шага
        /// </summary>
        public string DeltaAbsolutDescription => Localization.DeltaAbsolutPropertyDescription;

        public string DeltaAbsolutToolTip => DeltaAbsolutDescription;

        /// <summary>
        /// Абсолютный адаптивный алгоритм: размер шага
        /// </summary>
        public ushort DeltaAbsolut
        {
            get { return _deltaAbsolut; }
            set
            {
                _deltaAbsolut = value;
                OnPropertyChanged("DeltaAbsolut");
                OnPropertyChanged("DeltaAbsolutString");
            }
        }

        /// <summary>
        /// Абсолютный адаптивный алгоритм: размер шага
        /// </summary>
        public string DeltaAbsolutString
        {
            get { return DeltaAbsolut.ToString(); }
            set
            {
                // If the text cannot be parsed, the current value is passed in as the value to
                // keep. The string notification is raised again afterwards so the bound text box
                // is reset even when the number did not change.
                DeltaAbsolut = value.ConvertToUint16Valid(DeltaAbsolut);
                OnPropertyChanged("DeltaAbsolutString");
            }
        }

        /// <summary>
        /// Относительный адаптивный алгоритм авторизован?
        /// </summary>
        public string EnableRelativeDescription => Localization.EnableRelativePropertyDescription;

        public string EnableRelativeToolTip => EnableRelativeDescription;

        /// <summary>
        /// Относительный адаптивный алгоритм авторизован?
        /// </summary>
        public bool EnableRelative
        {
            get { return _enableRelative; }
            set
            {
                _enableRelative = value;

                OnPropertyChanged("EnableRelative");
                OnPropertyChanged("EnableRelativeString");
            }
        }

        /// <summary>
        /// Относительный адаптивный алгоритм авторизован?
        /// </summary>
        public string EnableRelativeString => TypeConverter.BoolToString(EnableRelative);

        /// <summary>
        /// Относительный адаптивный алгоритм: размер шага
        /// </summary>
        public string DeltaRelativeDescription => Localization.DeltaRelativePropertyDescription;

        /// <summary>
        /// Относительный адаптивный алгоритм: размер шага
        /// </summary>
        public string DeltaRelativeToolTip => DeltaRelativeDescription;

        /// <summary>
        /// Относительный адаптивный алгоритм: размер шага
        /// </summary>
        public ushort DeltaRelative
        {
            get { return _deltaRelative; }
            set
            {
                _deltaRelative = value;
                UpdateDeltaRelative();
            }
        }

        /// <summary>
        /// Относительный адаптивный алгоритм: размер шага
        /// </summary>
        public float DeltaRelativeFloat
        {
            // DeltaRelative stores the relative step in 1/256 units, and this getter shows it as a
            // percentage. Example: 64 gives 64 * 100 / 256 = 25.0, and 128 gives 50.0.
            get { return DeltaRelative * 100 / 256f; }
            set
            {
                // Input above 100% is clamped to 256, the raw value for 100%. Input below zero is
                // clamped to 0. This keeps Convert.ToUInt16 inside the ushort range.
                if (value > 100)
                {
                    DeltaRelative = 256;
                }
                else if (value < 0)
                {
                    DeltaRelative = 0;
                }
                else
                {
                    // Convert.ToUInt16 rounds to the nearest integer rather than truncating.
                    // Example: 10% gives 25.6, which is stored as 26 and read back as 10.15625,
                    // shown as "10.2".
                    DeltaRelative = System.Convert.ToUInt16(value * 256 / 100);
                }
                // The DeltaRelative setter has already raised these notifications. This second
                // call repeats them and does nothing more.
                UpdateDeltaRelative();
            }
        }

        /// <summary>
        /// Относительный адаптивный алгоритм: размер шага
        /// </summary>
        public string DeltaRelativeString
        {
            // The invariant culture with one decimal keeps the text format the same on every
            // system locale. Example: 26 is shown as "10.2".
            get { return DeltaRelativeFloat.ToString("F1", CultureInfo.InvariantCulture); }
            set
            {
               // If the text cannot be parsed, the current percentage is passed in as the value to
               // keep. This assumes that is what ConvertToFloatValid returns on failure.
               DeltaRelativeFloat = value.ConvertToFloatValid(DeltaRelativeFloat);
               UpdateDeltaRelative();
            }
        }

        /// <summary>
        /// Относительный адаптивный алгоритм: размер шага [количество]%
        /// </summary>
        public string DeltaRelativeStringDecription => $"{DeltaRelativeString}%";

        /// <summary>
        /// Every view of the relative step is refreshed together, including the "%" description
        /// string, because they all derive from DeltaRelative.
        /// </summary>
        private void UpdateDeltaRelative()
        {
            OnPropertyChanged("DeltaRelative");
            OnPropertyChanged("DeltaRelativeString");
            OnPropertyChanged("DeltaRelativeStringDecription");
        }

        /// <summary>
        /// Отсечка: включение
        /// </summary>
        public bool EnableLimit
        {
            get { return _enableLimit; }
            set
            {
                _enableLimit = value;
                OnPropertyChanged("EnableLimit");
                OnPropertyChanged("EnableLimitString");
            }
        }

        /// <summary>
        /// Отсечка: включение
        /// </summary>
        public string EnableLimitString => TypeConverter.BoolToString(EnableLimit);

        /// <summary>
        /// Отсечка: включение
        /// </summary>
        public string EnableLimitDescription => Localization.EnableLimitPropertyDescription;

        public string EnableLimitToolTip => EnableLimitDescription;

        /// <summary>
        /// Отсечка: Нижний - верхний предел
        /// </summary>
        public string BoundStringDescription => $"{LowerBoundString} - {UpperBoundString}";

        /// <summary>
        /// Отсечка: верхний предел
        /// </summary>
        public string UpperBoundDescription => Localization.LimitMax;

        public string UpperBoundToolTip => EnableLimitDescription;

        /// <summary>
        /// Отсечка: верхний предел
        /// </summary>
        public ushort UpperBound
        {
            get { return _upperBound; }
            set
            {
                _upperBound = value;
                OnPropertyChanged("UpperBound");
                OnPropertyChanged("UpperBoundString");
            }
        }

        /// <summary>
        /// Отсечка: верхний предел
        /// </summary>
        public string UpperBoundString
        {
            get { return UpperBound.ToString(); }
            set
            {
                // This follows the same fallback-to-current rule as DeltaAbsolutString. The setter
                // does not check that the upper bound is at least LowerBound.
                UpperBound = value.ConvertToUint16Valid(UpperBound);
                OnPropertyChanged("UpperBoundString");
            }
        }

        /// <summary>
        /// Отсечка: нижний предел
        /// </summary>
        public string LowerBoundDescription => Localization.LimitMin;

        public string LowerBoundToolTip => EnableLimitDescription;

        /// <summary>
        /// Отсечка: нижний предел
        /// </summary>
        public ushort LowerBound
        {
            get { return _lowerBound; }
            set
            {
                _lowerBound = value;
                OnPropertyChanged("LowerBound");
                OnPropertyChanged("LowerBoundString");
            }
        }

        /// <summary>
        /// Отсечка: нижний предел
        /// </summary>
        public string LowerBoundString
        {
            get { return LowerBound.ToString(); }
            set
            {
                // This follows the same fallback-to-current rule. The order of the lower and upper
                // bounds is not enforced here.
                LowerBound = value.ConvertToUint16Valid(LowerBound);
                OnPropertyChanged("LowerBoundString");
            }
        }

        #endregion Свойства

        #region Конструкторы

        public AlgoritmAdaptiveSettings()
        {
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// All seven settings are copied through their setters, so each one raises its own change
        /// notifications. The absolute step goes through its string form, which parses back to the
        /// same ushort.
        /// </summary>
        public void Copy(AlgoritmAdaptiveSettings adaptiveSettings)
        {
            EnableAbsolut = adaptiveSettings.EnableAbsolut;
            EnableRelative = adaptiveSettings.EnableRelative;
            EnableLimit = adaptiveSettings.EnableLimit;
            DeltaAbsolutString = adaptiveSettings.DeltaAbsolutString;
            DeltaRelative = adaptiveSettings.DeltaRelative;
            UpperBound = adaptiveSettings.UpperBound;
            LowerBound = adaptiveSettings.LowerBound;
        }

        #endregion Методы
    }

    /// <summary>
    /// Периодический алгоритм
    /// </summary>
    public class AlgoritmPeriodicSettings : NotifyPropertyChanged
    {
        #region Поля

        /// <summary>
        /// Время передачи в мин.
        /// Верхние 2 бита обнуляются
        /// </summary>
        private byte _timeTransmit;

        /// <summary>
        /// Сдвиг во времени передачи (0-3)
        /// Верхние 6 бит обнуляются
        /// </summary>
        private byte _timeShift;

        #endregion Поля

        #region Свойства

        /// <summary>
        /// Время передачи в мин.
        /// </summary>
        public string TimeTransmitDescription => Localization.PeriodWithUnitMin;

        public string TimeTransmitToolTip => Localization.PeriodicAlgorithmIntervalWithUnitMin;

        /// <summary>
        /// Время передачи в мин.
        /// Верхние 2 бита обнуляются
        /// </summary>
        public byte TimeTransmit
        {
            get { return _timeTransmit; }
            set
            {
                // Only the low 6 bits are kept, so the interval is 0–63 minutes. Example: 70
                // (0x46) is stored as 6.
                _timeTransmit = System.Convert.ToByte(value & 0x3F);
                OnPropertyChanged("TimeTransmit");
                OnPropertyChanged("TimeTransmitString");
            }
        }
        /// <summary>
        /// Время передачи в мин.
        /// Верхние 2 бита обнуляются
        /// </summary>
        public string TimeTransmitString
        {
            get { return TimeTransmit.ToString(); }
            set
            {
                // Text is first parsed to a byte, with the current value as fallback, and then
                // masked by the TimeTransmit setter. A typed 64 therefore becomes 0.
                TimeTransmit = value.ConvertToByteValid(TimeTransmit);
                OnPropertyChanged("TimeTransmitString");
            }
        }

        /// <summary>
        /// Сдвиг во времени передачи (0-3)
        /// </summary>
        public string TimeShiftDescription => Localization.TimeShiftWithUnitMin;

        public string TimeShiftToolTip => Localization.PeriodicAlgorithmTimeShiftWithUnitMin;

        /// <summary>
        /// Сдвиг во времени передачи (0-3)
        /// Верхние 6 бит обнуляются
        /// </summary>
        public byte TimeShift
        {
            get { return _timeShift; }
            set
            {
                // Only the low 2 bits are kept, so the shift is 0–3. Example: 5 is stored as 1.
                _timeShift = System.Convert.ToByte(value & 0x03);
                OnPropertyChanged("TimeShift");
                OnPropertyChanged("TimeShiftString");
            }
        }
        /// <summary>
        /// Сдвиг во времени передачи (0-3)
        /// </summary>
        public string TimeShiftString
        {
            get { return TimeShift.ToString(); }
            set
            {
                // A typed value above 3 is not rejected. It is reduced by the mask in TimeShift,
                // so 4 becomes 0.
                TimeShift = value.ConvertToByteValid(TimeShift);
                OnPropertyChanged("TimeShiftString");
            }
        }

        #endregion Свойства

        #region Конструкторы

        public AlgoritmPeriodicSettings()
        {
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// The transmit interval and the time shift are both copied here.
        /// </summary>
        public void Copy(AlgoritmPeriodicSettings algoritmPeriodic)
        {
            TimeTransmit = algoritmPeriodic.TimeTransmit;
            TimeShift = algoritmPeriodic.TimeShift;
        }

        #endregion Методы
    }
}

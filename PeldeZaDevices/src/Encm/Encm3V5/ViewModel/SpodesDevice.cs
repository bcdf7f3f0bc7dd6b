/*
 * Describes a polled device that uses the Spodes protocol, with fixed type and protocol flags and
 * a set of editable settings: physical and logical address, answer wait time, version,
 * authentication type, priority, service class and password. Numeric settings appear both as
 * ushort values and as string wrappers that parse text and raise change notifications for binding.
 * The constructor fills a fixed parameter list, calls Init, then builds the choice lists and sets
 * defaults. While nothing is selected, the selected-item getters fall back to the first list
 * entry. CopySpecific copies settings from another SpodesDevice, mapping each selection by Index
 * onto this device's own list items.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Parameters, Init, OnPropertyChanged and _viewModel are not declared in this class and come
    /// from the Device base.
    /// </summary>
    public class SpodesDevice : Device
    {
        #region [Protected Fields]

        /// <summary>
        /// The ItemDescriptor fields stay null until a selection is assigned, and their getters
        /// then return the first item of the matching list, so null means "use the first choice"
        /// rather than "no choice".
        /// </summary>
        private ushort _spodesAddressSn;
        private ushort _spodesAddressLn;
        private ushort _spodesWaitAnswerTime;
        private ItemDescriptor _spodesVersion;
        private ItemDescriptor _spodesAuthType;
        private ItemDescriptor _spodesPriority;
        private ItemDescriptor _spodesServiceClass;

        #endregion [Protected Fields]

        #region [Public Properties]

        /// <summary>
        /// Тип устройства
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Spodes;

        /// <summary>
        /// Тип протокола
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.Spodes;

        /// <summary>
        /// Имеется ли интерфейс связи по tcp/udp
        /// </summary>
        public override bool IsTcpAvailable => true;

        /// <summary>
        /// Видимость IP-адреса
        /// </summary>
        public override System.Windows.Visibility IpVisibility => Encm3V5Features.DeviceIpVisibility(_viewModel, this);

        /// <summary>
        /// Имеется ли адрес
        /// </summary>
        public override bool IsHasAddress => false;

        /// <summary>
        /// Имеется ли группа уровней доступа
        /// </summary>
        public override bool IsHasGroups => true;

        /// <summary>
        /// Fixed true for every instance of this type.
        /// </summary>
        public override bool IsSpodesSettingsAvailable => true;

        #region [Spodes]

        /// <summary>
        /// Описание физического адреса прибора
        /// </summary>
        public string SpodesAddressSnDescription => Localization.SpodesPhythicalAddress;

        /// <summary>
        /// Возможная подсказка физического адреса прибора
        /// </summary>
        public string SpodesAddressSnToolTip => SpodesAddressSnDescription;

        /// <summary>
        /// Адрес прибора
        /// </summary>
        public ushort SpodesAddressSn
        {
            get { return _spodesAddressSn; }
            set
            {
                // Raises notification only for SpodesAddressSn; the string wrapper raises its own
                // name when it is the one being set.
                _spodesAddressSn = value;
                OnPropertyChanged("SpodesAddressSn");
            }
        }

        /// <summary>
        /// Отображаемый адрес прибора
        /// </summary>
        public string SpodesAddressSnString
        {
            get { return SpodesAddressSn.ToString(); }
            set
            {
                // The parsed value goes through the SpodesAddressSn setter, which already raises
                // SpodesAddressSn, so that name is raised twice per text edit before the string
                // name. The current address is passed as the converter's second argument.
                SpodesAddressSn = InputValueValidator.ConvertToUInt16Valid(value, SpodesAddressSn);
                OnPropertyChanged("SpodesAddressSn");
                OnPropertyChanged("SpodesAddressSnString");
            }
        }

        /// <summary>
        /// Описание логического адреса прибора
        /// </summary>
        public string SpodesAddressLnDescription => Localization.SpodesLogicalAddress;

        /// <summary>
        /// Возможная подсказка логического адреса прибора
        /// </summary>
        public string SpodesAddressLnToolTip => SpodesAddressLnDescription;

        /// <summary>
        /// Логический адрес прибора
        /// </summary>
        public ushort SpodesAddressLn
        {
            get { return _spodesAddressLn; }
            set
            {
                // Same pattern as the physical address: only the ushort property name is raised
                // here.
                _spodesAddressLn = value;
                OnPropertyChanged("SpodesAddressLn");
            }
        }

        /// <summary>
        /// Отображаемый логический адрес прибора
        /// </summary>
        public string SpodesAddressLnString
        {
            get { return SpodesAddressLn.ToString(); }
            set
            {
                // Goes through the SpodesAddressLn setter, so SpodesAddressLn is raised there and
                // again below, followed by SpodesAddressLnString.
                SpodesAddressLn = InputValueValidator.ConvertToUInt16Valid(value, SpodesAddressLn);
                OnPropertyChanged("SpodesAddressLn");
                OnPropertyChanged("SpodesAddressLnString");
            }
        }

        /// <summary>
        /// Описание времени ожидания ответа
        /// </summary>
        public string SpodesWaitAnswerTimeDescription => "Время ожидания ответа, мс";

        /// <summary>
        /// Возможная подсказка времени ожидания ответа
        /// </summary>
        public string SpodesWaitAnswerTimeToolTip => SpodesWaitAnswerTimeDescription;

        /// <summary>
        /// Время ожидания ответа, не менее 100 мс
        /// </summary>
        public ushort SpodesWaitAnswerTime
        {
            get { return _spodesWaitAnswerTime; }
            set
            {
                // Values under 100 are raised to 100, so 50 becomes 100 while 100 and 1000 stay as
                // they are. The cast is needed because the conditional mixes a ushort with an int
                // literal and yields an int. Only the string name is raised here, not
                // SpodesWaitAnswerTime.
                _spodesWaitAnswerTime = (ushort)(value >= 100 ? value : 100);
                OnPropertyChanged("SpodesWaitAnswerTimeString");
            }
        }

        /// <summary>
        /// Отображаемое время ожидания ответа
        /// </summary>
        public string SpodesWaitAnswerTimeString
        {
            get { return SpodesWaitAnswerTime.ToString(); }
            set
            {
                // Routing through SpodesWaitAnswerTime applies the 100 minimum to text input as
                // well, so any ushort below 100 returned by the converter is stored as 100. The
                // string name is then raised a second time.
                SpodesWaitAnswerTime = InputValueValidator.ConvertToUInt16Valid(value, SpodesWaitAnswerTime);
                OnPropertyChanged("SpodesWaitAnswerTimeString");
            }
        }

        /// <summary>
        /// Описание версии Spodes
        /// </summary>
        public string SpodesVersionDescription => Localization.SpodesVersion;

        /// <summary>
        /// Возможная подсказка версии Spodes
        /// </summary>
        public string SpodesVersionToolTip => SpodesVersionDescription;

        /// <summary>
        /// Коллекция версий Spodes
        /// </summary>
        public List<ItemDescriptor> SpodesVersionList { get; set; }

        /// <summary>
        /// Выбранная версия Spodes
        /// </summary>
        public ItemDescriptor SpodesVersion
        {
            // Returns the first list entry, version "2" with Index 0, whenever the field is null.
            // That includes right after construction and after CopySpecific finds no matching
            // Index. First throws if the list is empty or still null.
            get { return _spodesVersion != null ? _spodesVersion : SpodesVersionList.First(); }
            set
            {
                _spodesVersion = value;
                OnPropertyChanged("SpodesVersion");
            }
        }

        /// <summary>
        /// Описание типа аутентификации
        /// </summary>
        public string SpodesAuthTypeDescription => Localization.SpodesAuthType;

        /// <summary>
        /// Возможная подсказка описания типа аутентификации
        /// </summary>
        public string SpodesAuthTypeToolTip => SpodesAuthTypeDescription;

        /// <summary>
        /// Коллекция типов аутентификации
        /// </summary>
        public List<ItemDescriptor> SpodesAuthTypeList { get; set; }

        /// <summary>
        /// Выбранный тип аутентификации
        /// </summary>
        public ItemDescriptor SpodesAuthType
        {
            // Same fallback; the constructor sets no auth type, so this returns the SpodesLow
            // entry with Index 1.
            get { return _spodesAuthType != null ? _spodesAuthType : SpodesAuthTypeList.First(); }
            set
            {
                _spodesAuthType = value;
                OnPropertyChanged("SpodesAuthType");
            }
        }

        /// <summary>
        /// Описание типа приоритета
        /// </summary>
        public string SpodesPriorityDescription => Localization.Priority;

        /// <summary>
        /// Возможная подсказка описания приоритета
        /// </summary>
        public string SpodesPriorityToolTip => SpodesPriorityDescription;

        /// <summary>
        /// Коллекция типов приоритетов
        /// </summary>
        public List<ItemDescriptor> SpodesPriorityList { get; set; }

        /// <summary>
        /// Выбранный тип приоритета
        /// </summary>
        public ItemDescriptor SpodesPriority
        {
            // Same fallback; the constructor selects the Index 1 entry, so the first entry is
            // returned only after a null assignment.
            get { return _spodesPriority != null ? _spodesPriority : SpodesPriorityList.First(); }
            set
            {
                _spodesPriority = value;
                OnPropertyChanged("SpodesPriority");
            }
        }

        /// <summary>
        /// Описание класса обслуживания
        /// </summary>
        public string SpodesServiceClassDescription => "Service Class";

        /// <summary>
        /// Возможная подсказка описания класса обслуживания
        /// </summary>
        public string SpodesServiceClassToolTip => SpodesServiceClassDescription;

        /// <summary>
        /// Коллекция классов обслуживания
        /// </summary>
        public List<ItemDescriptor> SpodesServiceClassList { get; set; }

        /// <summary>
        /// Выбранный класс обслуживания
        /// </summary>
        public ItemDescriptor SpodesServiceClass
        {
            // Same fallback; the constructor selects CONFIRMED (Index 1), so UNCONFIRMED appears
            // here only after a null assignment.
            get { return _spodesServiceClass != null ? _spodesServiceClass : SpodesServiceClassList.First(); }
            set
            {
                _spodesServiceClass = value;
                OnPropertyChanged("SpodesServiceClass");
            }
        }

        /// <summary>
        /// Описание пароля
        /// </summary>
        public string SpodesPasswordDescription => Localization.Password;

        /// <summary>
        /// Возможная подсказка пароля
        /// </summary>
        public string SpodesPasswordToolTip => SpodesPasswordDescription;

        /// <summary>
        /// Пароль
        /// </summary>
        public string SpodesPassword { get; set; }

        #endregion [Spodes]

        #endregion [Public Properties]

        #region [ Ctor's ]

        public SpodesDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // A new collection replaces whatever Parameters held before. It has one TsOprosa entry
            // first, then 30 Ti measurements in a fixed order: currents, phase and line voltages,
            // per-phase cos, power factor, frequency, powers and energies.
            Parameters = new ObservableCollection<ParameterAddress>();
            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineAB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineBC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            // Init runs after Parameters is filled but before the choice lists below are assigned.
            // At that moment the list properties are still null, so reading any selected-item
            // getter would throw.
            Init();
            // CopySpecific matches on the Index of each descriptor, so these Index values must
            // agree across instances: version uses 0 and 1, auth type 1 and 2, priority and
            // service class 0 and 1.
            SpodesVersionList = new List<ItemDescriptor>
            {
                new ItemDescriptor(0, "2", "2"),
                new ItemDescriptor(1, "3", "3")
            };
            SpodesAuthTypeList = new List<ItemDescriptor>
            {
                new ItemDescriptor(1, Localization.SpodesLow, Localization.SpodesLow),
                new ItemDescriptor(2, Localization.SpodesHigh, Localization.SpodesHigh),
            };
            SpodesPriorityList = new List<ItemDescriptor>
            {
                new ItemDescriptor(0, Localization.SpodesNormal, Localization.SpodesNormal),
                new ItemDescriptor(1, Localization.SpodesHigh, Localization.SpodesHigh),
            };
            SpodesServiceClassList = new List<ItemDescriptor>
            {
                new ItemDescriptor(0, "UNCONFIRMED", "UNCONFIRMED"),
                new ItemDescriptor(1, "CONFIRMED", "CONFIRMED"),
            };
            // Defaults are both addresses 1, a wait time of 1000 ms (above the 100 minimum), High
            // priority and CONFIRMED service. Version and auth type are left unset, so their
            // getters report "2" and SpodesLow.
            SpodesAddressSn = 0x0001;
            SpodesAddressLn = 0x0001;
            SpodesWaitAnswerTime = 1000;
            SpodesPriority = SpodesPriorityList[1];
            SpodesServiceClass = SpodesServiceClassList[1];
            SpodesPassword = string.Empty;
        }

        #endregion [Ctor's]

        #region [Public Methods]

        /// <summary>
        /// Скоприовать доп. параметры
        /// </summary>
        /// <param name="device">Устройство</param>
        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException if the source is not a SpodesDevice.
            var _device = (SpodesDevice)device;
            SpodesAddressSn = _device.SpodesAddressSn;
            SpodesAddressLn = _device.SpodesAddressLn;
            // The wait time is copied as text, so it passes back through the converter and the 100
            // minimum; a source value of 1000 becomes "1000" and is stored as 1000 again.
            SpodesWaitAnswerTimeString = _device.SpodesWaitAnswerTimeString;
            // Selections are matched by Index against this device's own lists, so no descriptor
            // instance is shared with the source. Because of the source getter's fallback, an
            // unset source selection copies as its first entry. If no Index matches, null is
            // stored and this device's getter falls back to its own first entry; the
            // null-conditional operators keep null list entries from throwing.
            SpodesVersion = SpodesVersionList.FirstOrDefault(x => x?.Index == _device.SpodesVersion?.Index);
            SpodesAuthType = SpodesAuthTypeList.FirstOrDefault(x => x?.Index == _device.SpodesAuthType?.Index);
            SpodesPriority = SpodesPriorityList.FirstOrDefault(x => x?.Index == _device.SpodesPriority?.Index);
            SpodesServiceClass = SpodesServiceClassList.FirstOrDefault(x => x?.Index == _device.SpodesServiceClass?.Index);
            // SpodesPassword is an auto-property, so this assignment raises no change
            // notification.
            SpodesPassword = _device.SpodesPassword;
        }

        #endregion [Public Methods]
    }
}

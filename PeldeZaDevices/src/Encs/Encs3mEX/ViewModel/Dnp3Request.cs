/*
 * Models one DNP3 poll request of a Dnp3Device. It holds a Ts or Ti type, a start address, a group
 * with its variation choices, and a list of ParameterAddress entries whose length follows
 * ParametersCount. Changing the count resizes ParametersList, then asks the owning device to
 * rebuild its Parameters and refresh its request commands, so every count change flows from the
 * request to the device. Changing the start address only renames the existing parameters. The
 * device renumbers requests through SetIndex after adds and removals, and copies requests between
 * devices through Copy.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Protocol request
    /// </summary>
    public class Dnp3Request : NotifyPropertyChanged
    {
        #region Поля

        /// <summary>
        /// Модель представлений
        /// </summary>
        private Encs3mEXViewModel _viewModel;

        /// <summary>
        /// Устройство
        /// </summary>
        private Dnp3Device _device;

        /// <summary>
        /// Индекс
        /// </summary>
        private int _index;

        /// <summary>
        /// Тип запроса
        /// </summary>
        private Dnp3RequestTypeEnum _type;

        /// <summary>
        /// Количество параметров запроса
        /// </summary>
        private byte _parametersCount;

        /// <summary>
        /// Стартовый адрес
        /// </summary>
        private ushort _startAddress;

        /// <summary>
        /// Группа
        /// </summary>
        private EnumDescriptor _group;
        #endregion

        #region Свойства

        /// <summary>
        /// Индекс
        /// </summary>
        public int Index => _index + 1;

        /// <summary>
        /// Тип запроса
        /// </summary>
        public Dnp3RequestTypeEnum Type => _type;

        /// <summary>
        /// Базовый тип
        /// </summary>
        public ParameterTypeEnum BaseType
        {
            get
            {
                // Maps the request type to the parameter kind of its entries: Ts gives Ts, Ti
                // gives Ti, and any other value falls back to Ts. IsDI and IsAI derive from this,
                // and Dnp3Device uses them when copying requests.
                switch (Type)
                {
                    case Dnp3RequestTypeEnum.Ts:
                        return ParameterTypeEnum.Ts;
                    case Dnp3RequestTypeEnum.Ti:
                        return ParameterTypeEnum.Ti;
                    default:
                        return ParameterTypeEnum.Ts;
                }
            }
        }

        /// <summary>
        /// Запрос относится к ТС
        /// </summary>
        public bool IsDI => BaseType == ParameterTypeEnum.Ts;

        /// <summary>
        /// Запрос относится к ТИ
        /// </summary>
        public bool IsAI => BaseType == ParameterTypeEnum.Ti;

        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            get
            {
                // Prefix of every parameter name built by GetParameterName; unknown types fall
                // back to the Ts label.
                switch (Type)
                {
                    case Dnp3RequestTypeEnum.Ts:
                        return Localization.Ts;
                    case Dnp3RequestTypeEnum.Ti:
                        return Localization.Ti;
                    default:
                        return Localization.Ts;
                }
            }
        }

        /// <summary>
        /// Количество опрашиваемых параметров
        /// </summary>
        public byte ParametersCount
        {
            // Reports at least 1 even while the stored count is still zero, as it is for a fresh
            // request.
            get => (byte)(_parametersCount < 1 ? 1 : _parametersCount);
            set
            {
                // First clamps the requested count to 16 per request.
                var newVal = value;
                if (value > 16)
                {
                    newVal = 16;
                }

                // Counts parameters of this kind already on the device and subtracts this
                // request's current share, giving what the other requests hold; e.g. 60 Ts on the
                // device with 4 here gives 56.
                var countNoSelf = _device.Parameters.Count(x => x.ParameterType == BaseType) - _parametersCount;
                _parametersCount = newVal;

                // Keeps the device total of this kind at 64 or less: with 56 held elsewhere,
                // asking for 16 would make 72, so the count is cut to 64 − 56 = 8.
                if (countNoSelf + newVal > 64)
                {
                    var newRequestCount = 64 - countNoSelf;
                    _parametersCount = (byte)newRequestCount;
                }

                // Resizes ParametersList and rebuilds the device parameters, then re-evaluates the
                // device's add and remove commands, whose add limits depend on the parameter
                // totals.
                UpdateParametersCount();
                _device.UpdateRequestContextMenu();
            }
        }

        /// <summary>
        /// Количество опрашиваемых параметров (строка)
        /// </summary>
        public virtual string ParametersCountString
        {
            get => ParametersCount.ToString();
            set
            {
                // Text is converted through InputValueValidator with the current count as the
                // second argument, then goes through the count setter so the 16 and 64 limits
                // still apply.
                ParametersCount = InputValueValidator.ConvertToByteValid(value, ParametersCount);
                UpdateParametersCount();
            }
        }

        /// <summary>
        /// Обновляет количество параметров запроса
        /// </summary>
        public void UpdateParametersCount()
        {
            byte num = 0;
            foreach (var request in _device.RequestList)
            {
                num += request.ParametersCount;
            }

            // Brings ParametersList to ParametersCount, then has the device rebuild Parameters
            // from all requests so NumTs and NumTi follow; both notifications refresh the numeric
            // and string views of the count.
            UpdateDynamicParametersWithoutUpdate(ParametersList, ParametersCount, Type, BaseType);
            _device.UpdateParameters();
            OnPropertyChanged(nameof(ParametersCount));
            OnPropertyChanged(nameof(ParametersCountString));
        }

        /// <summary>
        /// Установка количества параметров без обновления
        /// </summary>
        /// <param name="val">Количество</param>
        public void SetParametersCountWithoutUpdate(byte val)
        {
            // Sets the count without resizing the list, rebuilding the device or raising
            // notifications. The per-type ceiling matches the one Dnp3Device uses to enable its
            // add commands: 4096 for Ts and 8192 for Ti.
            var maxCount = 4096;
            switch (Type)
            {
                case Dnp3RequestTypeEnum.Ts:
                    maxCount = 4096;
                    break;
                case Dnp3RequestTypeEnum.Ti:
                    maxCount = 8192;
                    break;
                default:
                    maxCount = 4096;
                    break;
            }

            var normVal = val > maxCount ? (byte)maxCount : val;

            // Counts parameters of this kind in the view model's addressing list that belong to
            // other devices, so the ceiling applies across the whole configuration, not just this
            // device.
            var countNoSelf = _viewModel.ChannelsAdressing.ParametersAdressing.Where(x => x.ParentDevice != _device).Count(x => x.ParameterType == BaseType);
            // When the others plus this request would pass the ceiling, this request gets only the
            // remaining room.
            if (countNoSelf + normVal > maxCount)
            {
                var newParameterCount = maxCount - countNoSelf;
                _parametersCount = (byte)newParameterCount;
            }
            else
            {
                _parametersCount = normVal;
            }
        }

        /// <summary>
        /// Имя параметра по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns>Имя</returns>
        public string GetParameterName(int index)
        {
            // Builds the name from the absolute address StartAddress + index, in decimal padded to
            // two digits and in upper-case hex. For example, StartAddress 1 and index 9 give
            // address 10, shown as "10 (0x0A)" after the Name prefix.
            var baseParameterName = (StartAddress + index).ToString().PadLeft(2, '0');
            var adress = string.Format("0x{0}", Convert.ToString(StartAddress + index, 16).PadLeft(2, '0').ToUpper());

            return $"{Name} {baseParameterName} ({adress})";
        }

        /// <summary>
        /// Обновляет параметры запроса
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, Dnp3RequestTypeEnum type, ParameterTypeEnum baseType)
        {
            // Resizes the given list in place to num entries, adding at the end or dropping from
            // the end, so the remaining parameters keep their settings.
            var count = List.Count;
            if (num > count)
            {
                var numPlus = num - count;
                for (int i = 0; i < numPlus; i++)
                {
                    var parameterName = GetParameterName(i);
                    if (string.IsNullOrEmpty(parameterName))
                    {
                        parameterName = Name;
                    }

                    // New entries are named from position count + i, so they continue the address
                    // sequence after the entries already present. Each passes through the device's
                    // ParameterInit before being added.
                    var newParameter = new ParameterAddress(GetParameterName(count + i), baseType, _device, _viewModel);
                    _device.ParameterInit(newParameter);
                    List.Add(newParameter);
                }
            }
            else if (num < count)
            {
                // Removes the entries from index num to the end; e.g. with 5 entries and num 3,
                // index 3 is removed twice, leaving entries 0 to 2.
                var minus = count - num;

                for (int i = 0; i < minus; i++)
                {
                    if (count - minus < List.Count)
                    {
                        List.RemoveAt(count - minus);
                    }
                    else
                    {
                        List.RemoveAt(List.Count - 1);
                    }

                    continue;
                }
            }
        }

        /// <summary>
        /// Стартовый адрес
        /// </summary>
        public ushort StartAddress
        {
            get => _startAddress;
            set
            {
                // No range check beyond ushort. Every change renames all current parameters
                // through UpdateStartAddress.
                _startAddress = value;
                UpdateStartAddress();
            }
        }

        /// <summary>
        /// Стартовый адрес (строка)
        /// </summary>
        public virtual string StartAddressString
        {
            get => StartAddress.ToString();
            set => StartAddress = InputValueValidator.ConvertToUint16Valid(value, StartAddress);
        }

        /// <summary>
        /// Обновляет стартовый адрес
        /// </summary>
        public void UpdateStartAddress()
        {
            OnPropertyChanged(nameof(StartAddress));
            OnPropertyChanged(nameof(StartAddressString));
            // Parameter names embed StartAddress + position, so they are rebuilt on every address
            // change.
            UpdateParametersName();
        }

        /// <summary>
        /// Список всех поддерживаемых групп
        /// </summary>
        public List<EnumDescriptor> AllSupportGroupList { get; set; }

        /// <summary>
        /// Список доступных групп
        /// </summary>
        public List<EnumDescriptor> GroupList { get; set; }

        /// <summary>
        /// Группа
        /// </summary>
        public EnumDescriptor Group
        {
            get => _group;
            set
            {
                _group = value;
                UpdateGroup();
            }
        }

        /// <summary>
        /// Обновление группы
        /// </summary>
        public void UpdateGroup()
        {
            // Rebuilds the variation choices for the selected DNP3 group number: groups 1 and 3
            // get 3, groups 20 and 31 get 9, group 21 gets 13 and group 30 gets 7. A null or any
            // other group gets 1.
            OnPropertyChanged(nameof(Group));
            var count = 0;
            switch (Group?.EnumIndex)
            {
                case 1:
                    count = 3;
                    break;
                case 3:
                    count = 3;
                    break;
                case 20:
                    count = 9;
                    break;
                case 21:
                    count = 13;
                    break;
                case 30:
                    count = 7;
                    break;
                case 31:
                    count = 9;
                    break;
                default:
                    count = 1;
                    break;
            }

            // Variations are listed as the strings "0" up to count − 1; e.g. group 21 yields "0"
            // to "12". Variation itself is left unchanged.
            VariationList.Clear();
            for (int i = 0; i < count; i++)
            {
                VariationList.Add(i.ToString());
            }
        }

        /// <summary>
        /// Список вариаций
        /// </summary>
        public ObservableCollection<string> VariationList { get; set; }

        /// <summary>
        /// Вариация
        /// </summary>
        public byte Variation { get; set; }

        /// <summary>
        /// Список параметров
        /// </summary>
        public List<ParameterAddress> ParametersList { get; set; }
        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="viewModel">Модель представлений</param>
        /// <param name="device">Устройство</param>
        /// <param name="index">Индекс</param>
        /// <param name="type">Тип запроса</param>
        public Dnp3Request(int index, Dnp3RequestTypeEnum type, Dnp3Device device, Encs3mEXViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;
            _type = type;
            // ParametersList must exist before StartAddress is assigned, because the address
            // setter renames every entry of the list.
            ParametersList = new List<ParameterAddress>();
            StartAddress = 1;
            // VariationList must exist before Group is assigned below, because the group setter
            // clears and refills it.
            VariationList = new ObservableCollection<string>();
            // Holds every known group. The branches below pick the subset for Ts or Ti by
            // EnumIndex, the value UpdateGroup switches on.
            AllSupportGroupList = new List<EnumDescriptor>()
            {
                new EnumDescriptor(0, 0, 1, "1", "1"),
                new EnumDescriptor(1, 1, 3, "3", "3"),
                new EnumDescriptor(2, 2, 20, "20", "20"),
                new EnumDescriptor(3, 3, 21, "21", "21"),
                new EnumDescriptor(4, 4, 30, "30", "30"),
                new EnumDescriptor(5, 5, 31, "31", "31")
            };
            // Ts requests offer groups 1 and 3 and start on group 1.
            if (type == Dnp3RequestTypeEnum.Ts)
            {
                GroupList = new List<EnumDescriptor>
                {
                    AllSupportGroupList.First(x=>x.EnumIndex == 1),
                    AllSupportGroupList.First(x=>x.EnumIndex == 3)
                };

                Group = GroupList[0];
            }

            // Ti requests offer groups 20, 21, 30 and 31 and start on group 21. For any other
            // type, GroupList and Group stay null and VariationList stays empty.
            if (type == Dnp3RequestTypeEnum.Ti)
            {
                GroupList = new List<EnumDescriptor>
                {
                    AllSupportGroupList.First(x=>x.EnumIndex == 20),
                    AllSupportGroupList.First(x=>x.EnumIndex == 21),
                    AllSupportGroupList.First(x=>x.EnumIndex == 30),
                    AllSupportGroupList.First(x=>x.EnumIndex == 31)
                };

                Group = GroupList[1];
            }
        }

        #endregion

        /// <summary>
        /// Обновляет имена параметров запроса
        /// </summary>
        public void UpdateParametersName()
        {
            // Renames each entry by its position, so entry P carries address StartAddress + P.
            for (int P = 0; P < ParametersList.Count; P++)
            {
                ParametersList[P].SetAddressName(GetParameterName(P));
                ParametersList[P].UpdateAddressName();
            }
        }

        /// <summary>
        /// Установка номера
        /// </summary>
        /// <param name="index">Индекс</param>
        public void SetIndex(int index)
        {
            // Index is stored zero-based and shown one-based. Dnp3Device calls this for every
            // request after each add or remove, so the numbers stay contiguous.
            _index = index;
            OnPropertyChanged(nameof(Index));
        }

        /// <summary>
        /// Копирует свойст запроса
        /// </summary>
        /// <param name="request">Запрос</param>
        public void Copy(Dnp3Request request)
        {
            // The count is copied first through its setter, so the 16-per-request and
            // 64-per-device limits apply and the list exists before StartAddress renames it.
            ParametersCount = request.ParametersCount;
            StartAddress = request.StartAddress;
            // The group is matched by Index within this request's own GroupList, so it becomes
            // null when no entry there has the source group's Index. Variation is copied as is,
            // without checking it against VariationList.
            Group = GroupList.FirstOrDefault(x => x.Index == request.Group?.Index);
            Variation = request.Variation;
        }
    }
}

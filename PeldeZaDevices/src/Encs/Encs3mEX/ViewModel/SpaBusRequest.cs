/*
 * Models one SpaBus poll request of a SpaBusDevice, with a Ts, DoubleTs or Ti type, a request
 * string of 2 to 17 characters, and a ParametersList sized by AnswerParametersCount. Changing the
 * count resizes the list, then calls the device's UpdateParameters and UpdateRequestContextMenu,
 * so the device view follows each change. The device renumbers requests through SetIndex and
 * copies them through Copy, which moves only the count and the request string.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Тип SpaBus запроса
    /// </summary>
    public class SpaBusRequest : NotifyPropertyChanged
    {
        #region Поля

        /// <summary>
        /// Модель представлений
        /// </summary>
        private Encs3mEXViewModel _viewModel;

        /// <summary>
        /// Устройство
        /// </summary>
        private SpaBusDevice _device;

        /// <summary>
        /// Индекс
        /// </summary>
        private int _index;

        /// <summary>
        /// Тип запроса
        /// </summary>
        private SpaBusRequestTypeEnum _type;

        /// <summary>
        /// Количество опрашиваемых параметров в ответе
        /// </summary>
        private ushort _answerParametersCount;

        /// <summary>
        /// Запрос
        /// </summary>
        private string _request;
        #endregion

        #region Свойства

        /// <summary>
        /// Индекс
        /// </summary>
        public int Index => _index + 1;

        /// <summary>
        /// Тип запроса
        /// </summary>
        public SpaBusRequestTypeEnum Type => _type;

        /// <summary>
        /// Базовый тип
        /// </summary>
        public ParameterTypeEnum BaseType
        {
            get
            {
                // DoubleTs requests share the Ts parameter kind with plain Ts, so both count
                // against the same Ts limit; unknown types fall back to Ts.
                switch (Type)
                {
                    case SpaBusRequestTypeEnum.Ts:
                        return ParameterTypeEnum.Ts;
                    case SpaBusRequestTypeEnum.DoubleTs:
                        return ParameterTypeEnum.Ts;
                    case SpaBusRequestTypeEnum.Ti:
                        return ParameterTypeEnum.Ti;
                    default:
                        return ParameterTypeEnum.Ts;
                }
            }
        }

        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            get
            {
                switch (Type)
                {
                    case SpaBusRequestTypeEnum.Ts:
                        return Localization.Ts;
                    case SpaBusRequestTypeEnum.DoubleTs:
                        return Localization.DoubleTs;
                    case SpaBusRequestTypeEnum.Ti:
                        return Localization.Ti;
                    default:
                        return Localization.Ts;
                }
            }
        }

        /// <summary>
        /// Количество опрашиваемых параметров
        /// </summary>
        public ushort AnswerParametersCount
        {
            // Reports at least 1 even while the stored count is zero.
            get => (byte)(_answerParametersCount < 1 ? 1 : _answerParametersCount);
            set
            {
                var newVal = value;
                // Clamps the input to 64 per request.
                if (value > 64)
                {
                    newVal = 64;
                }

                // Parameters of this kind held by the device's other requests: the device total
                // minus this request's current count.
                var countNoSelf = _device.Parameters.Count(x => x.ParameterType == BaseType) - _answerParametersCount;
                _answerParametersCount = newVal;

                // Keeps the device total of this kind at 64 or less; e.g. 50 Ti on the device with
                // 10 here leaves 40 elsewhere, so asking for 30 (70 in total) is cut to 24.
                if (countNoSelf + newVal > 64)
                {
                    var newRequestCount = 64 - countNoSelf;
                    _answerParametersCount = (ushort)newRequestCount;
                }

                // Rebuilds the parameters first, then refreshes the device's request commands
                // against the new totals.
                UpdateAnswerParametersCount();
                _device.UpdateRequestContextMenu();
            }
        }

        /// <summary>
        /// Количество опрашиваемых параметров (строка)
        /// </summary>
        public virtual string AnswerParametersCountString
        {
            get => AnswerParametersCount.ToString();
            set
            {
                // Text is converted through InputValueValidator with the current count as the
                // second argument, then passes through the count setter and its limits.
                AnswerParametersCount = InputValueValidator.ConvertToUint16Valid(value, AnswerParametersCount);
                UpdateAnswerParametersCount();
            }
        }

        /// <summary>
        /// Обновляет количество параметров c типом ответа
        /// </summary>
        public void UpdateAnswerParametersCount()
        {
            byte num = 0;
            foreach (var request in _device.RequestList)
            {
                num += (byte)request.AnswerParametersCount;
            }

            // Resizes ParametersList to the count, then has the device rebuild its Parameters and
            // notifies both the numeric and the string views.
            UpdateDynamicParametersWithoutUpdate(ParametersList, AnswerParametersCount, Type, BaseType);
            _device.UpdateParameters();
            OnPropertyChanged(nameof(AnswerParametersCount));
            OnPropertyChanged(nameof(AnswerParametersCountString));
        }

        /// <summary>
        /// Обновляет параметры запроса
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, SpaBusRequestTypeEnum type, ParameterTypeEnum baseType)
        {
            // Adds entries at the end or removes them from the end until the list holds num
            // entries; removal drops everything from index num onward.
            var count = List.Count;
            if (num > count)
            {
                var numPlus = num - count;
                for (int i = 0; i < numPlus; i++)
                {
                    // Names follow "R{request number} {label}{position}", with position List.Count
                    // + 1 at creation; e.g. request 2 growing from 3 to 5 entries adds positions 4
                    // and 5. The request number is taken when the entry is built, and SetIndex
                    // does not rebuild names.
                    var newParameter = new ParameterAddress(string.Format("R{0} {1}{2}", Index, Localization.Ti, List.Count + 1), baseType, _device, _viewModel);
                    // Ts and DoubleTs replace the default entry with one of Ts kind carrying their
                    // own label, so only other types keep the first one.
                    if (type == SpaBusRequestTypeEnum.Ts)
                    {
                        newParameter = new ParameterAddress(string.Format("R{0} {1}{2}", Index, Localization.Ts, List.Count + 1), ParameterTypeEnum.Ts, _device, _viewModel);
                    }

                    if (type == SpaBusRequestTypeEnum.DoubleTs)
                    {
                        newParameter = new ParameterAddress(string.Format("R{0} {1}{2}", Index, Localization.DoubleTs, List.Count + 1), ParameterTypeEnum.Ts, _device, _viewModel);
                    }

                    // Each new entry passes through the device's ParameterInit before joining the
                    // list.
                    _device.ParameterInit(newParameter);
                    List.Add(newParameter);
                }
            }
            else if (num < count)
            {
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
        /// Запрос
        /// </summary>
        public string Request
        {
            get => _request;
            set
            {
                // A value shorter than 2 characters is replaced by the default "1/1", and one
                // longer than 17 is cut to its first 17 characters.
                if (value.Length < 2)
                {
                    _request = "1/1";
                }
                else if (value.Length > 17)
                {
                    _request = value.Substring(0, 17);
                }
                else
                {
                    _request = value;
                }

                OnPropertyChanged(nameof(Request));
            }
        }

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
        public SpaBusRequest(int index, SpaBusRequestTypeEnum type, SpaBusDevice device, Encs3mEXViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;
            _type = type;
            // The device and ParametersList must be set before AnswerParametersCount, because its
            // setter reads the device parameters, fills the list and calls back into the device.
            ParametersList = new List<ParameterAddress>();
            AnswerParametersCount = 1;
            Request = "1/1";
        }

        #endregion

        /// <summary>
        /// Установка номера
        /// </summary>
        /// <param name="index">Индекс</param>
        public void SetIndex(int index)
        {
            // Stored zero-based and shown one-based through Index.
            _index = index;
            OnPropertyChanged(nameof(Index));
        }

        /// <summary>
        /// Копирует свойст запроса
        /// </summary>
        /// <param name="request">Запрос</param>
        public void Copy(SpaBusRequest request)
        {
            // The count goes through its setter, so the 64 limits are checked against this
            // request's own device, and Request goes through its length rules.
            AnswerParametersCount = request.AnswerParametersCount;
            Request = request.Request;
        }
    }
}

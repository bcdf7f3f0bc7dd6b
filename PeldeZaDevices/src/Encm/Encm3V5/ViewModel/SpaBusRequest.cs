/*
 * Describes one request of an SpaBus device: its kind (Ts, DoubleTs or Ti), the request text and
 * how many parameters its answer yields. The answer count is capped so that the device holds at
 * most 64 parameters of the request's base type. Changing the count resizes the request's own
 * ParametersList and makes the device rebuild its parameters and refresh its menu commands. The
 * device calls SetIndex to renumber requests by position.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SpaBusRequest : NotifyPropertyChanged
    {
        #region Переменные

        private Encm3V5ViewModel _viewModel;
        private SpaBusDevice _device;
        private int _index;
        private SpaBusRequestTypeEnum _type;
        private ushort _answerParametersCount;
        #endregion

        #region Main
        public int Index
        {
            get
            {
                // Shown to the user one-based: an internal index of 0 appears as 1, both here and
                // in the generated parameter names.
                return _index + 1;
            }
        }
        /// <summary>
        /// Тип запроса
        /// </summary>
        public SpaBusRequestTypeEnum Type { get { return _type; } }
        public ParameterTypeEnum BaseType
        {
            get
            {
                // DoubleTs requests count as Ts parameters, and any unlisted type also falls back
                // to Ts.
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
        /// Название запроса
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
        /// Количество параметров в ответе
        /// </summary>
        public ushort AnswerParametersCount
        {
            get
            {
                //Ошибка в спецификации - значение скавжности от 1 до 64
                var res = _answerParametersCount >= 1 ? _answerParametersCount : 1;
                // A stored value of 0 is reported as 1, so the getter always returns a value from
                // 1 to 64.
                return (byte)res;
            }
            set
            {
                // Caps the value at 64. The other parameters of the same base type are counted as
                // well, leaving out this request's own current share when it is already in the
                // device's list. For example, with 50 Ts parameters of which 10 are this
                // request's, count is 40, and asking for 30 gives 70, more than 64, so 24 is
                // stored.
                var answerParametersCount = value > 64 ? (ushort)64 : value;
                var count = _device.Parameters.Count(x => x.ParameterType == BaseType) - (_device.RequestList.Contains(this) ? _answerParametersCount : 0);
                _answerParametersCount = answerParametersCount;

                if ((count + answerParametersCount) > 64)
                {
                    // If other requests already use 64 or more parameters, 0 is stored and the
                    // getter still reports 1.
                    _answerParametersCount = (ushort)(count < 64 ? 64 - count : 0);
                }
                UpdateAnswerParametersCount();
                _device.UpdateRequestContextMenu();
            }
        }
        public virtual string AnswerParametersCountString
        {
            get
            {
                return AnswerParametersCount.ToString();
            }
            set
            {
                AnswerParametersCount = InputValueValidator.ConvertToUint16Valid(value, AnswerParametersCount);
                UpdateAnswerParametersCount();
            }
        }
        /// <summary>
        /// Обновление количества ответов
        /// </summary>
        public void UpdateAnswerParametersCount()
        {
            byte count = 0;
            foreach (var request in _device.RequestList)
            {
                count += (byte)request.AnswerParametersCount;
            }
            // Resizes this request's list to the new count before the device rebuilds its combined
            // Parameters from the request lists.
            UpdateDynamicParametersWithoutUpdate(ParametersList, AnswerParametersCount, Type, BaseType);
            _device.UpdateParameters();
            OnPropertyChanged("AnswerParametersCount");
            OnPropertyChanged("AnswerParametersCountString");
        }
        
        /// <summary>
        /// Обновление количества параметров 
        /// </summary>
        /// <param name="List"></param>
        /// <param name="num"></param>
        /// <param name="type"></param>
        /// <param name="baseType"></param>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, SpaBusRequestTypeEnum type, ParameterTypeEnum baseType)
		{
			//Добавление пар
			var count = List.Count;
			// Added parameters are named from the one-based request index, the kind label and
			// their position in the list. Ts and DoubleTs requests get ParameterAddressTs, and
			// other kinds get a plain parameter of the base type.
			if (num > count)
			{
				int numAdd = num - count;
				for (int i = 0; i < numAdd; i++)
				{
					//Параметр - ТИ
					var param = new ParameterAddress(string.Format("R{0} {1}{2}", Index, Localization.Ti, List.Count + 1), baseType, _device, _viewModel);
					if (type == SpaBusRequestTypeEnum.Ts)
					{
						//Параметр - ТС опроса
						param = new ParameterAddressTs(string.Format("R{0} {1}{2}", Index, Localization.Ts, List.Count + 1), _device, _viewModel);
					}
					if (type == SpaBusRequestTypeEnum.DoubleTs)
					{
						//Параметр - Двойное ТС 
						param = new ParameterAddressTs(string.Format("R{0} {1}{2}", Index, Localization.DoubleTs, List.Count + 1), _device, _viewModel);
					}
                    _device.ParameterInit(param);
					List.Add(param);
				}
				return;
			}
			//Удаление пар
			if (num < count)
			{
				int numRemove = count - num;
				for (int i = 0; i < numRemove; i++)
				{
					// The removal loop truncates the list to num. For example, with count 5 and
					// num 2 it removes position 2 three times, leaving 2 items.
					if ((count - numRemove) < List.Count)
					{
						List.RemoveAt(count - numRemove);
						continue;
					}
					List.RemoveAt(List.Count - 1);
				}
			}
		}

		/// <summary>
		/// Запрос
		/// </summary>
		private string _request;
		public string Request
		{
			get
			{
                return _request;
			}
			set
			{
				// A value shorter than 2 characters is replaced by "1/1", and one longer than 17
				// characters is cut to its first 17.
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
				OnPropertyChanged("Request");
			}
		}
		/// <summary>
		/// Список параметров для запроса
		/// </summary>
		public List<ParameterAddress> ParametersList { get; set; }
        #endregion

        #region Конструктор
        /// <summary>
        /// _device and ParametersList must be set before AnswerParametersCount. Its setter reads
        /// the device's parameters and request list, resizes ParametersList and has the device
        /// rebuild its parameters.
        /// </summary>
        public SpaBusRequest(int index, SpaBusRequestTypeEnum type, SpaBusDevice device, Encm3V5ViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;
            _type = type;
            ParametersList = new List<ParameterAddress>();
            AnswerParametersCount = 1;
			Request = "1/1";
        }
        public void SetIndex(int index)
        {
            _index = index;
            OnPropertyChanged("Index");
        }

        /// <summary>
        /// The count is copied first, so it is re-capped against the device this request belongs
        /// to; the request text then goes through the same length rules.
        /// </summary>
        public void Copy(SpaBusRequest request)
        {
            AnswerParametersCount = request.AnswerParametersCount;
            Request = request.Request;
        }
        #endregion
    }

}

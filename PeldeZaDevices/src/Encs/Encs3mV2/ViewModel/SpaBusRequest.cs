/*
 * Describes one SPA-bus request of a SpaBusDevice: its type, display index, request text and how
 * many answer parameters it yields. Changing the answer count resizes the request's own parameter
 * list, has the device rebuild its Parameters, and refreshes the device's menu commands. The count
 * is capped so that all parameters of the same base type on the device stay within 64, with Ts and
 * DoubleTs both counted as Ts.
 */
using EnsCommon;
using PeldeZa.Encs.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SpaBusRequest : NotifyPropertyChanged
    {
        Encs3mV2ViewModel _viewModel;
        SpaBusDevice _device;
        /// <summary>
        /// Zero-based position in the device's request list; Index shows it one-based.
        /// </summary>
        int _index;
        SpaBusRequestTypeEnum _type;
        UInt16 _answerParametersCount;
        string _request;
        public int Index => _index + 1;
        public SpaBusRequestTypeEnum Type => _type;
        /// <summary>
        /// DoubleTs answers are stored as Ts parameters, so they share the Ts limit; unknown types
        /// fall back to Ts.
        /// </summary>
        public ParameterTypeEnum BaseType
        {
            get
            {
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
        public string Name
        {
            get
            {
                switch (Type)
                {
                    case SpaBusRequestTypeEnum.Ts:
                        return Properties.Localization.Ts;
                    case SpaBusRequestTypeEnum.DoubleTs:
                        return Properties.Localization.DoubleTs;
                    case SpaBusRequestTypeEnum.Ti:
                        return Properties.Localization.Ti;
                    default:
                        return Properties.Localization.Ts;
                }
            }
        }
        public UInt16 AnswerParametersCount
        {
            get
            {
                // Never reports less than 1, so a stored 0 still yields one parameter.
                return _answerParametersCount >= 1 ? (byte)_answerParametersCount : (byte)1;
            }
            set
            {
                // Clamps to 64, then subtracts this request's own current share from the device's
                // count of this base type, so that only other requests' parameters limit the new
                // value. Example: the device has 60 Ts parameters, 10 of them from this request,
                // so the others hold 50; asking for 20 gives 70, which is cut to 14.
                var propertyValue = value > 64 ? (UInt16)64 : value;
                var tempCount = _device.Parameters.Where(x => x.ParameterType == BaseType).Count() // Получили кол-во параметров в устройстве
                    - _answerParametersCount;   // Вычли кол-во параметров в запросе, т.к. этот запрос обновляет только эти параметры
                _answerParametersCount = propertyValue;

                if (tempCount + propertyValue > 64) _answerParametersCount = (UInt16)(64 - tempCount);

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
                // The current count is passed to the converter as the fallback value.
                AnswerParametersCount = InputValueValidator.ConvertToUint16Valid(value, this.AnswerParametersCount);
                UpdateAnswerParametersCount();
            }
        }
        public void UpdateAnswerParametersCount()
        {
            // Resizes the local list first; the device then rebuilds its Parameters from all
            // requests' lists.
            UpdateDynamicParametersWithoutUpdate(ParametersList, AnswerParametersCount, Type, BaseType);
            _device.UpdateParameters();

            OnPropertyChanged("AnswerParametersCount");
            OnPropertyChanged("AnswerParametersCountString");
        }
        /// <summary>
        /// Grows or trims the list to num entries without touching the device. New entries get
        /// names built from the one-based Index and their position. They are typed Ts for Ts and
        /// DoubleTs requests and take the given base type otherwise, and each is initialised by the
        /// device before being added.
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, UInt16 num, SpaBusRequestTypeEnum type, ParameterTypeEnum baseType)
        {
            int count = List.Count;
            if (num > count)
            {
                int tempCount = num - count;
                for (int i = 0; i < tempCount; i++)
                {
                    var pa = new ParameterAddress($"R{Index} {Properties.Localization.Ti}{List.Count + 1}", baseType, _device, _viewModel);
                    if (type == SpaBusRequestTypeEnum.Ts)
                        pa = new ParameterAddress($"R{Index} {Properties.Localization.Ts}{List.Count + 1}", ParameterTypeEnum.Ts, _device, _viewModel);
                    if (type == SpaBusRequestTypeEnum.DoubleTs)
                        pa = new ParameterAddress($"R{Index} {Properties.Localization.DoubleTs}{List.Count + 1}", ParameterTypeEnum.Ts, _device, _viewModel);

                    _device.ParameterInit(pa);
                    List.Add(pa);
                }
            }
            else if (num < count)
            {
                // Removes the entries from position num onward; with 5 entries and num 2, index 2
                // is removed three times, leaving 2.
                int tempCount = count - num;
                for (int i = 0; i < tempCount; i++)
                {
                    if (count - tempCount < List.Count)
                        List.RemoveAt(count - tempCount);
                    else
                        List.RemoveAt(List.Count - 1);
                }
            }
        }
        public string Request
        {
            get
            {
                return _request;
            }
            set
            {
                // Values shorter than two characters reset to 1/1, and longer ones are cut to
                // their first 17 characters.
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
        public List<ParameterAddress> ParametersList { get; set; }
        public SpaBusRequest(int index, SpaBusRequestTypeEnum type, SpaBusDevice device, Encs3mV2ViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;
            _type = type;
            ParametersList = new List<ParameterAddress>();

            // Runs before the request is in the device's list, so it creates the first parameter,
            // but the device's rebuild only includes it once the device rebuilds after adding the
            // request.
            AnswerParametersCount = 1;

            Request = "1/1";
        }
        public void SetIndex(int index)
        {
            _index = index;
            OnPropertyChanged("Index");
        }
        /// <summary>
        /// Copies only the answer count and request text; type and index come from the constructor,
        /// and the count passes through the same 64 cap as user input.
        /// </summary>
        public void Copy(SpaBusRequest request)
        {
            AnswerParametersCount = request.AnswerParametersCount;
            Request = request.Request;
        }
    }
}

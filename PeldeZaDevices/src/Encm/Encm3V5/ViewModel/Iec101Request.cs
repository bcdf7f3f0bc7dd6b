/*
 * Models one IEC 101 request of a single kind (Ts, Ti or TsState) that owns a list of parameter
 * address entries for its device. Setting the count clamps it against a per-type limit, counting
 * entries the view model's addressing assigns to other devices. It then resizes ParametersList,
 * lets the device rebuild its parameters and refreshes the device's request context menu. Setting
 * the start address renames every entry from StartAddress plus its position. The request relies on
 * state shared with the device (RequestList, UpdateParameters, ParameterInit) and with the view
 * model (ChannelsAdressing).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec101Request : NotifyPropertyChanged
    {
        private Encm3V5ViewModel _viewModel;
        private Iec101Device _device;


        private int _index;
        /// <summary>
        /// Shown 1-based: a stored _index of 0 reads as 1, and SetIndex raises the change for this
        /// property.
        /// </summary>
        public int Index
        {
            get { return this._index + 1; }
        }


        private Iec101RequestTypeEnum _type;
        public Iec101RequestTypeEnum Type
        {
            get { return this._type; }
        }

        /// <summary>
        /// Maps the request kind to the parameter type used for limits, counting and entry classes;
        /// TsState maps to TsOprosa, and any other value falls back to Ts.
        /// </summary>
        public ParameterTypeEnum BaseType
        {
            get
            {
                switch (Type)
                {
                    case Iec101RequestTypeEnum.Ts:
                        return ParameterTypeEnum.Ts;
                    case Iec101RequestTypeEnum.Ti:
                        return ParameterTypeEnum.Ti;
                    case Iec101RequestTypeEnum.TsState:
                        return ParameterTypeEnum.TsOprosa;
                    default:
                        return ParameterTypeEnum.Ts;
                }
            }
        }

        public bool IsDI
        {
            get { return BaseType == ParameterTypeEnum.Ts; }
        }

        public bool IsAI
        {
            get { return BaseType == ParameterTypeEnum.Ti; }
        }

        public bool IsDIstate
        {
            get { return BaseType == ParameterTypeEnum.TsOprosa; }
        }




        public string Name
        {
            get
            {
                switch (Type)
                {
                    case Iec101RequestTypeEnum.Ts:      return Localization.Ts;
                    case Iec101RequestTypeEnum.Ti:      return Localization.Ti;
                    case Iec101RequestTypeEnum.TsState: return Localization.TsState;
                    default: return Localization.Ts;
                }
            }
        }





        private ushort _parametersCount = 0;
        /// <summary>
        /// The getter never reports less than 1, so a stored 0 (left when no room remains) still
        /// reads as 1 and UpdateParametersCount keeps one entry in the list.
        /// </summary>
        public ushort ParametersCount
        {
            get
            {
                int num = _parametersCount >= 1 ? _parametersCount : 1;
                return (ushort)num;
            }
            // Order matters: the value is clamped first, then the list is resized and the device
            // refreshed, and only then is the context menu rebuilt.
            set
            {
                SetParametersCountWithoutUpdate(value);
                UpdateParametersCount();
                _device.UpdateRequestContextMenu();
            }
        }




        public virtual string ParametersCountString
        {
            get
            {
                return ParametersCount.ToString();
            }
            set
            {
                // The ParametersCount setter has already resized the list, so this second
                // UpdateParametersCount finds it at size and only repeats the device refresh and
                // notifications.
                ParametersCount = InputValueValidator.ConvertToUint16Valid(value, ParametersCount);
                UpdateParametersCount();
            }
        }







        /// <summary>
        /// Resizes ParametersList to the reported count (at least 1), then lets the device rebuild
        /// its parameter set before both count properties are raised for the bindings.
        /// </summary>
        public void UpdateParametersCount()
        {
            byte numParams = 0;
            foreach (Iec101Request request in _device.RequestList) numParams += (byte)request.ParametersCount;

            UpdateDynamicParametersWithoutUpdate(ParametersList, ParametersCount, Type, BaseType);

            _device.UpdateParameters();
            OnPropertyChanged("ParametersCount");
            OnPropertyChanged("ParametersCountString");
        }


        /// <summary>
        /// Clamps without touching the list, first to the per-type limit and then to what other
        /// devices leave free; a Ti request asked for 500 while others hold 8000 Ti entries gives
        /// 8000 + 500 &gt; 8192, so the count becomes 192.
        /// </summary>
        public void SetParametersCountWithoutUpdate(ushort val)
        {
            int usedNum;
            switch (Type)
            {
                case Iec101RequestTypeEnum.Ts: usedNum = 4096; break;
                case Iec101RequestTypeEnum.Ti: usedNum = 8192; break;
                case Iec101RequestTypeEnum.TsState: usedNum = 1024; break;
                default: usedNum = 4096; break;
            }

            ushort param = val > usedNum ? (ushort)(usedNum) : val;
            // Counts same-type entries of other devices only, so this device's own entries,
            // including this request's, are not set against the limit here.
            int num = _viewModel.ChannelsAdressing.ParametersAdressing
                                .Where(x => x.ParentDevice != _device)
                                .Where(x => x.ParameterType == BaseType)
                                .Count();
            _parametersCount = param;
            if (num + param > usedNum)
            {
                // If the other devices already hold more than the limit, the count is kept at 0.
                _parametersCount = (ushort)Math.Max(0, usedNum - num);
            }
        }

        /// <summary>
        /// StartAddress + index is shown in decimal padded to two digits and in uppercase hex
        /// padded to two digits; StartAddress 1 and index 9 give Name followed by " 10 (0x0A)".
        /// </summary>
        public string GetParameterName(int index)
        {
            var decimalAddress = (this.StartAddress + index).ToString().PadLeft(2, '0');
            var hexAddress = string.Format("0x{0}", Convert.ToString(this.StartAddress + index, 16).PadLeft(2, '0').ToUpper());
            return Name + " " + decimalAddress + " (" + hexAddress + ")";
        }








        /// <summary>
        /// Grows or trims List to num entries without refreshing the device. Each new entry is
        /// named from its final position count + i; Ts entries are made as ParameterAddressTs, and
        /// each passes through the device's ParameterInit before it is added.
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, Iec101RequestTypeEnum type, ParameterTypeEnum baseType)
        {
            int count = List.Count;
            if (num > count)
            {
                int newCount = num - count;
                for (int i = 0; i < newCount; i++)
                {
                    var name = GetParameterName(i);

                    if (string.IsNullOrEmpty(name))
                    {
                        name = Name;
                    }

                    ParameterAddress parameter = new ParameterAddress(GetParameterName(count + i), baseType, _device, _viewModel);
                    if (baseType == ParameterTypeEnum.Ts)
                    {
                        parameter = new ParameterAddressTs(GetParameterName(count + i), _device, _viewModel);
                    }
                    _device.ParameterInit(parameter);
                    List.Add(parameter);
                }
            }
            else
            {
                if (num < count)
                {
                    int deletedCount = count - num;
                    // Each pass removes at index num, so the tail shifts down and is taken off in
                    // order; with 5 entries and num 2, index 2 is removed three times, leaving the
                    // first two.
                    for (int i = 0; i < deletedCount; i++)
                    {
                        if ((count - deletedCount) < List.Count)
                        {
                            List.RemoveAt(count - deletedCount);
                        }
                        else
                        {
                            List.RemoveAt(List.Count - 1);
                        }
                    }
                }
            }
        }





        private ushort _startAddress = 0;
        public ushort StartAddress 
        {
            get
            {
                return _startAddress;
            }
            // Every set renames all existing entries through UpdateStartAddress, even when the
            // value is unchanged.
            set
            {
                _startAddress = value;
                UpdateStartAddress();
            }
        }


        


        public virtual string StartAddressString
        {
            get
            {
                return StartAddress.ToString();
            }
            set
            {
                StartAddress = InputValueValidator.ConvertToUint16Valid(value, StartAddress);
            }
        }






        public void UpdateStartAddress()
        {
            OnPropertyChanged("StartAddress");
            OnPropertyChanged("StartAddressString");
            UpdateParametersName();
        }




        public List<ParameterAddress> ParametersList { get; set; }

        /// <summary>
        /// ParametersList must exist before StartAddress is set, because that setter renames its
        /// entries. The list stays empty here until ParametersCount is set or UpdateParametersCount
        /// runs.
        /// </summary>
        public Iec101Request(int index, Iec101RequestTypeEnum type, Iec101Device device, Encm3V5ViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;

            _type = type;

            ParametersList = new List<ParameterAddress>();

            StartAddress = 1;
        }

        public void UpdateParametersName()
        {
            for (int i = 0; i < ParametersList.Count; i++)
            {
                ParametersList[i].SetAddressName(GetParameterName(i));
                ParametersList[i].UpdateAddressName();
            }
        }

        public void SetIndex(int index)
        {
            this._index = index;
            OnPropertyChanged("Index");
        }

        /// <summary>
        /// The count is copied first so that the StartAddress setter then renames every entry,
        /// including those just added under the old start address.
        /// </summary>
        public void Copy(Iec101Request request)
        {
            ParametersCount = request.ParametersCount;
            StartAddress = request.StartAddress;
        }
    }
}

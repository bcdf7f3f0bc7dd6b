/*
 * Models one request of an Iec101Device: a request type, a start address and a count that together
 * decide how many ParameterAddress entries the request owns and what they are called. Setting the
 * count clamps it to a per-type limit that is shared with the addresses of other devices. It then
 * grows or trims ParametersList and asks the owning device to refresh. Setting the start address
 * only renames the existing entries. Entry names come from the localized type name plus the
 * address in decimal and hexadecimal, so every change of start address or list length ends in
 * renaming or rebuilding names.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Iec101Request : NotifyPropertyChanged
    {
        private Encs3mV2ViewModel _viewModel;
        private Iec101Device _device;

        private int _index;
        private Iec101RequestTypeEnum _type;

        private ushort _parametersCount;
        private ushort _startAddress;

        /// <summary>
        /// Shown one-based: an _index of 0 displays as 1.
        /// </summary>
        public int Index => _index + 1;

        public Iec101RequestTypeEnum Type => _type;

        /// <summary>
        /// Maps the request type onto the parameter type used for address bookkeeping. TsState maps
        /// to TsOprosa, and any unlisted type falls back to Ts, as Name does.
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

        public bool IsDI => BaseType == ParameterTypeEnum.Ts;

        public bool IsAI => BaseType == ParameterTypeEnum.Ti;

        public bool IsDIstate => BaseType == ParameterTypeEnum.TsOprosa;

        public string Name
        {
            get
            {
                switch (Type)
                {
                    case Iec101RequestTypeEnum.Ts:
                        return Localization.Ts;
                    case Iec101RequestTypeEnum.Ti:
                        return Localization.Ti;
                    case Iec101RequestTypeEnum.TsState:
                        return Localization.TsState;
                    default:
                        return Localization.Ts;
                }
            }
        }

        /// <summary>
        /// The getter never reports less than 1, even when the stored count is 0 after clamping.
        /// The setter clamps the value, rebuilds the list, refreshes the device and then refreshes
        /// its request context menu.
        /// </summary>
        public ushort ParametersCount
        {
            get => _parametersCount < 1 ? (ushort)1 : _parametersCount;
            set
            {
                SetParametersCountWithoutUpdate(value);
                UpdateParametersCount();

                _device.UpdateRequestContextMenu();
            }
        }

        public virtual string ParametersCountString
        {
            get => ParametersCount.ToString();
            set
            {
                // Assignment goes through the ParametersCount setter, so typed text gets the same
                // per-type clamping and list rebuild as a direct assignment.
                ParametersCount = InputValueValidator.ConvertToUint16Valid(value, ParametersCount);
                UpdateParametersCount();
            }
        }

        /// <summary>
        /// Resizes ParametersList to the reported count, lets the device refresh, then notifies
        /// both count properties. Because the getter reports at least 1, a stored count of 0 still
        /// leaves one entry.
        /// </summary>
        public void UpdateParametersCount()
        {
            UpdateDynamicParametersWithoutUpdate(ParametersList, ParametersCount, Type, BaseType);

            _device.UpdateParameters();

            OnPropertyChanged(nameof(ParametersCount));
            OnPropertyChanged(nameof(ParametersCountString));
        }

        public void SetParametersCountWithoutUpdate(ushort val)
        {
            // Per-type limits are 4096 for Ts, 8192 for Ti, 1024 for TsState and 4096 for anything
            // else.
            int maxCount = 0;
            switch (Type)
            {
                case Iec101RequestTypeEnum.Ts:
                    maxCount = 4096;
                    break;
                case Iec101RequestTypeEnum.Ti:
                    maxCount = 8192;
                    break;
                case Iec101RequestTypeEnum.TsState:
                    maxCount = 1024;
                    break;
                default:
                    maxCount = 4096;
                    break;
            }

            ushort clampedCount = (val > maxCount) ? (ushort)maxCount : val;

            // Counts addresses of the same base type that belong to other devices. Entries of this
            // device, including those of its other requests, are not counted.
            int usedTypeOfParameterList =
                (from x in _viewModel.ChannelsAdressing.ParametersAdressing
                 where x.ParentDevice != _device
                 where x.ParameterType == BaseType
                 select x).Count();

            // Example: for Ti, with 8000 addresses on other devices and a request of 500, 8000 +
            // 500 exceeds 8192, so the count becomes 192.
            _parametersCount = clampedCount;
            // If other devices already hold more than the limit, the count is kept at 0.
            if (usedTypeOfParameterList + clampedCount > maxCount)
                _parametersCount = (ushort)Math.Max(0, maxCount - usedTypeOfParameterList);
        }

        public string GetParameterName(int index)
        {
            // The address is StartAddress + index, written in decimal padded to two digits and in
            // upper-case hex padded to two. StartAddress 1 with index 9 gives Name followed by 10
            // (0x0A).
            string decimalAddress = ((StartAddress + index)).ToString().PadLeft(2, '0');
            string hexAddress = string.Format("0x{0}", Convert.ToString((StartAddress + index), 16).PadLeft(2, '0').ToUpper());
            return Name + " " + decimalAddress + " (" + hexAddress + ")";
        }

        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, Iec101RequestTypeEnum type, ParameterTypeEnum baseType)
        {
            int listCount = List.Count;

            // New entries are named from their final position. With StartAddress 1, two existing
            // entries and num 4, entries for addresses 3 and 4 are added, and each goes through
            // the device's ParameterInit before it joins the list.
            if (num > listCount)
            {
                int dif = num - listCount;

                for (int i = 0; i < dif; i++)
                {
                    var addr = new ParameterAddress(GetParameterName(listCount + i), baseType, _device, _viewModel);
                    _device.ParameterInit(addr);
                    List.Add(addr);
                }
            }
            else if (num < listCount)
            {
                // Trims the tail by removing index num, dif times. Example: five entries with num
                // 2 remove index 2 three times, leaving the first two. The else branch removes the
                // last item only if the list is no longer longer than num.
                int dif = listCount - num;

                for (int i = 0; i < dif; i++)
                {
                    if (listCount - dif < List.Count)
                        List.RemoveAt(listCount - dif);
                    else
                        List.RemoveAt(List.Count - 1);
                }
            }
        }

        /// <summary>
        /// Any assignment renames all existing entries. The list length stays the same.
        /// </summary>
        public ushort StartAddress
        {
            get => _startAddress;
            set
            {
                _startAddress = value;
                UpdateStartAddress();
            }
        }

        public virtual string StartAddressString
        {
            get => StartAddress.ToString();
            set
            {
                StartAddress = InputValueValidator.ConvertToUint16Valid(value, StartAddress);
            }
        }

        public void UpdateStartAddress()
        {
            OnPropertyChanged(nameof(StartAddress));
            OnPropertyChanged(nameof(StartAddressString));

            UpdateParametersName();
        }

        public List<ParameterAddress> ParametersList { get; set; }

        /// <summary>
        /// Assigning StartAddress 1 here renames nothing, because the list is still empty. Entries
        /// appear only once ParametersCount is set or UpdateParametersCount runs.
        /// </summary>
        public Iec101Request(int index, Iec101RequestTypeEnum type, Iec101Device device, Encs3mV2ViewModel viewModel)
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
                // Each entry is renamed from its list position, so entry i always carries address
                // StartAddress + i.
                ParametersList[i].SetAddressName(GetParameterName(i));
                ParametersList[i].UpdateAddressName();
            }
        }

        /// <summary>
        /// Only renumbers the displayed Index. Entry names depend on StartAddress and are left
        /// unchanged.
        /// </summary>
        public void SetIndex(int index)
        {
            _index = index;

            OnPropertyChanged(nameof(Index));
        }

        /// <summary>
        /// The count is copied before StartAddress, so entries created under the old start address
        /// are renamed afterwards to follow the copied one.
        /// </summary>
        public void Copy(Iec101Request request)
        {
            ParametersCount = request.ParametersCount;
            StartAddress = request.StartAddress;
        }
    }
}

/*
 * Models one IEC 101 poll request of a device, holding its type, start address and a list of
 * parameter addresses that it resizes and renames itself. The request type picks both the base
 * parameter type (Ts, Ti or TsOprosa) and the display name used for each entry. Setting the count
 * caps it by a per-type total, shared with the other devices in the view model's channel
 * addressing. The list is then resized, and the owning device is asked to refresh its parameters
 * and context menu. Changing the start address renames the existing entries in place.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec101Request : NotifyPropertyChanged
    {
        private Encs3mEXViewModel _viewModel;

        private Iec101Device _device;

        private int _index;

        private Iec101RequestTypeEnum _type;

        private ushort _parametersCount;

        private ushort _startAddress;

        /// <summary>
        /// The stored index is zero-based; the display value is one-based, and SetIndex raises the
        /// change for it.
        /// </summary>
        public int Index => _index + 1;

        public Iec101RequestTypeEnum Type => _type;

        /// <summary>
        /// Any request type other than the three listed falls back to Ts, the same fallback Name
        /// uses.
        /// </summary>
        public ParameterTypeEnum BaseType {
            get {
                switch (Type) {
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

        public string Name {
            get {
                switch (Type) {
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

        public ushort ParametersCount {
            get {
                // The stored count can be 0 when other devices already use the whole limit, but
                // the getter still reports at least 1.
                return _parametersCount >= 1 ? _parametersCount : ((ushort)1);
            }
            // The order matters: the count is capped first, then the list is resized and the
            // device updated, and the context menu is refreshed last so it sees the new list.
            set {
                SetParametersCountWithoutUpdate(value);
                UpdateParametersCount();
                _device.UpdateRequestContextMenu();
            }
        }

        public virtual string ParametersCountString {
            get {
                return ParametersCount.ToString();
            }
            set {
                ParametersCount = InputValueValidator.ConvertToUint16Valid(value, ParametersCount);
                UpdateParametersCount();
            }
        }

        public void UpdateParametersCount()
        {
            UpdateDynamicParametersWithoutUpdate(ParametersList, ParametersCount, Type, BaseType);
            _device.UpdateParameters();
            OnPropertyChanged("ParametersCount");
            OnPropertyChanged("ParametersCountString");
        }

        public void SetParametersCountWithoutUpdate(ushort val)
        {
            // The limit is a total per base type across all devices. Example: a Ti request asks
            // for 9000, which is capped to 8192; if other devices hold 8000 Ti addresses, 8000 +
            // 8192 exceeds 8192, so the count becomes 192.
            int maxPoints = Type switch {
                Iec101RequestTypeEnum.Ts => 4096,
                Iec101RequestTypeEnum.Ti => 8192,
                Iec101RequestTypeEnum.TsState => 1024,
                _ => 4096,
            };
            ushort clampedCount = (val <= maxPoints) ? val : ((ushort)maxPoints);
            int usedByOtherDevices = _viewModel.ChannelsAdressing.ParametersAdressing.Where((ParameterAddress x) => x.ParentDevice != _device).Count((ParameterAddress x) => x.ParameterType == BaseType);
            if (usedByOtherDevices + clampedCount > maxPoints) {
                // Math.Max keeps the result at 0 rather than negative when other devices already
                // exceed the limit.
                _parametersCount = (ushort)Math.Max(0, maxPoints - usedByOtherDevices);
            }else{
                _parametersCount = clampedCount;
            }
        }

        public string GetParameterName(int index)
        {
            // Both forms are padded to two digits. With start 1 and index 9 the name ends in "10
            // (0x0A)"; with start 1 and index 4 it ends in "05 (0x05)".
            string decimalAddress = (StartAddress + index).ToString().PadLeft(2, '0');
            string hexAddress = $"0x{Convert.ToString(StartAddress + index, 16).PadLeft(2, '0').ToUpper()}";
            return Name + " " + decimalAddress + " (" + hexAddress +")";
        }

        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, Iec101RequestTypeEnum type, ParameterTypeEnum baseType)
        {
            int count = List.Count;
            // New entries are appended with names built from their position, and the device
            // initialises each one before it is added.
            if (num > count) {
                int addCount = num - count;
                for (int i = 0; i < addCount; i++) {
                    ParameterAddress item = new ParameterAddress(GetParameterName(count + i), baseType, _device, _viewModel);
                    _device.ParameterInit(item);
                    List.Add(item);
                }
            }else if (num < count) {
                // Entries are removed from the tail: each removal at index num shifts the next
                // item down. Example: count 10 and num 7 removes index 7 three times, leaving 7
                // entries.
                int removeCount = count - num;
                for (int j = 0; j < removeCount; j++) {
                    if (count - removeCount < List.Count) {
                        List.RemoveAt(count - removeCount);
                    }else {
                        List.RemoveAt(List.Count - 1);
                    }
                }
            }
        }

        public ushort StartAddress {
            get {
                return _startAddress;
            }
            set {
                _startAddress = value;
                UpdateStartAddress();
            }
        }

        public virtual string StartAddressString {
            get {
                return StartAddress.ToString();
            }
            set {
                StartAddress = InputValueValidator.ConvertToUint16Valid(value, StartAddress);
            }
        }

        public void UpdateStartAddress()
        {
            OnPropertyChanged("StartAddress");
            OnPropertyChanged("StartAddressString");
            UpdateParametersName();
        }

        public List<ParameterAddress> ParametersList {
            get;
            set;
        }

        public Iec101Request(int index, Iec101RequestTypeEnum type, Iec101Device device, Encs3mEXViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;
            _type = type;
            ParametersList = new List<ParameterAddress>();
            // The setter runs UpdateParametersName, so the list has to be created before this
            // line; at this point it is still empty.
            StartAddress = 1;
        }

        public void UpdateParametersName()
        {
            for (int i = 0; i < ParametersList.Count; i++) {
                ParametersList[i].SetAddressName(GetParameterName(i));
                ParametersList[i].UpdateAddressName();
            }
        }

        public void SetIndex(int index)
        {
            _index = index;
            OnPropertyChanged("Index");
        }

        public void Copy(Iec101Request request)
        {
            // The count is copied first, so the resized entries get renamed by the start-address
            // setter that follows.
            ParametersCount = request.ParametersCount;
            StartAddress = request.StartAddress;
        }
    }
}

/*
 * Keeps a logic DO device's parameter list in step with three counts: set points (TiTs), virtual
 * DOs (TuTs) and auto DOs (LogicTuTs), whose sum is held at 64 or less. Each count setter clamps
 * the value and stores it through SetNumTuTsWithoutUpdateAndCheck. It then calls
 * UpdateDynamicParametersTuTs, which inserts or removes parameters of the matching class in
 * Parameters, renames every parameter and refreshes the channel addressing view. Last, it raises
 * change notifications for the count and its text form. The text properties route user input
 * through the same setters, so typed values get the same limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Device kind with no address, with groups, and a parameter list that starts with one TsState
    /// polling entry and then holds the three dynamic parameter kinds.
    /// </summary>
    public class LogicDODevice : Device
    {
        /// <summary>
        /// Fixed traits of this device kind: LogicDO type, no protocol, no address, groups allowed,
        /// LogicDO parameter panel shown, timeout-after-receive field hidden.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.LogicDO;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;
        public override Visibility LogicalDODeviceParameterVisibility => System.Windows.Visibility.Visible;
        public override bool IsHasAddress => false;
        public override bool IsHasGroups => true;
        public override System.Windows.Visibility TimeoutAfterReceiveVisibility => System.Windows.Visibility.Collapsed;

        public override bool IsNumericDevice => true;

        public string NumTiTsDescription => Localization.TiTsCount_Short;
        public string NumTiTsToolTip => NumTiTsDescription;
        public virtual ushort NumTiTs
        {
            get => _numTiTs;
            set
            {
                // Lowers the requested count so all three together stay at 64, e.g. with 30 TuTs
                // and 30 auto DOs, asking for 10 gives 4.
                if(_numTuTs + _numLogicTuTs + value > 64)
                {
                    value = (ushort)(64 - (_numTuTs + _numLogicTuTs));
                }
                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressTiTs));
                // The rebuild uses the stored field rather than value, because
                // SetNumTuTsWithoutUpdateAndCheck may have lowered it further.
                UpdateDynamicParametersTuTs(_numTiTs, typeof(LogicDODeviceParameterAddressTiTs));
                OnPropertyChanged("NumTiTs");
                OnPropertyChanged("NumTiTsString");
            }
        }
        public virtual string NumTiTsString
        {
            get => NumTiTs.ToString();
            // Typed text is converted by InputValueValidator with the current count also passed
            // in, and the result goes through the clamping setter above.
            set => NumTiTs = InputValueValidator.ConvertToUint16Valid(value, NumTiTs);
        }

        public string NumTuTsDescription => Localization.TuTsCount_Short;
        public string NumTuTsToolTip => NumTuTsDescription;
        public virtual ushort NumTuTs
        {
            get => _numTuTs;
            set
            {
                // Only the auto-DO count is checked here; the stored value is limited against all
                // three in SetNumTuTsWithoutUpdateAndCheck, e.g. 10 TiTs, 20 auto DOs and a
                // request of 40 passes this check but is stored as 34.
                if (_numLogicTuTs + value > 64)
                {
                    value = (ushort)(64 - _numLogicTuTs);
                }
                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressTuTs));
                UpdateDynamicParametersTuTs(_numTuTs, typeof(LogicDODeviceParameterAddressTuTs));
                OnPropertyChanged("NumTuTs");
                OnPropertyChanged("NumTuTsString");
            }
        }
        public virtual string NumTuTsString
        {
            get => NumTuTs.ToString();
            set => NumTuTs = InputValueValidator.ConvertToUint16Valid(value, NumTuTs);
        }

        public string NumLogicTuTsDescription => Localization.AutoDoCount_Short;
        public string NumLogicTuTsToolTip => NumLogicTuTsDescription;
        public virtual ushort NumLogicTuTs
        {
            get => _numLogicTuTs;
            set
            {
                // As in NumTuTs, the TiTs count is left to the second clamp in
                // SetNumTuTsWithoutUpdateAndCheck.
                if (_numTuTs + value > 64)
                {
                    value = (ushort)(64 - (_numTuTs));
                }
                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressLogicTuTs));
                UpdateDynamicParametersTuTs(_numLogicTuTs, typeof(LogicDODeviceParameterAddressLogicTuTs));
                OnPropertyChanged("NumLogicTuTs");
                OnPropertyChanged("NumLogicTuTsString");
            }
        }
        public virtual string NumLogicTuTsString
        {
            get => NumLogicTuTs.ToString();
            set => NumLogicTuTs = InputValueValidator.ConvertToUint16Valid(value, NumLogicTuTs);
        }

        /// <summary>
        /// Backing counts, all zero at construction, so the parameter list starts with only the
        /// constructor's entry.
        /// </summary>
        private ushort _numTiTs = 0, _numTuTs = 0, _numLogicTuTs = 0;
        /// <summary>
        /// Stores one count, limiting it so that with the other two it does not pass 64. The type
        /// must be one of the three parameter classes exactly; any other type changes nothing.
        /// </summary>
        public virtual void SetNumTuTsWithoutUpdateAndCheck(ushort numTs, Type type)
        {
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
                _numTiTs = (ushort)(numTs + NumTuTs + NumLogicTuTs > 64 ? 64 - NumTuTs - NumLogicTuTs : numTs);
            if (type == typeof(LogicDODeviceParameterAddressTuTs))
                _numTuTs = (ushort)(numTs + NumTiTs + NumLogicTuTs > 64 ? 64 - NumTiTs - NumLogicTuTs : numTs);
            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                _numLogicTuTs = (ushort)(numTs + NumTiTs + NumTuTs > 64 ? 64 - NumTiTs - NumTuTs : numTs);
        }

        /// <summary>
        /// Brings the number of parameters of the given class to num without renaming or refreshing
        /// views; UpdateDynamicParametersTuTs wraps it with those steps.
        /// </summary>
        public void UpdateDynamicParametersTuTsWithoutUpdate(ushort num, Type type)
        {
            int currentNumTs = 0;
            int currentNumTiTs = Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).ToList().Count;
            int currentNumTuTs = Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).ToList().Count;
            int currentNumLogicTuTs = Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).ToList().Count;
            //Проверяем наличие определенного типа параметра и вычисляем индекс вставки
            int insertIndex = 0;
            // New items go after those of their own kind and the kinds before it: TiTs first, then
            // TuTs, then LogicTuTs. Other entries, such as the TsState one, are not counted in the
            // index.
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
            {
                currentNumTs = currentNumTiTs;
                insertIndex = currentNumTiTs;
            }
            if (type == typeof(LogicDODeviceParameterAddressTuTs))
            {
                currentNumTs = currentNumTuTs;
                insertIndex = currentNumTiTs + currentNumTuTs;
            }
            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
            {
                currentNumTs = currentNumLogicTuTs;
                insertIndex = currentNumTiTs + currentNumTuTs + currentNumLogicTuTs;
            }
            if (num > currentNumTs)
            {
                // Numbering continues from the existing ones, e.g. 2 present and num 4 adds items
                // labelled 3 and 4.
                int n = num - currentNumTs;
                for (int i = 0; i < n; i++)
                {
                    ParameterAddress parameter = new ParameterAddress(null, ParameterTypeEnum.Ts, this, _viewModel);
                    ParameterAddressTuDouble tuParameter = new ParameterAddressTuDouble(string.Format("{0} {1}", Localization.Tu, currentNumTs + i + 1), this, _viewModel);
                    if(type == typeof(LogicDODeviceParameterAddressTiTs))
                    {
                        parameter = new LogicDODeviceParameterAddressTiTs(string.Format("{0} {1}", Localization.SetPoint, currentNumTs + i + 1), ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        parameter = new LogicDODeviceParameterAddressTuTs(string.Format("{0} {1}", Localization.VirtualDO, currentNumTs + i + 1), ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                    {
                        parameter = new LogicDODeviceParameterAddressLogicTuTs(string.Format("{0} {1}", Localization.AutoDO, currentNumTs + i + 1), ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    ParameterInit(parameter);
                    // When the index is past the end of the list, the item is appended instead.
                    if (insertIndex + i < Parameters.Count)
                    {
                        Parameters.Insert(insertIndex + i, parameter);
                    }
                    else
                    {
                        Parameters.Add(parameter);
                    }
                    // Each virtual DO gets a paired Tu parameter, always appended at the end of
                    // the list; removal below relies on these sitting last.
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        ParameterInit(tuParameter);
                        Parameters.Add(tuParameter);
                    }
                }
            }
            //Удаление внутренних параметров
            else if (num < currentNumTs)
            {
                List<ParameterAddress> _parameters = new List<ParameterAddress>();
                if (type == typeof(LogicDODeviceParameterAddressTiTs))
                    _parameters = Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).ToList();
                if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    _parameters = Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).ToList();
                if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                    _parameters = Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).ToList();
                // Removes the last items of this kind in list order, e.g. going from 5 to 3 drops
                // the 4th and 5th.
                for (int i = num; i < currentNumTs; i++)
                {
                    Parameters.Remove(_parameters[i]);
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        // Drops the last list entry, taken to be the Tu parameter paired with the
                        // removed virtual DO.
                        Parameters.RemoveAt(Parameters.Count - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Adds or removes the parameters, then renames every parameter and updates channel
        /// addressing if that view exists.
        /// </summary>
        public void UpdateDynamicParametersTuTs(ushort num, Type type)
        {
            UpdateDynamicParametersTuTsWithoutUpdate(num, type);
            foreach (var item in Parameters)
            {
                item.UpdateName();
            }
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }
        public LogicDODevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // The list starts with the TsState polling parameter; the dynamic kinds are added
            // later through the count setters.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            UpdateParameters();
            Init();
            DisableTsOprosa = true;
        }

        public override void CopySpecific(Device device)
        {
            // If device is not a LogicDODevice, dev is null and the next line throws a
            // NullReferenceException.
            LogicDODevice dev = device as LogicDODevice;

            // Copied in this order through the clamping setters, so each value is limited against
            // the counts this device already holds at that moment.
            this.NumTiTs = dev.NumTiTs;
            this.NumTuTs = dev.NumTuTs;
            this.NumLogicTuTs = dev.NumLogicTuTs;
        }
    }
}

/*
 * Models a logic DO device whose parameter list is built from three counts: NumTiTs, NumTuTs and
 * NumLogicTuTs. Each count setter caps the value against the other counts with a limit of 64 and
 * stores it through SetNumTuTsWithoutUpdateAndCheck. It then calls UpdateDynamicParametersTuTs,
 * which adds or removes entries of the matching parameter subtype in Parameters, calls UpdateName
 * on every entry and refreshes channel addressing. The string properties feed text input into the
 * same setters. CopySpecific copies the counts from another device by going through those setters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class LogicDODevice : Device
    {
        /// <summary>
        /// These overrides report a LogicDO type with no protocol and no address. Groups are
        /// enabled, the logical DO parameter block is shown and the receive timeout is hidden.
        /// </summary>
        public override TypePollingDeviceEnum Type 
        {
            get { return TypePollingDeviceEnum.LogicDO; }
        }
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.None; }
        }

        public override Visibility LogicalDODeviceParameterVisibility => Visibility.Visible;

        public override bool IsHasAddress => false;

        public override bool IsHasGroups => true;

        public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        public override bool IsNumericDevice => true;

        /// <summary>
        /// The backing fields for the three counts start at zero. The setters and
        /// SetNumTuTsWithoutUpdateAndCheck write them, and CopySpecific resets two of them
        /// directly.
        /// </summary>
        private ushort _numTiTs;
        public string NumTiTsDescription => Localization.TiTsCount_Short;
        public string NumTiTsToolTip => NumTiTsDescription;
        /// <summary>
        /// Количество ТС
        /// </summary>
        public virtual ushort NumTiTs
        {
            get { return _numTiTs; }
            set 
            {
                // Caps the new value so all three counts sum to at most 64. For example, with
                // NumTuTs 20 and NumLogicTuTs 30, setting 40 gives 90 > 64, so the value becomes
                // 14.
                if (_numTuTs + _numLogicTuTs + value > 64)
                {
                    value = (ushort)(64 - (_numTuTs + _numLogicTuTs));

                }
                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressTiTs));
                // Passes the stored field rather than value, so the parameter list is resized to
                // the count that was actually kept.
                UpdateDynamicParametersTuTs(_numTiTs, typeof(LogicDODeviceParameterAddressTiTs));
                OnPropertyChanged(nameof(NumTiTs));
                OnPropertyChanged(nameof(NumTiTsString));
            }
        }
        /// <summary>
        /// Количество ТС строковое
        /// </summary>
        public virtual string NumTiTsString
        {
            get { return NumTiTs.ToString(); }
            set 
            {
                // Text goes through ConvertToUint16Valid, with the current count as second
                // argument, and then through NumTiTs, so the same cap applies.
                NumTiTs = InputValueValidator.ConvertToUint16Valid(value, NumTiTs);
            }
        }

        private ushort _numTuTs;
        public string NumTuTsDescription => Localization.TuTsCount_Short;
        public string NumTuTsToolTip => NumTuTsDescription;
        /// <summary>
        /// Количество ТУ
        /// </summary>
        public virtual ushort NumTuTs
        {
            get { return _numTuTs; }
            set 
            {
                // This first check counts only NumLogicTuTs; the full three-way cap comes from
                // SetNumTuTsWithoutUpdateAndCheck. For example, with NumTiTs 20 and NumLogicTuTs
                // 30, setting 50 gives 80 > 64, so 34; then 34 + 20 + 30 = 84 > 64 gives 64 - 50 =
                // 14.
                if (_numLogicTuTs + value > 64)
                {
                    value = (ushort)(64 - _numLogicTuTs);
                }
                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressTuTs));
                UpdateDynamicParametersTuTs(_numTuTs, typeof(LogicDODeviceParameterAddressTuTs));
                OnPropertyChanged(nameof(NumTuTs));
                OnPropertyChanged(nameof(NumTuTsString));
            }
        }
        /// <summary>
        /// Количество ТУ строковое
        /// </summary>
        public virtual string NumTuTsString
        {
            get { return NumTuTs.ToString(); }
            set
            {
                NumTuTs = InputValueValidator.ConvertToUint16Valid(value, NumTuTs);
            }
        }

        private ushort _numLogicTuTs;
        public string NumLogicTuTsDescription => Localization.AutoDoCount_Short;
        public string NumLogicTuTsToolTip => NumLogicTuTsDescription;

        /// <summary>
        /// Количество Логических ТУ
        /// </summary>
        public virtual ushort NumLogicTuTs
        {
            get { return _numLogicTuTs; }
            set
            {
                // As with NumTuTs, this check leaves out NumTiTs, which the next call adds back
                // in.
                if (_numTuTs + value > 64)
                {
                    value = (ushort)(64 - _numTuTs);
                }
                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressLogicTuTs));
                UpdateDynamicParametersTuTs(_numLogicTuTs, typeof(LogicDODeviceParameterAddressLogicTuTs));
                OnPropertyChanged(nameof(NumLogicTuTs));
                OnPropertyChanged(nameof(NumLogicTuTsString));
            }
        }
        /// <summary>
        /// Количество Логических ТУ сторковое
        /// </summary>
        public virtual string NumLogicTuTsString
        {
            get { return NumLogicTuTs.ToString(); }
            set
            {
                NumLogicTuTs = InputValueValidator.ConvertToUint16Valid(value, NumLogicTuTs);
            }
        }
        /// <summary>
        /// Установка кол-ва Tu/Ts без обновления Dynamic Parameter and Address 
        /// </summary>
        public virtual void SetNumTuTsWithoutUpdateAndCheck(ushort numTs, Type type)
        {
            // Only the field for the group named by type is written; any other type changes
            // nothing. Each branch caps against the other two counts read through their
            // properties. It raises no change notification and leaves Parameters untouched, so the
            // list must be resized afterwards.
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
            {
                _numTiTs = (ushort)((numTs + NumTuTs + NumLogicTuTs) > 64 ? (64 - (NumTuTs+ NumLogicTuTs)) : numTs);
            }

            if (type == typeof(LogicDODeviceParameterAddressTuTs))
            {
                _numTuTs = (ushort)((numTs + NumTiTs + NumLogicTuTs)> 64 ? (64 - (NumTiTs+NumLogicTuTs)) : numTs);
            }

            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
            {
                _numLogicTuTs = (ushort)((numTs + NumTiTs + NumTuTs) > 64 ? (64 -(NumTiTs+NumTuTs)) : numTs);
            }
        }
        /// <summary>
        /// Обновление динамических параметров TuTs без их обновления
        /// </summary>
        public void UpdateDynamicParametersTuTsWithoutUpdate(ushort num, Type type)
        {
            // The current sizes come from the entries actually in Parameters, not from the count
            // fields. The list is therefore brought to num even if a field was reset directly, as
            // CopySpecific does.
            var beginTiTs = Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).ToList().Count;
            var beginTuTs = Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).ToList().Count;
            var beginLogicTuTs = Parameters.Where(p=> p is LogicDODeviceParameterAddressLogicTuTs).ToList().Count;
            int number = 0;
            int indexInsert = 0; 
            // The insert position is the number of entries in this group plus the groups before
            // it. This places new entries after the group's existing ones when the groups lead the
            // list in the order TiTs, TuTs, LogicTuTs.
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
            {
                number = beginTiTs;
                indexInsert = beginTiTs;
            }

            if (type == typeof(LogicDODeviceParameterAddressTuTs))
            {
                number = beginTuTs;
                indexInsert = beginTiTs + beginTuTs;
            }
            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
            {
                number = beginLogicTuTs;
                indexInsert = beginTiTs + beginTuTs + beginLogicTuTs;
            }

            // When growing, labels continue from number + 1. With 3 present and num 5, the two new
            // labels end in 4 and 5.
            if (num > number)
            {
                for (int i = num - number, j = 0; j < i; j++)
                {
                    ParameterAddress parameterAddress = new ParameterAddress(null, ParameterTypeEnum.Ts, this, _viewModel);
                    ParameterAddressTuDouble parameterAddressTuDouble = new ParameterAddressTuDouble(String.Format("{0} {1}", Localization.Tu, number + j + 1), this, _viewModel);

                    if(type == typeof(LogicDODeviceParameterAddressTiTs))
                    {
                        parameterAddress = new LogicDODeviceParameterAddressTiTs(String.Format("{0} {1}", Localization.SetPoint, number + j + 1), ParameterTypeEnum.Ts, this, _viewModel);
                    }

                    if(type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        parameterAddress = new LogicDODeviceParameterAddressTuTs(String.Format("{0} {1}", Localization.VirtualDO, number + j + 1), ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                    {
                        parameterAddress = new LogicDODeviceParameterAddressLogicTuTs(String.Format("{0} {1}", Localization.AutoDO, number + j + 1), ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    ParameterInit(parameterAddress);
                    // Falls back to Add when the index is at or past the end of the list.
                    if (indexInsert + j < Parameters.Count)
                        Parameters.Insert(indexInsert + j, parameterAddress);
                    else
                        Parameters.Add(parameterAddress);


                    // Each new TuTs entry also gets a paired ParameterAddressTuDouble, appended at
                    // the very end of Parameters with the same number in its label.
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        ParameterInit(parameterAddressTuDouble);// Обязательная инициализация
                        Parameters.Add(parameterAddressTuDouble);
                    }
                }
            }
            else if (num < number)
            {
                // When shrinking, the group's entries are collected in list order and those at
                // positions num to number - 1, the last ones, are removed. For example, with 5
                // present and num 3, the 4th and 5th are removed.
                var parametersOfType = new List<ParameterAddress>();
                if (type == typeof(LogicDODeviceParameterAddressTiTs))
                {
                    parametersOfType = Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).ToList();
                }
                if (type == typeof(LogicDODeviceParameterAddressTuTs))
                {
                   parametersOfType = Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).ToList();
                }
                if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                {
                    parametersOfType = Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).ToList();
                }
                for (int i = num; i < number; i++)
                {
                    Parameters.Remove(parametersOfType[i]);
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))// 2-й параметр с тревожным сообщением является тоже типа ТУ
                    {
                        // Removes the last list entry once for each removed TuTs entry, matching
                        // the paired entries that are appended at the end when growing.
                        Parameters.RemoveAt(Parameters.Count - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Обновление динамических параметров TuTs
        /// </summary>
        public void UpdateDynamicParametersTuTs(ushort num, Type type)
        {
            // After resizing, UpdateName is called on every parameter. Channel addressing, when it
            // exists, then reloads its parameters.
            UpdateDynamicParametersTuTsWithoutUpdate(num, type);
            foreach (var p in Parameters)
            {
                p.UpdateName();
            }
            if (_viewModel.ChannelsAdressing != null)
            _viewModel.ChannelsAdressing.UpdateParameters();
        }
        public LogicDODevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // The list starts with a single TsOprosa entry. All three counts start at zero, so no
            // group entries exist yet.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            UpdateParameters();
            Init();
            DisableTsOprosa = true;
        }

        public override void CopySpecific(Device device)
        {
            LogicDODevice parameters = device as LogicDODevice;

            // The counts are assigned one by one through the clamping setters. The other counts are
            // cleared first, so each one is checked only against the counts already copied.
            _numTuTs = 0;
            _numLogicTuTs = 0;
            // Parameters is not cleared here, because each setter compares against the entries
            // already in the list. For example, 10 existing TuTs entries and a source count of 4
            // lead to 6 being removed.
            NumTiTs = parameters.NumTiTs;
            NumTuTs = parameters.NumTuTs;
            NumLogicTuTs = parameters.NumLogicTuTs;
        }
    }
}

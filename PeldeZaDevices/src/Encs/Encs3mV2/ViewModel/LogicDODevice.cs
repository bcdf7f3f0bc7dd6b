/*
 * Keeps the parameter list of a LogicDO device as three resizable blocks: TiTs set points, TuTs
 * virtual outputs and LogicTuTs automatic outputs. It also holds one polling state entry and a
 * TuDouble entry added for each TuTs item. Each count setter clamps its value so the three counts
 * stay within 64 in total and stores it through SetNumTuTsWithoutUpdateAndCheck. It then calls
 * UpdateDynamicParametersTuTs to add or remove items of that kind, rename every item and refresh
 * channel addressing. The TuTs item keeps its wait time in steps of 32, rounded up, and string
 * properties let text input drive both the counts and that time.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Параметры адреса ТУ логического УО 3-мВ2
    /// </summary>
    public class LogicDODeviceParameterAddressTuTs : ParameterAddress
    {
        #region Поля

        /// <summary>
        /// Время ожидания выполнения ТУ
        /// </summary>
        public ushort timeOfSet;

        #endregion

        #region Свойства        

        public override Visibility LogicalDOTuTsSettingsVisibility => Visibility.Visible;

        public string TimeOfSetDescription => Localization.TimeAllowedWithUnitMs;
        public string TimeOfSetToolTip => TimeOfSetDescription;
        /// <summary>
        /// Reads back as the stored step count times 32, so a stored 3 reads as 96.
        /// </summary>
        public uint TimeOfSet
        {
            get => (uint)(timeOfSet * 32);
            set
            {
                // Steps above ushort.MaxValue are clamped first, so the cast to ushort below
                // cannot wrap.
                if ((value / 32) > ushort.MaxValue)
                {
                    timeOfSet = ushort.MaxValue;
                }
                else
                {
                    timeOfSet = (ushort)(value / 32);
                }
                // The stored step count is then capped at 0xF424. Below the cap, a remainder
                // rounds up one step: 100 gives 3 steps plus one for the remainder 4, so TimeOfSet
                // reads 128. A capped value is not rounded up, so the cap also holds for inputs
                // just above it.
                if (timeOfSet > 0xF424)
                {
                    timeOfSet = 0xF424;
                }
                else
                {
                    if ((value % 32) > 0)
                    {
                        timeOfSet++;
                    }
                }
            }
        }
        public string TimeOfSetString
        {
            get => TimeOfSet.ToString();
            // Text input is converted by InputValueValidator with the current TimeOfSet passed
            // alongside, then stored through the rounding setter.
            set => TimeOfSet = InputValueValidator.ConvertToUint32Valid(value, TimeOfSet);
        }
                
        #endregion

        #region Конструкторы

        public LogicDODeviceParameterAddressTuTs(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel viewModel) : base(name, parameterType, device, viewModel)
        {
        }

        #endregion

        #region Методы

        /// <summary>
        /// Скопировать весь параметр
        /// </summary>
        /// <param name="parameter"></param>
        public override void CopySpecific(ParameterAddress parameter)
        {
            LogicDODeviceParameterAddressTuTs par = parameter as LogicDODeviceParameterAddressTuTs;
            // Going through the setter leaves the copied value unchanged, because TimeOfSet always
            // reads a multiple of 32 within the cap.
            this.TimeOfSet = par.TimeOfSet;            
        }

        #endregion
    }

    /// <summary>
    /// Логическое УО
    /// </summary>
    public class LogicDODevice : Device
    {
        #region Поля

        /// <summary>
        /// Количество ТИТС
        /// </summary>
        private ushort _numTiTs;
        /// <summary>
        /// Количество ТУ
        /// </summary>
        private ushort _numTuTs;     
         /// <summary>
        /// Количество автоматических ДО
        /// </summary>
        private ushort _numLogicTuTs;

        #endregion

        #region Свойства

        /// <summary>
        /// These overrides describe the device to the shared Device code: LogicDO type, no polling
        /// protocol, no own address, grouped parameters, a hidden receive timeout and numeric
        /// handling.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.LogicDO;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;        
        public override Visibility LogicalDODeviceParameterVisibility => Visibility.Visible;
        public override bool IsHasAddress => false;
        public override bool IsHasGroups => true;
        public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        public override bool IsNumericDevice => true;
        public string NumTiTsDescription => Localization.TiTsCount_Short;
        public string NumTiTsToolTip => NumTiTsDescription;
        /// <summary>
        /// Clamps against the other two counts before storing. For example, with 20 TuTs and 10
        /// LogicTuTs, a request for 40 becomes 34.
        /// </summary>
        public virtual ushort NumTiTs
        {
            get => _numTiTs;
            set
            {
                if ((_numTuTs + _numLogicTuTs + value) > 64)
                {
                    value = (ushort)(64 - (_numTuTs + _numLogicTuTs)); 
                }
                // The field is stored first and the list is then resized to the stored field, so
                // the items match the clamped count rather than the requested one.
                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressTiTs)); 
                UpdateDynamicParametersTuTs(_numTiTs, typeof(LogicDODeviceParameterAddressTiTs));
                OnPropertyChanged("NumTiTs");
                OnPropertyChanged("NumTiTsString");
            }
        }
        /// <summary>
        /// The string properties pass text through InputValueValidator with the current count
        /// alongside, then go through the clamping count setters.
        /// </summary>
        public virtual string NumTiTsString
        {
            get => NumTiTs.ToString();
            set => NumTiTs = InputValueValidator.ConvertToUint16Valid(value, NumTiTs);
        }

        public string NumTuTsDescription => Localization.TuTsCount_Short;
        public string NumTuTsToolTip => NumTuTsDescription;
        public virtual ushort NumTuTs
        {
            get => _numTuTs;
            set
            {
                // This first check ignores NumTiTs. The full three-way limit is applied in
                // SetNumTuTsWithoutUpdateAndCheck, so with 40 TiTs and no LogicTuTs, a request for
                // 30 passes here but is stored as 24.
                if ((_numLogicTuTs + value) > 64)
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
                // Like NumTuTs, this checks only one other count here. With 40 TiTs and 20 TuTs, a
                // request for 10 passes this check and is stored as 4.
                if ((_numTuTs + value) > 64)
                {
                    value = (ushort)(64 - _numTuTs);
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

        #endregion
        
        #region Методы

        /// <summary>
        /// Stores a count into the field that matches the given item type, capped so all three
        /// counts sum to at most 64. It neither resizes Parameters nor raises change notifications;
        /// the caller does both. A type that matches none of the three changes nothing.
        /// </summary>
        public virtual void SetNumTuTsWithoutUpdateAndCheck(ushort numTs, Type type)
        {
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
                _numTiTs = (ushort)(numTs + NumTuTs + NumLogicTuTs > 64 ? 64 - (NumTuTs + NumLogicTuTs) : numTs);
            if (type == typeof(LogicDODeviceParameterAddressTuTs))
                _numTuTs = (ushort)(numTs + NumTiTs + NumLogicTuTs > 64 ? 64 - (NumTiTs + NumLogicTuTs) : numTs);
            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                _numLogicTuTs = (ushort)(numTs + NumTiTs + NumTuTs > 64 ? 64 - (NumTiTs + NumTuTs) : numTs);
        }

        public void UpdateDynamicParametersTuTsWithoutUpdate(ushort num, Type type)
        {
            // Counts each kind of dynamic item. For the chosen kind, it then takes the current
            // length and the index just past its block, relying on the blocks lying in the order
            // TiTs, TuTs, LogicTuTs at the start of the list. With 2, 3 and 1 items, LogicTuTs
            // gives length 1 and index 6.
            int lenght = 0;
            int count = Parameters.Where((ParameterAddress p) => p is LogicDODeviceParameterAddressTiTs).ToList().Count;
            int count2 = Parameters.Where((ParameterAddress p) => p is LogicDODeviceParameterAddressTuTs).ToList().Count;
            int count3 = Parameters.Where((ParameterAddress p) => p is LogicDODeviceParameterAddressLogicTuTs).ToList().Count;
            int index = 0;
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
            {
                lenght = count;
                index = count;
            }
            if (type == typeof(LogicDODeviceParameterAddressTuTs))
            {
                lenght = count2;
                index = count + count2;
            }
            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
            {
                lenght = count3;
                index = count + count2 + count3;
            }
            // When growing, each new item is numbered on from the current length, so length 1 and
            // num 3 give names ending in 2 and 3. It is inserted at index plus i, or appended when
            // that position is past the end.
            if (num > lenght)
            {
                int num2 = num - lenght;
                for (int i = 0; i < num2; i++)
                {
                    ParameterAddress newItem = new ParameterAddress(null, ParameterTypeEnum.Ts, this, _viewModel);
                    ParameterAddressTuDouble tuDouble = new ParameterAddressTuDouble($"{Localization.Tu} {lenght + i + 1}", this, _viewModel);
                    if (type == typeof(LogicDODeviceParameterAddressTiTs))
                    {
                        newItem = new LogicDODeviceParameterAddressTiTs($"{Localization.SetPoint} {lenght + i + 1}", ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        newItem = new LogicDODeviceParameterAddressTuTs($"{Localization.VirtualDO} {lenght + i + 1}", ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                    {
                        newItem = new LogicDODeviceParameterAddressLogicTuTs($"{Localization.AutoDO} {lenght + i + 1}", ParameterTypeEnum.Ts, this, _viewModel);
                    }
                    ParameterInit(newItem);
                    if (index + i < Parameters.Count)
                    {
                        Parameters.Insert(index + i, newItem);
                    }
                    else
                    {
                        Parameters.Add(newItem);
                    }
                    // Each added TuTs item also gets a TuDouble entry with the same number,
                    // appended at the very end of the list.
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        ParameterInit(tuDouble);
                        Parameters.Add(tuDouble);
                    }
                }
            }
            else
            {
                // Equal counts need no change.
                if (num >= lenght)
                {
                    return;
                }
                List<ParameterAddress> list = new List<ParameterAddress>();
                if (type == typeof(LogicDODeviceParameterAddressTiTs))
                {
                    list = Parameters.Where((ParameterAddress p) => p is LogicDODeviceParameterAddressTiTs).ToList();
                }
                if (type == typeof(LogicDODeviceParameterAddressTuTs))
                {
                    list = Parameters.Where((ParameterAddress p) => p is LogicDODeviceParameterAddressTuTs).ToList();
                }
                if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                {
                    list = Parameters.Where((ParameterAddress p) => p is LogicDODeviceParameterAddressLogicTuTs).ToList();
                }
                // Shrinking removes the last items of the block, from position num of that kind
                // onward. For TuTs, the final element of Parameters is also dropped each time,
                // which pairs with the TuDouble entries appended at the end when growing.
                for (int j = num; j < lenght; j++)
                {
                    Parameters.Remove(list[j]);
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        Parameters.RemoveAt(Parameters.Count - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Resizes the block, then calls UpdateName on every parameter and asks ChannelsAdressing
        /// to refresh when it is set.
        /// </summary>
        public void UpdateDynamicParametersTuTs(ushort num, Type type)
        {
            UpdateDynamicParametersTuTsWithoutUpdate(num, type);
            foreach (ParameterAddress item2 in Parameters)
            {
                item2.UpdateName();
            }
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }

        #region Конструкторы

        /// <summary>
        /// Создание нового УО
        /// </summary>
        public LogicDODevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // The list starts with the polling state item. Dynamic blocks are inserted from index
            // 0, so they come before it.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            UpdateParameters();
            Init();
            DisableTsOprosa = true;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Копирует специфичные свойства
        /// </summary>
        /// <param name="device">Копируемое УО</param>
        public override void CopySpecific(Device device)
        {
            // Counts are copied in a fixed order through the setters, and each setter clamps
            // against the counts already set. The target's own counts are cleared first, so a
            // source within the limit of 64 is copied unchanged.
            LogicDODevice d = device as LogicDODevice;
            // Only the counters are cleared, and the items stay. Each setter then grows or trims
            // its block starting from the items the target already holds.
            _numTuTs = 0;
            _numLogicTuTs = 0;
            this.NumTiTs = d.NumTiTs;
            this.NumTuTs = d.NumTuTs;
            this.NumLogicTuTs = d.NumLogicTuTs;
        }

        #endregion

        #endregion
    }
}

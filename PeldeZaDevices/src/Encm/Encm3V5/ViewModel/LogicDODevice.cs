/*
 * Builds the view-model side of a LogicDO-type device, whose parameter list holds three groups of
 * items (setpoints, virtual outputs and automatic outputs) created at run time, with their
 * combined count kept at 64 or below. Each count setter clamps the requested number and stores it
 * through SetNumTuTsWithoutUpdateAndCheck. It then calls UpdateDynamicParametersTuTs, which grows
 * or shrinks the matching group in Parameters, renames every parameter and refreshes the channel
 * addressing view. Virtual outputs keep a time value in steps of 32, and each one added also
 * appends a paired trigger parameter at the end of the list.
 */
using PeldeZa.Encs.Common;

using EnsCommon;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Virtual-output parameter: a TS address parameter that also shows the logical output settings
    /// and keeps its own time value.
    /// </summary>
    public class LogicDODeviceParameterAddressTuTs : ParameterAddressTs
    {
        #region Visibility

        public override Visibility LogicalDOTuTsSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        #endregion

        #region TimeOfSet

        /// <summary>
        /// Raw stored count in steps of 32; TimeOfSet multiplies it back out, so the shown value is
        /// always a multiple of 32.
        /// </summary>
        public ushort timeOfSet = 0;

        public string TimeOfSetDescription
        {
            get
            {
                return Properties.Localization.TimeAllowedWithUnitMs;
            }
        }

        public string TimeOfSetToolTip
        {
            get
            {
                return TimeOfSetDescription;
            }
        }

        /// <summary>
        /// The setter divides by 32 and rounds up any remainder, so 100 becomes 4 steps and reads
        /// back as 128. A quotient above 62500 is capped at 62500 steps (2,000,000), and that
        /// capped case skips the rounding.
        /// </summary>
        public uint TimeOfSet
        {
            get
            {
                return timeOfSet * 32u;
            }
            set
            {
                // The division is first capped at UInt16.MaxValue so the cast to ushort cannot
                // wrap on large inputs.
                timeOfSet = (ushort)(value / 32 > UInt16.MaxValue ? UInt16.MaxValue : value / 32);

                if (timeOfSet > 62500)
                {
                    timeOfSet = 62500;
                }
                else
                {
                    if (value % 32 > 0)
                    {
                        timeOfSet++;
                    }
                }
            }
        }

        public string TimeOfSetString
        {
            get
            {
                return TimeOfSet.ToString();
            }
            set
            {
                // The current value is passed to the validator along with the typed text; whatever
                // number comes back goes through the TimeOfSet setter, so it is rounded and capped
                // as above.
                TimeOfSet = InputValueValidator.ConvertToUint32Valid(value, TimeOfSet);
            }
        }

        #endregion

        public LogicDODeviceParameterAddressTuTs(string name, Device device, Encm3V5ViewModel viewModel)
            : base(name, device, viewModel)
        {

        }

        /// <summary>
        /// Expects the source to be the same type; any other type makes the cast yield null, and
        /// reading TimeOfSet from it then throws.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            LogicDODeviceParameterAddressTuTs specific = (parameter as LogicDODeviceParameterAddressTuTs);

            TimeOfSet = specific.TimeOfSet;
        }
    }

    /// <summary>
    /// Device with no bus address and no polling protocol, whose parameters are the state item plus
    /// the three dynamic groups sized by NumTiTs, NumTuTs and NumLogicTuTs.
    /// </summary>
    public class LogicDODevice : Device
    {
        #region TypePollingDevice

        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.LogicDO;
            }
        }

        #endregion

        #region TypePollingProtocol

        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.None;
            }
        }

        #endregion

        #region Visibility

        public override Visibility LogicalDODeviceParameterVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override bool IsHasAddress
        {
            get
            {
                return false;
            }
        }

        public override bool IsHasGroups
        {
            get
            {
                return true;
            }
        }

        public override Visibility TimeoutAfterReceiveVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        public override bool IsNumericDevice
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region NumTiTs

        public string NumTiTsDescription
        {
            get
            {
                return Properties.Localization.TiTsCount_Short;
            }
        }

        public string NumTiTsToolTip
        {
            get
            {
                return NumTiTsDescription;
            }
        }

        private ushort _numTiTs = 0;
        /// <summary>
        /// Setpoint count, capped so all three counts together stay at most 64. For example, with
        /// 40 virtual and 20 automatic outputs, asking for 10 setpoints stores 4.
        /// </summary>
        public virtual ushort NumTiTs
        {
            get
            {
                return _numTiTs;
            }
            set
            {
                if ((_numTuTs + _numLogicTuTs + value) > 64)
                {
                    value = (ushort)(64 - (_numTuTs + _numLogicTuTs));
                }

                SetNumTuTsWithoutUpdateAndCheck(value, typeof(LogicDODeviceParameterAddressTiTs));
                // Passes the stored field rather than value, so the parameter list is resized to
                // the count that was actually kept.
                UpdateDynamicParametersTuTs(_numTiTs, typeof(LogicDODeviceParameterAddressTiTs));

                OnPropertyChanged("NumTiTs");
                OnPropertyChanged("NumTiTsString");
            }
        }

        public virtual string NumTiTsString
        {
            get
            {
                return NumTiTs.ToString();
            }
            set
            {
                NumTiTs = InputValueValidator.ConvertToUint16Valid(value, NumTiTs);
            }
        }

        #endregion

        #region NumTuTs

        public string NumTuTsDescription
        {
            get
            {
                return Properties.Localization.TuTsCount_Short;
            }
        }

        public string NumTuTsToolTip
        {
            get
            {
                return NumTuTsDescription;
            }
        }

        private ushort _numTuTs = 0;
        /// <summary>
        /// Checks only against the automatic-output count here; the setpoint count is taken into
        /// account inside SetNumTuTsWithoutUpdateAndCheck, so the limit of 64 still covers all
        /// three groups.
        /// </summary>
        public virtual ushort NumTuTs
        {
            get
            {
                return _numTuTs;
            }
            set
            {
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
            get
            {
                return NumTuTs.ToString();
            }
            set
            {
                NumTuTs = InputValueValidator.ConvertToUint16Valid(value, NumTuTs);
            }
        }

        #endregion

        #region NumLogicTuTs

        public string NumLogicTuTsDescription
        {
            get
            {
                return Properties.Localization.AutoDoCount_Short;
            }
        }

        public string NumLogicTuTsToolTip
        {
            get
            {
                return NumLogicTuTsDescription;
            }
        }

        private ushort _numLogicTuTs = 0;
        /// <summary>
        /// Like NumTuTs, checks only against the virtual-output count here and leaves the setpoint
        /// count to SetNumTuTsWithoutUpdateAndCheck.
        /// </summary>
        public virtual ushort NumLogicTuTs
        {
            get
            {
                return _numLogicTuTs;
            }
            set
            {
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
            get
            {
                return NumLogicTuTs.ToString();
            }
            set
            {
                NumLogicTuTs = InputValueValidator.ConvertToUint16Valid(value, NumLogicTuTs);
            }
        }

        #endregion

        /// <summary>
        /// Stores the count for the group named by type, clamped against the other two so the total
        /// never exceeds 64. It changes neither Parameters nor raises change notifications, so
        /// callers must resize the list and notify on their own. The subtraction stays non-negative
        /// only while the other two counts already sum to 64 or less.
        /// </summary>
        public virtual void SetNumTuTsWithoutUpdateAndCheck(ushort numTs, Type type)
        {
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
            {
                _numTiTs = (ushort)(((numTs + NumTuTs + NumLogicTuTs) > 64) ? 64 - (NumTuTs + NumLogicTuTs) : numTs);
            }

            if (type == typeof(LogicDODeviceParameterAddressTuTs))
            {
                _numTuTs = (ushort)(((numTs + NumTiTs + NumLogicTuTs) > 64) ? 64 - (NumTiTs + NumLogicTuTs) : numTs);
            }

            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
            {
                _numLogicTuTs = (ushort)(((numTs + NumTiTs + NumTuTs) > 64) ? 64 - (NumTiTs + NumTuTs) : numTs);
            }
        }

        /// <summary>
        /// Brings the number of parameters of the given group to num by counting what is in
        /// Parameters now. Equal counts change nothing.
        /// </summary>
        public void UpdateDynamicParametersTuTsWithoutUpdate(ushort num, Type type)
        {
            // Insertion starts after the items already counted for the group and for the groups
            // listed before it. For example, with 2 setpoints and 3 virtual outputs present,
            // raising virtual outputs to 5 gives count 3 and idxStart 5. The new items are
            // "VirtualDO 4" and "VirtualDO 5" at indices 5 and 6.
            int count = 0, countTi = Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).ToList().Count, countTu = Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).ToList().Count, countLogicTu = Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).ToList().Count, idxStart = 0;
            if (type == typeof(LogicDODeviceParameterAddressTiTs))
            {
                count = countTi;
                idxStart = countTi;
            }

            if (type == typeof(LogicDODeviceParameterAddressTuTs))
            {
                count = countTu;
                idxStart = countTi + countTu;
            }

            if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
            {
                count = countLogicTu;
                idxStart = countTi + countTu + countLogicTu;
            }

            if (num > count)
            {
                for (int i = 0, iTimes = (num - count); i < iTimes; i++)
                {
                    // The placeholder and the trigger are built on every pass; the placeholder is
                    // replaced below when type matches one of the three groups.
                    ParameterAddress parameter = new ParameterAddressTs(null, this, _viewModel);
                    ParameterAddressTuDouble parameterTuTrigger = new ParameterAddressTuDouble(string.Format("{0} {1}", Properties.Localization.Tu, count + i + 1), this, _viewModel);

                    if (type == typeof(LogicDODeviceParameterAddressTiTs))
                    {
                        parameter = new LogicDODeviceParameterAddressTiTs(string.Format("{0} {1}", Properties.Localization.SetPoint, count + i + 1), this, _viewModel);
                    }

                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        parameter = new LogicDODeviceParameterAddressTuTs(string.Format("{0} {1}", Properties.Localization.VirtualDO, count + i + 1), this, _viewModel);
                    }

                    if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                    {
                        parameter = new LogicDODeviceParameterAddressLogicTuTs(string.Format("{0} {1}", Properties.Localization.AutoDO, count + i + 1), this, _viewModel);
                    }

                    this.ParameterInit(parameter);

                    // Positions past the end of the list fall back to Add, so the insert never
                    // goes out of range.
                    if ((idxStart + i) < Parameters.Count)
                    {
                        Parameters.Insert(idxStart + i, parameter);
                    }
                    else
                    {
                        Parameters.Add(parameter);
                    }

                    // Only virtual outputs get a paired trigger, and it is appended at the very
                    // end rather than next to its output.
                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        ParameterInit(parameterTuTrigger);
                        Parameters.Add(parameterTuTrigger);
                    }
                }
            }
            else
            {
                if (num < count)
                {
                    // Collects the group's items in list order, so the removal loop drops the last
                    // num to count of them, the highest-numbered ones.
                    List<ParameterAddress> parametersForDelete = new List<ParameterAddress>();
                    if (type == typeof(LogicDODeviceParameterAddressTiTs))
                    {
                        parametersForDelete = Parameters.Where(p => p is LogicDODeviceParameterAddressTiTs).ToList();
                    }

                    if (type == typeof(LogicDODeviceParameterAddressTuTs))
                    {
                        parametersForDelete = Parameters.Where(p => p is LogicDODeviceParameterAddressTuTs).ToList();
                    }

                    if (type == typeof(LogicDODeviceParameterAddressLogicTuTs))
                    {
                        parametersForDelete = Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).ToList();
                    }

                    for (int i = num; i < count; i++)
                    {
                        Parameters.Remove(parametersForDelete[i]);
                        if (type == typeof(LogicDODeviceParameterAddressTuTs))
                        {
                            // Also drops the last item in the whole list for each removed virtual
                            // output, matching the trigger that the add path appended at the end.
                            Parameters.RemoveAt(Parameters.Count - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the group, then renames all parameters, since their numbering depends on list
        /// positions, and refreshes the channel addressing view when it exists.
        /// </summary>
        public void UpdateDynamicParametersTuTs(ushort num, Type type)
        {
            UpdateDynamicParametersTuTsWithoutUpdate(num, type);

            foreach (ParameterAddress parameter in Parameters)
            {
                parameter.UpdateName();
            }

            if (_viewModel.ChannelsAdressing != null)
            {
                _viewModel.ChannelsAdressing.UpdateParameters();
            }
        }

        public LogicDODevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // The list starts with the state parameter alone; the dynamic groups are added later
            // by the count setters.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            UpdateParameters();
            Init();
            DisableTsOprosa = true;
        }

        /// <summary>
        /// Counts are copied in the order setpoints, virtual outputs, automatic outputs. The other
        /// counts are cleared first, so each one is clamped only against the counts already
        /// copied and a source within the limit of 64 is copied unchanged.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            LogicDODevice newDevice = (device as LogicDODevice);

            // With the old counts cleared, copying a source with 10 setpoints, 30 virtual and 24
            // automatic outputs keeps all 64 items. If this device still held 60 virtual and 4
            // automatic outputs, the setpoint setter would clamp to 0. Clearing the fields leaves
            // Parameters untouched, because the resize works from the parameters it counts in the
            // list.
            _numTuTs = 0;
            _numLogicTuTs = 0;
            NumTiTs = newDevice.NumTiTs;
            NumTuTs = newDevice.NumTuTs;
            NumLogicTuTs = newDevice.NumLogicTuTs;
        }
    }

    /// <summary>
    /// Pairs a LogicViewItem with the parameter it stands for; both are set in the constructor, and
    /// the auto-properties raise no change notifications.
    /// </summary>
    public class LogicViewItemMapping : NotifyPropertyChanged
    {
        public Es.Devices.Common.Forms.LogicViewItem Item { get; set; }
        public ParameterAddress Parameter { get; set; }

        public LogicViewItemMapping(Es.Devices.Common.Forms.LogicViewItem item, ParameterAddress parameter)
        {
            Item = item;
            Parameter = parameter;
        }
    }
}

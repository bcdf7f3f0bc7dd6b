/*
 * Builds a graphical logic editor from a signal device's DI inputs and its list of logic functions
 * (logical gates and delay timers), shows it as a modal window, and writes the edited result back
 * into the device when the window closes. The constructor turns each DI parameter into an input
 * item and each function entry into a gate or timer item. It then turns each function's input list
 * into connections between those items. Closing the window rewrites the device's function entries
 * by their position, and editor events keep function numbering and connection rules intact. The
 * file also defines a function-input record, a device parameter address, and a six-byte password
 * with a hex-text form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Es.Devices.Common;
using Es.Devices.Common.Forms;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class LogicViewer : NotifyPropertyChanged
    {
        /// <summary>
        /// View model of the device that owns the edited signal block; passed to the feature check
        /// that decides the timer list.
        /// </summary>
        private Encm3V5ViewModel _viewModel;
        private SumInternalDevice _device;
        /// <summary>
        /// Modal window hosting the editor; its Closed event is the only point where edits are
        /// written back to the device.
        /// </summary>
        private LogicViewerWindow _window;
        private LogicEditor _logicEditor;

        /// <summary>
        /// Item arrays built once in the constructor and handed to the editor through SetState;
        /// later edits are read from the editor's own Items and Connections.
        /// </summary>
        private LogicViewItem[] InputItems;
        private LogicViewItem[] FunctionItems;
        private LogicViewItemConnection[] ConnectionItems;

        /// <summary>
        /// Device whose DI inputs and logic functions are shown and rewritten; setting it raises a
        /// "device" change notification.
        /// </summary>
        public SumInternalDevice device
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
                this.OnPropertyChanged("device");
            }
        }

        /// <summary>
        /// Конструктор модели просмотра логики 
        /// </summary>
        /// <param name="v">Модель устройства</param>
        /// <param name="d">Устройства для просмотра</param>
        public LogicViewer(Encm3V5ViewModel v, SumInternalDevice d)
        {
            _viewModel = v;
            device = d;

            // The order of this list matters: a stored DelayType is used as an index into it. For
            // example, DelayType 2 selects OffDelayTimer. The fifth entry exists only when the
            // device supports a time-release input.
            List<LogicViewTimerType> timerTypes = new List<LogicViewTimerType>()
            {
                LogicViewTimerType.OnDelayTimer, LogicViewTimerType.OnDelayDurationTimer,LogicViewTimerType.OffDelayTimer, LogicViewTimerType.FlashTimer

            };
            if (Encm3V5Features.Device_SumInternal_DI_IsSupportTimeReleaseInput(v))
            {
                timerTypes.Add(LogicViewTimerType.OffDelayDurationTimer);
            }

            _window = new LogicViewerWindow();
            _window.Title = device.LogicViewerDescription;
            _window.Closed += (s, e) => this.ClosedViewer();
            _logicEditor = _window.LogicEditor;

            _logicEditor.DebugModeAllowed = true;
            _logicEditor.MaximumFunctionCount = 64;
            _logicEditor.HasFinalItem = false;
            _logicEditor.ShowFunctionIndices = true;
            _logicEditor.IsValidityButtonVisible = false;
            _logicEditor.IsCompareButtonVisible = false;
            _logicEditor.IsRsFfButtonVisible = device.IsSupportRsFf();
            _logicEditor.IsEqButtonVisible = false;
            _logicEditor.TimerTypes = timerTypes.ToArray();
            _logicEditor.TimeScale = 1f;

            // itemList holds inputs first and then functions, and is searched for connection
            // sources. functionItemList is searched for connection destinations.
            int inputItemsCount = 0;
            List<LogicViewItemMapping> inputItemList = new List<LogicViewItemMapping>();
            List<LogicViewItemMapping> functionItemList = new List<LogicViewItemMapping>();
            List<LogicViewItemMapping> itemList = new List<LogicViewItemMapping>();
            List<LogicViewItemConnection> connectionItemList = new List<LogicViewItemConnection>();

            // Создать список входов DI
            int inputIndex = 1;
            foreach (ParameterAddress param in d.ListInternalParametesDI)
            {
                // Inputs are numbered from 1 in the order of ListInternalParametesDI. Their Text
                // is the parameter FullName, which is later used to find the parameter again.
                LogicViewItem item = LogicViewItem.CreateInputItem(inputIndex++, 240);

                item.Text = param.FullName;
                item.Size = new Size(300,30);
                item.ArgumentCount = 0;

                inputItemList.Add(new LogicViewItemMapping(item, param));
                inputItemsCount++;
            }
            itemList.AddRange(inputItemList);

            // Создать список функций DI
            foreach (ParameterAddress func in d.ParametersLogicDI)
            {
                // Index is the entry's position in ParametersLogicDI, so numbering follows that
                // position even when entries of other types are skipped.
                int funcIndex = d.ParametersLogicDI.IndexOf(func);
                SumInternalDeviceParameterAddressTs ts = (SumInternalDeviceParameterAddressTs)func;

                if (ts.Type == (byte)SumInternalDeviceParameterAddressTsType.Logical)
                {
                    // OR gate is the fallback when LogicalType matches none of the listed cases.
                    // CMP entries become Eq items.
                    LogicViewItem item = LogicViewItem.CreateOrItem(240, 240);

                    switch ((SumInternalDeviceParameterAddressLogicalType)ts.LogicalType)
                    {
                        case SumInternalDeviceParameterAddressLogicalType.OR:
                            item = LogicViewItem.CreateOrItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.AND:
                            item = LogicViewItem.CreateAndItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.XOR:
                            item = LogicViewItem.CreateXorItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.CMP:
                            item = LogicViewItem.CreateEqItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.RsTrigger:
                            item = LogicViewItem.CreateRsFfItem(240); break;
                    }

                    item.Index = funcIndex + 1;

                    functionItemList.Add(new LogicViewItemMapping(item, ts));
                    itemList.Add(functionItemList.Last());
                }
                else if (ts.Type == (byte)SumInternalDeviceParameterAddressTsType.Delay)
                {
                    // DelayType selects the timer kind from the TimerTypes array set above.
                    // DelayTime is passed as the timer interval.
                    LogicViewItem item = LogicViewItem.CreateTimerItem(240, ts.DelayTime, _logicEditor.TimerTypes[ts.DelayType]);

                    item.Index = funcIndex + 1;

                    functionItemList.Add(new LogicViewItemMapping(item, ts));
                    itemList.Add(functionItemList.Last());
                }
            }

            // Создать список связей функций DI
            foreach (ParameterAddress func in d.ParametersLogicDI)
            {
                // Counts only inputs that actually produced a connection, so argument slots are
                // numbered 0, 1, 2 without gaps.
                int argumentIndex = 0;
                SumInternalDeviceParameterAddressTs ts = (SumInternalDeviceParameterAddressTs)func;

                List <SumInternalDeviceInputParameter> listInputPar = ts.ListInputParameters;
                // CMP inputs are reversed before connecting. ClosedViewer writes Eq inputs back in
                // descending ArgumentIndex order, the matching inverse step.
                if (ts.Type == (byte)SumInternalDeviceParameterAddressTsType.Logical &&
                    ts.LogicalType == (byte)SumInternalDeviceParameterAddressLogicalType.CMP)
                {
                    listInputPar.Reverse();
                }

                foreach (SumInternalDeviceInputParameter input in ts.ListInputParameters)
                {
                    LogicViewItemMapping inputItem = itemList.Where(x => x.Parameter == input.InputParameter).FirstOrDefault();
                    if (inputItem != null)
                    {
                        LogicViewItem consrc = inputItem.Item;

                        LogicViewItemMapping functionItem = functionItemList.Where(x => x.Parameter == ts).LastOrDefault();
                        if (functionItem != null)
                        {
                            LogicViewItem condst = functionItem.Item;
                            // ResultIndex takes the source's current ResultCount minus one, and
                            // ResultCount is increased after the connection is added. For example,
                            // a source at ResultCount 1 gets ResultIndex 0 and then has
                            // ResultCount 2.
                            LogicViewItemConnection connection = new LogicViewItemConnection(consrc, condst)
                            {
                                ResultIndex = consrc.ResultCount - 1,
                                ArgumentIndex = argumentIndex++,
                                Inverted = input.IsInverse,
                            };
                            // If the source is a function with InversionResult set, that output
                            // inversion is folded into the connection. For example, IsInverse true
                            // with InversionResult true gives a non-inverted connection.
                            if (input.InputParameter is SumInternalDeviceParameterAddressTs)
                            {
                                connection.Inverted = ((SumInternalDeviceParameterAddressTs)input.InputParameter).InversionResult
                                    ? !connection.Inverted
                                    : connection.Inverted;
                            }
                            connectionItemList.Add(connection);
                            consrc.ResultCount++;
                            // Only logical gates without fixed arguments grow one argument per
                            // connection; timers keep their own argument count.
                            if (ts.Type == (byte)SumInternalDeviceParameterAddressTsType.Logical)
                            {
                                if (!condst.FixedArguments)
                                    condst.ArgumentCount++;
                            }
                        }
                    }
                }
            }

            this.InputItems = inputItemList.Select(f => f.Item).ToArray();
            this.FunctionItems = functionItemList.Select(f => f.Item).ToArray();
            this.ConnectionItems = connectionItemList.ToArray();

            _logicEditor.SetState(this.InputItems, this.FunctionItems, this.ConnectionItems);
            _logicEditor.ItemAdded += (s, e) => this.ItemAdded(e);
            _logicEditor.ItemRemoved += (s, e) => this.ItemRemoved(e);
            _logicEditor.ConnectionDrag += (s, e) => this.ConnectionDrag(e);
        }

        /// <summary>
        /// Writes the editor's content back into the device. Functions are sorted by Index, and the
        /// n-th one overwrites ParametersLogicDI[n]. Because of this, editor numbering decides
        /// storage order, and listLogicFunctions.IndexOf maps a source function to its slot.
        /// </summary>
        private void ClosedViewer()
        {
            // Список логических функций
            List<LogicViewItem> listLogicFunctions = _logicEditor.Items.Where(f => f.IsFunction).OrderBy(f => f.Index).ToList();
            
            // Записать список в UKU
            device.NumLogicTs = ((ushort)listLogicFunctions.Count);

            // First pass: sets type, logical or delay kind, and clears inputs for each slot. The
            // second pass then fills inputs that may point at any slot.
            for (int nIndex = 0; nIndex < listLogicFunctions.Count; nIndex++)
            {
                LogicViewItem itemFunction = listLogicFunctions[nIndex];

                SumInternalDeviceParameterAddressTs ts = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[nIndex];
                ts.ListInputParameters.Clear();

                switch (listLogicFunctions[nIndex].Function)
                {
                    case LogicViewItemFunction.Or:
                        ts.Type = (byte)SumInternalDeviceParameterAddressTsType.Logical;
                        ts.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.OR;
                        break;
                    case LogicViewItemFunction.And:
                        ts.Type = (byte)SumInternalDeviceParameterAddressTsType.Logical;
                        ts.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.AND;
                        break;
                    case LogicViewItemFunction.Timer:
                        LogicViewTimerItem timer = ((LogicViewTimerItem)itemFunction);
                        ts.Type = (byte)SumInternalDeviceParameterAddressTsType.Delay;
                        // Interval is clamped to the 16-bit field, so 70000 is stored as 65535.
                        ts.DelayTime = (ushort)(timer.Interval > 65535 ? 65535 : timer.Interval);
                        switch (timer.TimerType)
                        {
                            case LogicViewTimerType.OffDelayTimer :
                                ts.DelayType = (byte)SumInternalDeviceParameterAddressDelayType.OffDelay;
                                break;
                            case LogicViewTimerType.OnDelayTimer :
                                ts.DelayType = (byte)SumInternalDeviceParameterAddressDelayType.OnDelay;
                                break;
                            case LogicViewTimerType.OnDelayDurationTimer :
                                ts.DelayType = (byte)SumInternalDeviceParameterAddressDelayType.HoldOn;
                                break;
                            case LogicViewTimerType.FlashTimer :
                                ts.DelayType = (byte)SumInternalDeviceParameterAddressDelayType.Flash;
                                break;
                            case LogicViewTimerType.OffDelayDurationTimer:
                                ts.DelayType = (byte)SumInternalDeviceParameterAddressDelayType.HoldOff;
                                break;
                        }
                        break;
                    case LogicViewItemFunction.Eq:
                        ts.Type = (byte)SumInternalDeviceParameterAddressTsType.Logical;
                        ts.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.CMP;
                        break;
                    case LogicViewItemFunction.Xor:
                        ts.Type = (byte)SumInternalDeviceParameterAddressTsType.Logical;
                        ts.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.XOR;
                        break;
                    case LogicViewItemFunction.RsFf:
                        ts.Type = (byte)SumInternalDeviceParameterAddressTsType.Logical;
                        ts.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.RsTrigger;
                        break;

                }
            }

            // Second pass: rebuilds each slot's input list from the connections that end at its
            // item.
            for (int nIndex = 0; nIndex < listLogicFunctions.Count; nIndex++)
            {
                LogicViewItem itemFunction = listLogicFunctions[nIndex];

                SumInternalDeviceParameterAddressTs ts = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[nIndex];
                // Output inversion is cleared because any inversion is carried in each consumer's
                // IsInverse flag, taken from the connection's Inverted state.
                ts.InversionResult = false;

                // A connection belongs to this function when its destination is this item.
                var connectionsFunctions = _logicEditor.Connections.Where(c => c.Destination?.Function == itemFunction.Function &&
                    c.Destination == itemFunction);

                // Eq arguments are stored in reverse argument order; all other functions are
                // stored in ascending ArgumentIndex.
                if (listLogicFunctions[nIndex].Function == LogicViewItemFunction.Eq)
                    connectionsFunctions = connectionsFunctions.OrderByDescending(x => x.ArgumentIndex);
                else
                    connectionsFunctions = connectionsFunctions.OrderBy(x => x.ArgumentIndex);

                foreach (LogicViewItemConnection item in connectionsFunctions)
                {
                    if(item.IsSourceInput)
                    {
                        // An input source is matched back to its DI parameter by comparing
                        // FullName with the item Text set in the constructor. If nothing matches,
                        // InputParameter is left null.
                        SumInternalDeviceInputParameter input = new SumInternalDeviceInputParameter()
                        {
                            InputParameter = device.ListInternalParametesDI.Where(p => p.FullName == item.Source.Text).FirstOrDefault(),
                            IsInverse = item.Inverted
                        };
                        ts.ListInputParameters.Add(input);
                    }
                    else
                    {
                        // A function source is stored as a reference to the ParametersLogicDI slot
                        // at that source's position in the sorted function list.
                        SumInternalDeviceInputParameter input = new SumInternalDeviceInputParameter()
                        {
                            InputParameter = device.ParametersLogicDI[listLogicFunctions.IndexOf(item.Source)],
                            IsInverse = item.Inverted
                        };
                        ts.ListInputParameters.Add(input);
                    }
                }
            }

            // Runs after both passes so that listeners see the complete set of new types and
            // inputs.
            device.NotifyUpdateParameters();
        }

        /// <summary>
        /// Gives a newly added function the number equal to the count of function items the editor
        /// reports at that moment. New timers start as on-delay timers.
        /// </summary>
        private void ItemAdded(LogicViewItemEventArgs e)
        {
            if (e.NewItem.IsFunction)
            {
                // Проставить индексы функции
                e.NewItem.Index = this._logicEditor.Items.Where(f => f.IsFunction).ToList().Count;

                if (e.NewItem.Function == LogicViewItemFunction.Timer)
                {
                    LogicViewTimerItem timer = (LogicViewTimerItem)e.NewItem;
                    timer.TimerType = LogicViewTimerType.OnDelayTimer;
                }
            }
        }

        /// <summary>
        /// Closes the numbering gap left by a removed function. Functions are sorted by Index and
        /// renumbered from the removed position onward. For example, with 1 to 5 and 3 removed,
        /// items 4 and 5 become 3 and 4 when the editor's list no longer holds the removed item.
        /// </summary>
        private void ItemRemoved(LogicViewItemEventArgs e)
        {
            if (!e.OldItem.IsFunction) return;

            var functions = this._logicEditor.Items.Where(f => f.IsFunction)
                .OrderBy(f => f.Index).ToList();

            for (int i = e.OldItem.Index - 1; i < functions.Count; i++)
            {
                functions[i].Index = i + 1;
            }
        }

        /// <summary>
        /// Called while a connection is dragged; the editor reads IsValidConnection from the event
        /// arguments to accept or reject the drop.
        /// </summary>
        private void ConnectionDrag(LogicViewItemConnectionDragEventArgs e)
        {
            e.IsValidConnection = this.IsValidConnection(e.Source, e.Destination);
        }

        /// <summary>
        /// Rules for inputs that meet at one destination. An input source must have the same
        /// ParameterType as every input already connected there. A TsOprosa input cannot share a
        /// destination with a function output, in either order. Connections from function to
        /// function are otherwise always allowed.
        /// </summary>
        private bool IsValidConnection( LogicViewItem source, LogicViewItem destination )
        {
            if (source.IsInput)
            {
                ParameterAddress sourseParametr = device.ListInternalParametesDI.Where(p => p.FullName == source.Text).FirstOrDefault();
                List<LogicViewItemConnection> existConnections = this._logicEditor.Connections.Where(c => c.Destination == destination).ToList();

                foreach (var item in existConnections)
                {
                    if (item.IsSourceInput)
                    {
                        ParameterAddress destinationParametr = device.ListInternalParametesDI.Where(p => p.FullName == item.Source.Text).FirstOrDefault();
                        if (sourseParametr.ParameterType != destinationParametr.ParameterType)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (sourseParametr.ParameterType == ParameterTypeEnum.TsOprosa)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                List<LogicViewItemConnection> existConnections = this._logicEditor.Connections.Where(c => c.Destination == destination).ToList();

                foreach (var item in existConnections)
                {
                    if (item.IsSourceInput)
                    {
                        ParameterAddress destinationParametr = device.ListInternalParametesDI.Where(p => p.FullName == item.Source.Text).FirstOrDefault();
                        if ( destinationParametr.ParameterType == ParameterTypeEnum.TsOprosa)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Blocks until the window closes, so by the time it returns the device has been updated
        /// through ClosedViewer. It always returns true.
        /// </summary>
        public bool Show()
        {
            _window.ShowDialog();
            return true;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Класс входного параметра функции блока сигналов 
    /// </summary>
    public class SumInternalDeviceInputParameter
    {
        /// <summary>
        /// Флаг инвертирования значения входа 
        /// </summary>
        public bool IsInverse { get; set; } = false;
        /// <summary>
        /// Входной параметр функции 
        /// </summary>
        public ParameterAddress InputParameter { get; set; }

        /// <summary>
        /// Copies both fields; InputParameter ends up referring to the same parameter object, not a
        /// copy.
        /// </summary>
        public void Copy(SumInternalDeviceInputParameter parameter)
        {
            this.IsInverse = parameter.IsInverse;
            this.InputParameter = parameter.InputParameter;
        }
    }

    /// <summary>
    /// Класс параметра устройства внутреннего блока сигналов
    /// </summary>
    public class SumInternalDeviceParameterAddress : ParameterAddress
    {
        /// <summary>
        /// Builds a new list on each read: all parameters of the view model's channel addressing
        /// whose ParameterType equals this parameter's type.
        /// </summary>
        public virtual List<ParameterAddress> ListInternalParametes
        {
            get
            {
                return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == this.ParameterType).ToList();
            }
        }

        public SumInternalDeviceParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encm3V5ViewModel viewModel) :
            base(name, parameterType, device, viewModel)
        {

        }
        /// <summary>
        /// Adds nothing to the base copy.
        /// </summary>
        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
        }
    }

    /// <summary>
    /// Holds a six-byte password and exposes it as space-separated hex text for editing.
    /// </summary>
    public class MercuryPassword : NotifyPropertyChanged
    {
        public byte[] PasswordBytes { get; set; }
        /// <summary>
        /// Formats each byte as two uppercase hex digits, for example bytes 0x0A and 0xFF appear as
        /// "0A FF". If the array is not six bytes long, the fixed text "0 0 0 0 0 0" is returned
        /// instead.
        /// </summary>
        public string PswString
        {
            get
            {
                if (PasswordBytes.Length != 6)
                {
                    return "0 0 0 0 0 0";
                }
                return string.Format("{0} {1} {2} {3} {4} {5}",
                    Convert.ToString(PasswordBytes[0], 16).PadLeft(2, '0'),
                    Convert.ToString(PasswordBytes[1], 16).PadLeft(2, '0'),
                    Convert.ToString(PasswordBytes[2], 16).PadLeft(2, '0'),
                    Convert.ToString(PasswordBytes[3], 16).PadLeft(2, '0'),
                    Convert.ToString(PasswordBytes[4], 16).PadLeft(2, '0'),
                    Convert.ToString(PasswordBytes[5], 16).PadLeft(2, '0')).ToUpper();
            }
            // Parses up to six space-separated hex tokens into a fresh zeroed array. For "1 ab zz"
            // the bytes are 01, AB and 00, because "zz" fails, is logged and skipped. The loop
            // then stops at the fourth token, so the remaining bytes stay zero. Tokens beyond six
            // are ignored.
            set
            {
                string temp = value;
                PasswordBytes = new byte[6];
                for (int i = 0; i < 6; i++)
                {
                    // Each failure is caught per byte, so one bad token does not stop the rest. A
                    // null value fails inside this block on every pass, leaving all bytes zero.
                    try
                    {
                        if (i < temp.Split(' ').Length)
                        {
                            PasswordBytes[i] = Convert.ToByte(temp.Split(' ')[i], 16);
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        AppServices.Log.Write(e);
                    }
                }
                this.OnPropertyChanged("PswString");
            }
        }

        public MercuryPassword() : this(new byte[6])
        {

        }

        /// <summary>
        /// Data that is null or not exactly six bytes gives an all-zero password. Otherwise the
        /// bytes go into a new array, so later changes to the caller's array do not affect it.
        /// </summary>
        public MercuryPassword(byte[] data)
        {
            if (data == null || data.Length != 6)
            {
                this.PasswordBytes = new byte[6];
                return;
            }
            this.PasswordBytes = data.Take(6).ToArray();
        }
        /// <summary>
        /// Returns the held array itself, so changes made by the caller alter this password
        /// directly.
        /// </summary>
        public byte[] GetBytes()
        {
            return PasswordBytes;
        }
    }
}

/*
 * Shows a device's internal DI logic as a diagram in a modal editor and writes the edited diagram
 * back when the window closes. The constructor turns each internal DI parameter into an input item
 * and each Logical or Timer entry of ParametersLogicDI into a function item. It then draws
 * connections from each entry's ListInputParameters. On close, ClosedViewer writes the function
 * items back into ParametersLogicDI by position, rebuilds their input lists and sets NumLogicTs.
 * While editing, ItemAdded and ItemRemoved keep function indices numbered 1..n, and ConnectionDrag
 * rejects links that mix TsOprosa inputs with other sources.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using Es.Devices.Common.Forms;
    using EnsCommon;
    using Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class LogicViewer : NotifyPropertyChanged
    {
        #region Fields

        private Encs3mV2ViewModel _viewModel;
        private SumInternalDevice _device;
        /// <summary>
        /// Its Closed event is the only point where the diagram is saved back to the device.
        /// </summary>
        private LogicViewerWindow _window;
        private LogicEditor _logicEditor;
        /// <summary>
        /// These are the arrays handed to SetState. They are built once, in the constructor.
        /// </summary>
        private LogicViewItem[] InputItems;
        private LogicViewItem[] FunctionItems;
        private LogicViewItemConnection[] ConnectionItems;

        #endregion Fields

        #region Свойства

        #region device

        /// <summary>
        /// The setter raises the change notification under the name "device".
        /// </summary>
        public SumInternalDevice device
        {
            get { return _device; }
            set
            {
                _device = value;
                OnPropertyChanged("device");
            }
        }

        #endregion device

        #endregion Свойства

        #region Конструктор, деструктор

        public LogicViewer(Encs3mV2ViewModel v, SumInternalDevice d)
        {
            _viewModel = v;
            device = d;
            // The position of each timer type in this list is the stored DelayType, because
            // loading reads TimerTypes[logicParameter.DelayType]; TimerRelease is added last so that it lands
            // at index 4.
            var timerTypes = new List<LogicViewTimerType>() { LogicViewTimerType.OnDelay, LogicViewTimerType.OffDelay, LogicViewTimerType.Impulse, LogicViewTimerType.Followup };
            if (Encs3mV2Features.Device_SumInternal_DI_IsSupportTimeReleaseInput(v))
            {
                timerTypes.Add(LogicViewTimerType.TimerRelease);
            }
            _window = new LogicViewerWindow();
            _window.Title = device.LogicViewerDescription;
            _window.Closed += (s, e) => ClosedViewer();
            _logicEditor = _window.LogicEditor;
            _logicEditor.DebugModeAllowed = true;
            // ClosedViewer writes function i into ParametersLogicDI[i], so the device list must
            // hold at least as many entries as functions drawn, up to 64.
            _logicEditor.MaximumFunctionCount = 64;
            _logicEditor.HasFinalItem = false;
            _logicEditor.ShowFunctionIndices = true;
            _logicEditor.IsValidityButtonVisible = false;
            _logicEditor.IsCompareButtonVisible = false;
            // Timer and RS flip-flop buttons appear only when the device supports them. The
            // compare, validity and equality buttons are always hidden.
            _logicEditor.IsTimerButtonVisible = device.IsSupportTimer();
            _logicEditor.IsRsFfButtonVisible = device.IsSupportRsFf();
            _logicEditor.IsEqButtonVisible = false;
            _logicEditor.TimerTypes = timerTypes.ToArray();
            _logicEditor.TimeScale = 1f;
            // -----
            int cntInputItem = 0;
            var inItems = new List<LogicViewItemMapping>();
            var funItems = new List<LogicViewItemMapping>();
            var allItems = new List<LogicViewItemMapping>();
            var connItems = new List<LogicViewItemConnection>();
            // -----
            int index = 1;
            // Inputs are numbered from 1, and their Text is the parameter's FullName. Text is
            // later the only key back to the parameter, because ClosedViewer and IsValidConnection
            // look inputs up by FullName. Two inputs with the same FullName would therefore both
            // resolve to the first one.
            foreach (var item in d.ListInternalParametesDI)
            {
                // Internal parameters
                LogicViewItem defItem = LogicViewItem.CreateInputItem(index++, 240);
                defItem.Text = item.FullName;
                defItem.Size = new System.Drawing.Size(300, 30);
                defItem.ArgumentCount = 0;
                inItems.Add(new LogicViewItemMapping(defItem, item));
                cntInputItem++;
            }
            allItems.AddRange(inItems);
            // -----
            var ParameterTS = d.ParametersLogicDI;
            // Only Logical and Timer entries get a function item. An entry of any other type has
            // no item, so the connection pass below finds no mapping for it and draws nothing.
            foreach (var par in ParameterTS)
            {
                // The function's Index is its 1-based position in ParametersLogicDI: an entry at
                // position 0 shows as function 1. Positions skipped for other types leave gaps in
                // the numbering.
                int num = d.ParametersLogicDI.IndexOf(par);
                SumInternalDeviceParameterAddressTs logicParameter = (SumInternalDeviceParameterAddressTs)par;
                if (logicParameter.Type == (byte)SumInternalDeviceParameterAddressTypes.Logical)
                {
                    // OR is the starting value, so a LogicalType that matches no case is shown as
                    // an OR item.
                    LogicViewItem lvItem = LogicViewItem.CreateOrItem(240, 240);
                    switch ((SumInternalDeviceParameterAddressLogicalType)logicParameter.LogicalType)
                    {
                        case SumInternalDeviceParameterAddressLogicalType.OR:
                            lvItem = LogicViewItem.CreateOrItem(240, 240);
                            break;
                        case SumInternalDeviceParameterAddressLogicalType.AND:
                            lvItem = LogicViewItem.CreateAndItem(240, 240);
                            break;
                        case SumInternalDeviceParameterAddressLogicalType.XOR:
                            lvItem = LogicViewItem.CreateXorItem(240, 240);
                            break;
                        case SumInternalDeviceParameterAddressLogicalType.CMP:
                            lvItem = LogicViewItem.CreateEqItem(240, 240);
                            break;
                        case SumInternalDeviceParameterAddressLogicalType.RsTrigger:
                            lvItem = LogicViewItem.CreateRsFfItem(240);
                            break;
                        default:
                            break;
                    }
                    lvItem.Index = num + 1;
                    funItems.Add(new LogicViewItemMapping(lvItem, logicParameter));
                    allItems.Add(funItems.Last());
                }
                else if (logicParameter.Type == (byte)SumInternalDeviceParameterAddressTypes.Timer)
                {
                    // DelayType is used directly as an index into TimerTypes. It must therefore be
                    // 0–3, or 0–4 when the timer release input is supported.
                    LogicViewItem lvItem = LogicViewItem.CreateTimerItem(240,
                        logicParameter.DelayTime, _logicEditor.TimerTypes[logicParameter.DelayType]);
                    lvItem.Index = num + 1;
                    funItems.Add(new LogicViewItemMapping(lvItem, logicParameter));
                    allItems.Add(funItems.Last());
                }
            }
            // -----
            foreach (var par in ParameterTS)
            {
                int args = 0;
                SumInternalDeviceParameterAddressTs logicParameter = (SumInternalDeviceParameterAddressTs)par;
                var inputParameters = logicParameter.ListInputParameters;
                if ((logicParameter.Type == (byte)SumInternalDeviceParameterAddressTypes.Logical) &&
                    (logicParameter.LogicalType == (byte)SumInternalDeviceParameterAddressLogicalType.XOR))
                {
                    // XOR
                    // чтобы нумерация аргументов в логических элементах шла снизу вверх
                    inputParameters.Reverse();
                }
                foreach (var input in logicParameter.ListInputParameters)
                {
                    // The source is found by reference among both inputs and functions. An input
                    // whose parameter has no item is dropped.
                    var inItem = allItems.Where(x => x.Parameter == input.InputParameter).FirstOrDefault();
                    if (inItem != null)
                    {
                        LogicViewItem fromItem = inItem.Item;
                        LogicViewItemMapping outMapping = funItems.Where(x => x.Parameter == logicParameter).LastOrDefault();
                        if (outMapping != null)
                        {
                            LogicViewItem toItem = outMapping.Item;
                            // ArgumentIndex counts from 0 in list order for each function.
                            // ResultIndex is read before ResultCount is increased below, so each
                            // further link from the same source takes the next result index.
                            LogicViewItemConnection conn = new LogicViewItemConnection(fromItem, toItem)
                            {
                                ResultIndex = fromItem.ResultCount - 1,
                                ArgumentIndex = args++,
                                Inverted = input.IsInverse,
                            };
                            // логической схемы не было НЕ
                            if ((input.InputParameter is SumInternalDeviceParameterAddressTs input_TS))
                            {
                                // The drawn inversion is the input's IsInverse XOR the source's
                                // InversionResult. For example, IsInverse true with
                                // InversionResult true gives a plain link. ClosedViewer then
                                // clears InversionResult, so all inversion ends up stored on the
                                // inputs.
                                conn.Inverted =
                                    input_TS.InversionResult ?
                                    !conn.Inverted : conn.Inverted;
                            }
                            connItems.Add(conn);
                            fromItem.ResultCount++;
                            if ((logicParameter.Type == (byte)SumInternalDeviceParameterAddressTypes.Logical) && !toItem.FixedArguments)
                            {
                                // все логич, кроме таймеров
                                toItem.ArgumentCount++;
                            }
                        }
                    }
                }
            }
            // -----
            InputItems = inItems.Select(f => f.Item).ToArray();
            FunctionItems = funItems.Select(f => f.Item).ToArray();
            ConnectionItems = connItems.ToArray();
            // The editor receives the loaded diagram before the Added, Removed and Drag handlers
            // are attached.
            _logicEditor.SetState(InputItems, FunctionItems, ConnectionItems);
            // -----
            _logicEditor.ItemAdded += (s, e) => ItemAdded(e);
            _logicEditor.ItemRemoved += (s, e) => ItemRemoved(e);
            _logicEditor.ConnectionDrag += (s, e) => ConnectionDrag(e);
        }

        #endregion Конструктор, деструктор

        /// <summary>
        /// Writes the edited diagram back into the device. Functions are taken in Index order, and
        /// the function at position i overwrites ParametersLogicDI[i].
        /// </summary>
        private void ClosedViewer()
        {
            // ItemAdded and ItemRemoved keep Index numbered 1..n, so the function with Index k
            // lands in entry k-1.
            List<LogicViewItem> funList = _logicEditor.Items.Where(f => f.IsFunction).OrderBy(f => f.Index).ToList();
            // Entries beyond this count are not touched. They keep whatever type and inputs they
            // already had.
            device.NumLogicTs = (ushort)funList.Count;
            // -----
            for (int i = 0; i < funList.Count; i++)
            {
                LogicViewItem funItem = funList[i];
                SumInternalDeviceParameterAddressTs parTS = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[i];
                // The list is emptied here and refilled in the second loop, once every function
                // has its position.
                parTS.ListInputParameters.Clear();
                var item = funList[i].Function;
                // A Function value that matches no case leaves Type and LogicalType unchanged.
                switch (item)
                {
                    case LogicViewItemFunction.Or:
                        parTS.Type = (byte)SumInternalDeviceParameterAddressTypes.Logical;
                        parTS.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.OR;
                        break;

                    case LogicViewItemFunction.And:
                        parTS.Type = (byte)SumInternalDeviceParameterAddressTypes.Logical;
                        parTS.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.AND;
                        break;

                    case LogicViewItemFunction.RsFf:
                        parTS.Type = (byte)SumInternalDeviceParameterAddressTypes.Logical;
                        parTS.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.RsTrigger;
                        break;

                    case LogicViewItemFunction.Eq:
                        parTS.Type = (byte)SumInternalDeviceParameterAddressTypes.Logical;
                        parTS.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.CMP;
                        break;

                    case LogicViewItemFunction.Xor:
                        parTS.Type = (byte)SumInternalDeviceParameterAddressTypes.Logical;
                        parTS.LogicalType = (byte)SumInternalDeviceParameterAddressLogicalType.XOR;
                        break;

                    case LogicViewItemFunction.Timer:
                        LogicViewTimerItem lvTimer = (LogicViewTimerItem)funItem;
                        parTS.Type = (byte)SumInternalDeviceParameterAddressTypes.Timer;
                        var interval = lvTimer.Interval;
                        // The interval is clamped to the ushort range: 70000 is stored as 65535.
                        parTS.DelayTime = (ushort)(interval <= ushort.MaxValue ? interval : ushort.MaxValue);
                        // These codes must mirror the TimerTypes order used when loading, except
                        // that None is written as 3. Any other type leaves the
                        // previous DelayType in place.
                        switch (lvTimer.TimerType)
                        {
                            case LogicViewTimerType.OnDelay:
                                parTS.DelayType = 0;
                                break;

                            case LogicViewTimerType.OffDelay:
                                parTS.DelayType = 1;
                                break;

                            case LogicViewTimerType.Impulse:
                                parTS.DelayType = 2;
                                break;

                            case LogicViewTimerType.Followup:
                            case LogicViewTimerType.None:
                                parTS.DelayType = 3;
                                break;

                            case LogicViewTimerType.TimerRelease:
                                parTS.DelayType = 4;
                                break;

                            default:
                                break;
                        }
                        break;
                }
            }
            // -----
            for (int i = 0; i < funList.Count; i++)
            {
                var func = funList[i].Function;
                SumInternalDeviceParameterAddressTs logicParameter = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[i];
                logicParameter.InversionResult = false; // НЕ узла НЕТ
                // -----
                var connections = _logicEditor.Connections.Where(c => c.Destination?.Function == func &&
                    c.Destination == funList[i]);
                // Descending order undoes the reversal applied when the XOR links were built, so
                // stored input order survives a load and save.
                if (funList[i].Function == LogicViewItemFunction.Xor)
                {
                    // чтобы нумерация аргументов в логических элементах шла снизу вверх
                    connections = connections.OrderByDescending(x => x.ArgumentIndex);
                }
                else
                {
                    connections = connections.OrderBy(x => x.ArgumentIndex);
                }
                foreach (var con in connections)
                {
                    if (con.IsSourceInput)
                    {

                        logicParameter.ListInputParameters.Add(new SumInternalDeviceInputParameter()
                        {
                            // .FullName == con.Source.Text - нужвно, чтоб только все внутр. выбирались по FullName, а не принимали 1 значение в листе, которое тоже было с таким FullName. Если не добавить, то тогда выбирается из листа device.ParametersLogicDI 1 объект, который равен условию выборки (условие выборки равно -> UserName)
                            InputParameter = device.ListInternalParametesDI.Where(x => x.FullName == con.Source.Text).FirstOrDefault(),
                            IsInverse = con.Inverted
                        });
                    }
                    else
                    {
                        logicParameter.ListInputParameters.Add(new SumInternalDeviceInputParameter()
                        {
                            InputParameter = device.ParametersLogicDI[funList.IndexOf(con.Source)],
                            IsInverse = con.Inverted
                        });
                    }
                }
            }
            // Raised once, after every entry has been rewritten.
            device.NotifyUpdateParameters();
        }

        private void ItemAdded(LogicViewItemEventArgs e)
        {
            if (e.NewItem.IsFunction)
            {
                // The new function's Index is the count of function items in the editor. For
                // example, the fourth function gets 4, which keeps the 1..n numbering ClosedViewer
                // maps to list positions.
                e.NewItem.Index = _logicEditor.Items.Where(f => f.IsFunction).ToList().Count;
                if (e.NewItem.Function == LogicViewItemFunction.Timer)
                {
                    var item = (LogicViewTimerItem)e.NewItem;
                    // New timers start as OnDelay, which ClosedViewer stores as DelayType 0.
                    item.TimerType = LogicViewTimerType.OnDelay;
                }
            }
        }

        private void ItemRemoved(LogicViewItemEventArgs e)
        {
            if (!e.OldItem.IsFunction)
                return;
            var funList = _logicEditor.Items.Where(f => f.IsFunction).OrderBy(x => x.Index).ToList();
            // Functions from the removed index onward are renumbered. If functions 1, 2, 4 and 5
            // remain after removing 3, the loop starts at i = 2 and sets them to 3 and 4.
            for (int i = e.OldItem.Index - 1; i < funList.Count; i++)
            {
                funList[i].Index = i + 1;
            }
        }

        private void ConnectionDrag(LogicViewItemConnectionDragEventArgs e)
        {
            // The editor asks on each drag, and this answer decides whether the link is accepted.
            e.IsValidConnection = IsValidConnection(e.Source, e.Destination);
        }

        /// <summary>
        /// A TsOprosa input may feed a function only alongside inputs of the same ParameterType,
        /// never alongside another function's output.
        /// </summary>
        private bool IsValidConnection(LogicViewItem source, LogicViewItem destination)
        {
            if (source.IsInput)
            {
                // Editor inputs carry only Text, so the parameter is found again by FullName.
                ParameterAddress sourceParameterEx = device.ListInternalParametesDI.Where(x => x.FullName == source.Text).FirstOrDefault();
                var connections = _logicEditor.Connections.Where(c => c.Destination == destination).ToList();
                foreach (LogicViewItemConnection connection in connections)
                {
                    if (connection.IsSourceInput)
                    {
                        ParameterAddress inputParameter = device.ListInternalParametesDI.Where(x => x.FullName == connection.Source.Text).FirstOrDefault();
                        // Two inputs of different ParameterType cannot feed the same function.
                        if (sourceParameterEx.ParameterType != inputParameter.ParameterType)
                            return false;
                    }
                    else
                    {
                        // A TsOprosa input cannot join a function that already takes another
                        // function's output.
                        if (sourceParameterEx.ParameterType == ParameterTypeEnum.TsOprosa)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                // A function output is rejected when the destination already has any TsOprosa
                // input.
                var connections = _logicEditor.Connections.Where(c => c.Destination == destination).ToList();
                foreach (LogicViewItemConnection connection in connections)
                {
                    if (connection.IsSourceInput)
                    {
                        ParameterAddress inputParameter = device.ListInternalParametesDI.Where(x => x.FullName == connection.Source.Text).FirstOrDefault();
                        if (inputParameter.ParameterType == ParameterTypeEnum.TsOprosa)
                        {
                            return false;
                        }
                    }
                }
            }
            // Returns true when no existing link conflicts, including when the destination has no
            // links at all.
            return true;
        }

        #region Методы

        /// <summary>
        /// ShowDialog blocks until the window closes, and the result is always true. Saving happens
        /// in the Closed handler, not here.
        /// </summary>
        public bool Show()
        {
            _window.ShowDialog();

            return true;
        }

        public void Dispose()
        {
        }
        #endregion Методы

    }
}

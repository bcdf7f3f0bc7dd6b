/*
 * Shows a summing internal device's DI logic in a graphical logic editor and writes any edits back
 * to the device when the window closes. The constructor makes an input item for each internal DI
 * parameter and a function or timer item for each ParametersDI entry, turns each stored input
 * reference into a connection, and loads all three arrays into the editor with SetState. While the
 * window is open, ItemAdded and ItemRemoved keep function Index values numbered, and
 * ConnectionDrag checks each new link by parameter type. On close, ClosedViewer rewrites
 * ParametersDI by position from the editor's functions sorted by Index, so a function's Index must
 * match its slot for the write-back to reach the right entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Es.Devices.Common.Forms;
using PeldeZa;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class LogicViewer : NotifyPropertyChanged
    {
        EnmuViewModel _viewModel;
        SumInternalDevice _device;
        LogicViewerWindow _window;
        LogicEditor _logicEditor;
        /// <summary>
        /// These arrays are built once and passed to SetState; ClosedViewer later reads the
        /// editor's own Items and Connections instead.
        /// </summary>
        LogicViewItem[] InputItems;
        LogicViewItem[] FunctionItems;
        LogicViewItemConnection[] ConnectionItems;
        ///<summary>Device</summary>
        public SumInternalDevice device { get { return _device; } set { _device = value; OnPropertyChanged("device"); } }
        ///<summary>Constructor</summary>
        public LogicViewer(EnmuViewModel v, SumInternalDevice d)
        {
            _viewModel = v; device = d;
            // The list order matters: a stored DelayType is used as an index into this list, and
            // ClosedViewer writes On=0, Off=1, OnDelayOff=2, OffDelayOn=3 and TimeReleaseInput=4,
            // so a stored DelayType of 4 needs the feature check to have added the fifth entry.
            List<LogicViewTimerType> TimerType = new List<LogicViewTimerType>()
                { LogicViewTimerType.On, LogicViewTimerType.Off, LogicViewTimerType.OnDelayOff, LogicViewTimerType.OffDelayOn };
            if (EnmuFeatures.DeviceSumInternal_DI_IsSupportTimeReleaseInput(v)) TimerType.Add(LogicViewTimerType.TimeReleaseInput);
            _window = new LogicViewerWindow();
            _window.Title = device.LogicViewerDescription;
            // Closing the window is what triggers the write-back to the device.
            _window.Closed += (s, e) => { ClosedViewer(); };
            _logicEditor = _window.LogicEditor;
            _logicEditor.DebugModeAllowed = true;
            _logicEditor.MaximumFunctionCount = 64;
            _logicEditor.HasFinalItem = false;
            _logicEditor.ShowFunctionIndices = true;
            _logicEditor.IsValidityButtonVisible = false;
            _logicEditor.IsCompareButtonVisible = false;
            _logicEditor.IsRsFfButtonVisible = device.IsSupportRsFf(); 
            _logicEditor.IsEqButtonVisible = false;
            _logicEditor.TimerTypes = TimerType.ToArray();
            _logicEditor.TimeScale = 1.0f;
            int iDeviceAddress = 0;
            List<LogicViewItemMapping> InputItemList = new List<LogicViewItemMapping>();
            List<LogicViewItemMapping> TsItemList = new List<LogicViewItemMapping>();
            List<LogicViewItemMapping> ItemList = new List<LogicViewItemMapping>();
            List<LogicViewItemConnection> ConnectionList = new List<LogicViewItemConnection>();
            // обработка параметров аврии, событий журналов - входы
            int pos = 1;
            // Inputs are numbered from 1 in list order, and their Text is FullName. ClosedViewer
            // and IsValidConnection map inputs back to parameters by this text, so when two
            // FullNames are equal both resolve to the first match.
            foreach (ParameterAddress inputParameter in d.ListInternalParametesDI)
            {
                LogicViewItem inputItem = LogicViewItem.CreateInputItem(pos++, 240);
                inputItem.Text = inputParameter.FullName;
                inputItem.Size = new System.Drawing.Size(300, 30);
                inputItem.ArgumentCount = 0;
                InputItemList.Add(new LogicViewItemMapping(inputItem, inputParameter));
                iDeviceAddress++;
            }
            ItemList.AddRange(InputItemList);
            // параметры = функции и таймеры
            foreach (ParameterAddress ParameterRaw in d.ParametersDI)
            {
                // IndexOf returns the first matching entry, so Index equals the position only
                // while each parameter appears once in ParametersDI.
                int index = d.ParametersDI.IndexOf(ParameterRaw);
                // Every ParametersDI entry must be a SumInternalDeviceParameterAddressTs, or this
                // cast throws InvalidCastException.
                SumInternalDeviceParameterAddressTs Parameter = (SumInternalDeviceParameterAddressTs)ParameterRaw;
                if (Parameter.Type == 0) // функция
                {
                    // The OR item stays as the fallback when LogicalType matches none of the cases
                    // below.
                    LogicViewItem item = LogicViewItem.CreateOrItem(240, 240);
                    switch ((SumInternalDeviceParameterAddressLogicalType)Parameter.LogicalType)
                    {
                        case SumInternalDeviceParameterAddressLogicalType.OR: item = LogicViewItem.CreateOrItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.AND: item = LogicViewItem.CreateAndItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.XOR: item = LogicViewItem.CreateXorItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.CMP: item = LogicViewItem.CreateEqItem(240, 240); break;
                        case SumInternalDeviceParameterAddressLogicalType.RsTrigger: item = LogicViewItem.CreateRsFfItem(240); break;
                    }
                    // Index is the 1-based position in ParametersDI, so Index - 1 == position.
                    // ClosedViewer orders the functions by it, and ItemRemoved keeps it gapless.
                    item.Index = index + 1;
                    // The mapping lets the connection pass find this item again from its parameter
                    // object.
                    TsItemList.Add(new LogicViewItemMapping(item, Parameter));
                    ItemList.Add(TsItemList.Last());
                }
                else
                if (Parameter.Type == 1) // таймер
                {
                    // DelayType selects a timer type by its position in TimerTypes.
                    LogicViewItem item = LogicViewItem.CreateTimerItem(240, Parameter.DelayTime, _logicEditor.TimerTypes[Parameter.DelayType]);
                    item.Index = index + 1;
                    TsItemList.Add(new LogicViewItemMapping(item, Parameter));
                    ItemList.Add(TsItemList.Last());
                }
            }
            // соедиения функций и таймеров со входами и функциями и формирование внутр. структуры ТС
            foreach (ParameterAddress ParameterRaw in d.ParametersDI)
            {
                // Counts connections into this destination, giving each one the next argument
                // slot: 0, 1, 2 and so on.
                int InCount = 0;
                SumInternalDeviceParameterAddressTs Parameter = (SumInternalDeviceParameterAddressTs)ParameterRaw;
                List<SumInternalDeviceInputParameter> InParameter = Parameter.ListInputParameters;
                // For an RS trigger (Type 0, LogicalType 4, the code ClosedViewer writes for
                // RsFf), the inputs are reversed in place on the device's own list. ClosedViewer
                // then sorts RsFf connections by descending ArgumentIndex, so the two reversals
                // cancel and the stored order survives a round trip.
                if ((Parameter.Type == 0) && (Parameter.LogicalType == 4)) InParameter.Reverse();
                // входы Ts
                foreach (SumInternalDeviceInputParameter input in Parameter.ListInputParameters)
                {
                    // Matches by object reference against both inputs and functions. A stored
                    // input with no matching item produces no connection.
                    LogicViewItemMapping infunc = ItemList.Where(x => x.Parameter == input.InputParameter).FirstOrDefault(); // функция входа
                    if (infunc != null)
                    {
                        LogicViewItem infuncitem = infunc.Item;
                        // No item exists for a Type other than 0 or 1, so its inputs are skipped.
                        LogicViewItemMapping outfunc = TsItemList.Where(x => x.Parameter == Parameter).LastOrDefault(); // функция выхода
                        if (outfunc != null)
                        {
                            LogicViewItem outfuncitem = outfunc.Item;
                            LogicViewItemConnection conn = new LogicViewItemConnection(infuncitem, outfuncitem);
                            // The connection takes the source's last result slot, and ResultCount
                            // is then raised, so successive connections from the same source get
                            // consecutive result indices.
                            conn.ResultIndex = infuncitem.ResultCount - 1;
                            conn.ArgumentIndex = InCount++;
                            conn.Inverted = input.IsInverse;
                            if( input.InputParameter is SumInternalDeviceParameterAddressTs)
                            { // функции: инверсия только выходов
                                // A source function's output inversion is folded into the link.
                                // For example, IsInverse true with InversionResult true gives a
                                // non-inverted connection. ClosedViewer clears InversionResult and
                                // keeps only the combined flag.
                                conn.Inverted = ((SumInternalDeviceParameterAddressTs)input.InputParameter).InversionResult ? !conn.Inverted : conn.Inverted;
                            }
                            ConnectionList.Add(conn);
                            infuncitem.ResultCount++;
                            // Only logic functions without fixed arguments grow an input per
                            // connection; timers keep their argument count.
                            if ((Parameter.Type == 0) && !outfuncitem.FixedArguments) outfuncitem.ArgumentCount++;
                        }
                    }
                }
            }
            // from Map
            InputItems = InputItemList.Select(f => f.Item).ToArray();
            FunctionItems = TsItemList.Select(f => f.Item).ToArray();
            ConnectionItems = ConnectionList.ToArray();
            // config editor
            _logicEditor.SetState(InputItems, FunctionItems, ConnectionItems);
            _logicEditor.ItemAdded += (s, e) => ItemAdded(e);
            _logicEditor.ItemRemoved += (s, e) => ItemRemoved(e);
            _logicEditor.ConnectionDrag += (s, e) => ConnectionDrag(e);
        }
        ///<summary>ClosedViewer</summary>
        private void ClosedViewer()
        {
            // Position i in this Index-sorted list is written to ParametersDI[i]. ParametersDI
            // must therefore hold at least as many Ts entries as there are functions, or the
            // indexing fails.
            List<LogicViewItem> functionitems = _logicEditor.Items.Where(f => f.IsFunction).OrderBy(f => f.Index).ToList();
            // Entries after NumTs are left as they were.
            device.NumTs = (ushort)functionitems.Count;
            for (int i = 0; i < functionitems.Count; i++)
            {
                LogicViewItem funcitem = functionitems[i];
                SumInternalDeviceParameterAddressTs ts = (SumInternalDeviceParameterAddressTs)device.ParametersDI[i];
                // Every function's inputs are cleared in this first pass, and the second pass then
                // rebuilds them from the editor's connections.
                ts.ListInputParameters.Clear();
                switch (functionitems[i].Function)
                {
                    case LogicViewItemFunction.Or: { ts.Type = 0; ts.LogicalType = 1; break; }
                    case LogicViewItemFunction.And: { ts.Type = 0; ts.LogicalType = 0; break; }
                    case LogicViewItemFunction.Eq: { ts.Type = 0; ts.LogicalType = 2; break; }
                    case LogicViewItemFunction.Xor: { ts.Type = 0; ts.LogicalType = 3; break; }
                    case LogicViewItemFunction.RsFf: { ts.Type = 0; ts.LogicalType = 4; break; }
                    case LogicViewItemFunction.Timer:
                        {
                            LogicViewTimerItem timeritem = (LogicViewTimerItem)funcitem;
                            // The interval is clamped to fit the ushort field; for example, 70000
                            // becomes 65535.
                            ts.Type = 1; ts.DelayTime = (ushort)(timeritem.Interval > 65535 ? 65535 : timeritem.Interval);
                            switch (timeritem.TimerType)
                            {
                                case LogicViewTimerType.On: { ts.DelayType = 0; break; }
                                case LogicViewTimerType.Off: { ts.DelayType = 1; break; }
                                case LogicViewTimerType.OnDelayOff: { ts.DelayType = 2; break; }
                                case LogicViewTimerType.OffDelayOn: { ts.DelayType = 3; break; }
                                case LogicViewTimerType.TimeReleaseInput: { ts.DelayType = 4; break; }
                            }
                            break;
                        }
                }
            }
            // обработка входов функций и таймеров
            for (int i = 0; i < functionitems.Count; i++)
            {
                LogicViewItemFunction logicViewItemFunction = functionitems[i].Function;
                SumInternalDeviceParameterAddressTs ts = (SumInternalDeviceParameterAddressTs)device.ParametersDI[i];
                // Output inversion already lives in each connection's Inverted flag (see the
                // constructor), so the function's own flag is reset.
                ts.InversionResult = false;
                IEnumerable<LogicViewItemConnection> Conn = _logicEditor.Connections.Where(c =>
                    c.Destination?.Function == logicViewItemFunction && c.Destination == functionitems[i]);
                // Descending order for RsFf undoes the reversal applied on load.
                if (functionitems[i].Function == LogicViewItemFunction.RsFf) Conn = Conn.OrderByDescending(x => x.ArgumentIndex);
                else Conn = Conn.OrderBy(x => x.ArgumentIndex);
                foreach (LogicViewItemConnection item in Conn)
                {
                    // Input sources are resolved by display text against FullName. If no name
                    // matches, InputParameter is stored as null.
                    if (item.IsSourceInput)
                    {
                        ts.ListInputParameters.Add(new SumInternalDeviceInputParameter
                        {
                            InputParameter = device.ListInternalParametesDI.Where(p => p.FullName == item.Source.Text).FirstOrDefault(),
                            IsInverse = item.Inverted
                        });
                    }
                    else
                    {
                        // A function source's position in the sorted list is the same ParametersDI
                        // slot the first pass wrote it to.
                        ts.ListInputParameters.Add(new SumInternalDeviceInputParameter
                        {
                            InputParameter = device.ParametersDI[functionitems.IndexOf(item.Source)],
                            IsInverse = item.Inverted
                        });
                    }
                }
            }
            device.NotifyUpdateParameters();
        }
        ///<summary>ItemAdded</summary>
        void ItemAdded(LogicViewItemEventArgs e)
        {
            if (e.NewItem.IsFunction)
            {
                // The new function is numbered with the editor's current function count, which
                // places it after the existing ones in ClosedViewer's Index ordering.
                e.NewItem.Index = _logicEditor.Items.Where(f => f.IsFunction).ToList().Count;
                if (e.NewItem.Function == LogicViewItemFunction.Timer)
                {
                    LogicViewTimerItem item = (LogicViewTimerItem)e.NewItem;
                    // New timers start as On, which is written as DelayType 0.
                    item.TimerType = LogicViewTimerType.On;
                }
            }
        }
        ///<summary>ItemRemoved</summary>
        void ItemRemoved(LogicViewItemEventArgs e)
        {
            if (e.OldItem.IsFunction == false) return;
            List<LogicViewItem> functionitems = _logicEditor.Items.Where(f => f.IsFunction).OrderBy(x => x.Index).ToList();
            // Renumbers from the removed item's slot onward to keep indices 1..n without gaps. For
            // example, with functions 1 to 5 and Index 3 removed, the remaining sorted indices 1,
            // 2, 4, 5 become 1, 2, 3, 4 (the loop starts at i = 2), assuming the removed item is
            // already gone from Items.
            for (int i = e.OldItem.Index - 1; i < functionitems.Count; i++)
            {
                functionitems[i].Index = i + 1;
            }
        }
        void ConnectionDrag(LogicViewItemConnectionDragEventArgs e)
        {
            // The editor asks this during a drag, and its answer decides whether the link is
            // allowed.
            e.IsValidConnection = IsValidConnection(e.Source, e.Destination);
        }
        /// <summary>
        /// Rules: an input may join a destination only if the destination's existing inputs share
        /// its ParameterType. A TsOprosa input may not join a destination already fed by a
        /// function, and a function may not join a destination already fed by a TsOprosa input. A
        /// destination with no connections accepts anything.
        /// </summary>
        bool IsValidConnection(LogicViewItem source, LogicViewItem destination)
        {
            if (source.IsInput)
            {
                ParameterAddress parameteradd1 = device.ListInternalParametesDI.Where(p => p.FullName == source.Text).FirstOrDefault();
                List<LogicViewItemConnection> destinationConnections = _logicEditor.Connections.Where(c => c.Destination == destination).ToList();
                foreach (LogicViewItemConnection item in destinationConnections)
                {
                    if (item.IsSourceInput)
                    {
                        ParameterAddress parameteradd2 = device.ListInternalParametesDI.Where(p => p.FullName == item.Source.Text).FirstOrDefault();
                        if (parameteradd1.ParameterType != parameteradd2.ParameterType) return false;
                    }
                    else
                    {
                        if (parameteradd1.ParameterType == ParameterTypeEnum.TsOprosa) return false;
                    }
                }
            }
            else
            {
                List<LogicViewItemConnection> destinationConnections = _logicEditor.Connections.Where(c => c.Destination == destination).ToList();
                foreach (LogicViewItemConnection item in destinationConnections)
                {
                    if (item.IsSourceInput)
                    {
                        ParameterAddress parameteradd2 = device.ListInternalParametesDI.Where(p => p.FullName == item.Source.Text).FirstOrDefault();
                        if (parameteradd2.ParameterType == ParameterTypeEnum.TsOprosa) return false;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            return true;
        }

        ///<summary>Show</summary>
        public bool Show()
        {
            // ShowDialog blocks until the window closes. The method returns true whatever the user
            // did.
            _window.ShowDialog();
            return true;
        }
        ///<summary>Dispose</summary>
        public void Dispose()
        {
        }

    }
    
    /// <summary>
    /// Pairs an editor item with the device parameter it came from, so items can be found by
    /// parameter reference while connections are built.
    /// </summary>
    public class LogicViewItemMapping : NotifyPropertyChanged
    {
        public LogicViewItem Item { get; set; }
        public ParameterAddress Parameter { get; set; }
        public LogicViewItemMapping(LogicViewItem item, ParameterAddress parameter)
        {
            Item = item;
            Parameter = parameter;
        }
    }
    // входной параметр для входа логической функции
    public class SumInternalDeviceInputParameter
    {
        /// <summary>
        /// Refers to an existing internal DI parameter or another Ts entry of the same device, as
        /// ClosedViewer fills it.
        /// </summary>
        public ParameterAddress InputParameter;
        public bool IsInverse { get; set; }
        public void Copy(SumInternalDeviceInputParameter parameter)
        {
            IsInverse = parameter.IsInverse;
            InputParameter = parameter.InputParameter;
        }
    }
}

/*
 * Opens a logic editor window that shows a device's discrete inputs and its logic functions, and
 * writes the edited diagram back to the device when the window closes. The constructor turns each
 * input parameter and each logic or timer parameter into view items. It numbers the functions from
 * 1 by their position in ParametersLogicDI, then links the items with connections built from each
 * function's input list. While the window is open, editor events renumber functions and decide
 * whether a dragged connection is allowed. On close, editor functions are mapped back onto
 * ParametersLogicDI by that 1-based Index, so list position and item Index must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Forms;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

public class LogicViewer : NotifyPropertyChanged
{
    /// <summary>
    /// Setting the device raises a change notification named "device".
    /// </summary>
    public SumInternalDevice device
    {
        get => this._device;
        set
        {
            this._device = value;
            this.OnPropertyChanged("device");
        }
    }

    public LogicViewer(Encs3mEXViewModel v, SumInternalDevice d)
    {
        this._viewModel = v;
        this.device = d;
        // The order here matters: a stored DelayType is used as an index into this array on load,
        // and ClosedViewer writes the codes 0 to 4 back in this same order.
        var timerTypes = new List<LogicViewTimerType>
        {
            LogicViewTimerType.OddConnectedEvenDisconnected,
            LogicViewTimerType.OddDisconnectedEvenConnected,
            LogicViewTimerType.OddDisconnectedEvenShortPulse,
            LogicViewTimerType.ShortPulse,
            LogicViewTimerType.OddShortPulseEvenDisconnected
        };
        this._window = new LogicViewerWindow();
        this._window.Title = device.LogicViewerDescription;
        this._window.Closed += (s, e) =>
        {
            this.ClosedViewer();
        };
        this._logicEditor = this._window.LogicEditor;
        this._logicEditor.DebugModeAllowed = true;
        // ClosedViewer writes function i into ParametersLogicDI[i], so the device list needs an
        // entry for every function the editor can hold.
        this._logicEditor.MaximumFunctionCount = 64;
        this._logicEditor.HasFinalItem = false;
        this._logicEditor.ShowFunctionIndices = true;
        this._logicEditor.IsValidityButtonVisible = false;
        this._logicEditor.IsCompareButtonVisible = false;
        this._logicEditor.IsRsFfButtonVisible = true;
        this._logicEditor.IsEqButtonVisible = false;
        this._logicEditor.TimerTypes = timerTypes.ToArray();
        this._logicEditor.TimeScale = 1f;

        var itemCount = 0;
        List<LogicViewItemMapping> inputMappings = new List<LogicViewItemMapping>();
        List<LogicViewItemMapping> functionMappings = new List<LogicViewItemMapping>();
        List<LogicViewItemMapping> itemMappings = new List<LogicViewItemMapping>();
        List<LogicViewItemConnection> connections = new List<LogicViewItemConnection>();
        int row = 1;
        // Each input parameter becomes an input item on its own row, with no arguments; its
        // FullName becomes the item Text, which is the only key later used to find the parameter
        // again.
        foreach (var parameter in d.ListInternalParametesDI)
        {
            var item = LogicViewItem.CreateInputItem(row++, 240);
            item.Text = parameter.FullName;
            item.Size = new System.Drawing.Size(300, 30);
            item.ArgumentCount = 0;
            inputMappings.Add(new LogicViewItemMapping(item, parameter));
            itemCount++;
        }
        // Input mappings are added first, so a connection lookup finds an input before any
        // function when it scans itemMappings.
        itemMappings.AddRange(inputMappings);

        foreach (var parameter in d.ParametersLogicDI)
        {
            // IndexOf returns the first matching position, so the 1-based Index equals the list
            // position unless the same parameter appears twice.
            var index = d.ParametersLogicDI.IndexOf(parameter);
            var diType = (SumInternalDeviceParameterAddressTs)parameter;
            if (diType.Type == 0)
            {
                // An OR item is the fallback when LogicalType matches none of the cases below.
                var viewFunction = LogicViewItem.CreateOrItem(240, 240);
                // The stored codes are AND 0, OR 1, XOR 2, RsTrigger 3 and CMP 4, as ClosedViewer
                // writes them back.
                switch ((SumInternalDeviceParameterAddressLogicalType)diType.LogicalType)
                {
                    case SumInternalDeviceParameterAddressLogicalType.OR:
                        viewFunction = LogicViewItem.CreateOrItem(240, 240);
                        break;
                    case SumInternalDeviceParameterAddressLogicalType.AND:
                        viewFunction = LogicViewItem.CreateAndItem(240, 240);
                        break;
                    case SumInternalDeviceParameterAddressLogicalType.XOR:
                        viewFunction = LogicViewItem.CreateXorItem(240, 240);
                        break;
                    case SumInternalDeviceParameterAddressLogicalType.CMP:
                        viewFunction = LogicViewItem.CreateEqItem(240, 240);
                        break;
                    case SumInternalDeviceParameterAddressLogicalType.RsTrigger:
                        viewFunction = LogicViewItem.CreateRsFfItem(240);
                        break;
                }
                viewFunction.Index = index + 1;
                functionMappings.Add(new LogicViewItemMapping(viewFunction, diType));
                itemMappings.Add(functionMappings.Last());
            }
            else if (diType.Type == 1)
            {
                // DelayType indexes the five-entry TimerTypes array, so it must lie between 0 and
                // 4.
                var timerFunction = LogicViewItem.CreateTimerItem(240, diType.DelayTime,
                    _logicEditor.TimerTypes[diType.DelayType]);
                timerFunction.Index = index + 1;
                functionMappings.Add(new LogicViewItemMapping(timerFunction, diType));
                itemMappings.Add(functionMappings.Last());
            }
        }

        // Connections are built in a separate pass because a function's input can be another
        // function later in the list, and every item must exist before it can be linked.
        foreach (var parameter in d.ParametersLogicDI)
        {
            var argCount = 0;
            var diType = (SumInternalDeviceParameterAddressTs)parameter;
            var inputParamenets = diType.ListInputParameters;
            // For the compare function (logical type 4), Reverse is applied to the input list
            // before connections are made; ClosedViewer sorts compare arguments in descending
            // order to match.
            if (diType.Type == 0 &&
                diType.LogicalType == 4)
            {
                inputParamenets.Reverse();
            }
            foreach (var input in diType.ListInputParameters)
            {
                // Inputs whose parameter has no view item are skipped without a connection.
                var source = itemMappings.Where(x => x.Parameter == input.InputParameter).FirstOrDefault();
                if (source != null)
                {
                    var viewItemSource = source.Item;
                    var destination = functionMappings.Where(x => x.Parameter == diType).LastOrDefault();
                    if (destination != null)
                    {
                        var viewItemDestination = destination.Item;
                        // ResultIndex is read before ResultCount is increased below, so each
                        // further connection from the same source takes the next result index.
                        var connection = new LogicViewItemConnection(viewItemSource, viewItemDestination)
                        {
                            ResultIndex = viewItemSource.ResultCount - 1,
                            ArgumentIndex = argCount++,
                            Inverted = input.IsInverse
                        };
                        // A source function's InversionResult flips the stored inverse flag; for
                        // example, an inverted input from a function with InversionResult true
                        // shows as not inverted. ClosedViewer clears InversionResult and stores
                        // the combined flag in IsInverse.
                        if (input.InputParameter is SumInternalDeviceParameterAddressTs)
                            connection.Inverted = ((SumInternalDeviceParameterAddressTs)input.InputParameter).InversionResult == true ? !connection.Inverted : connection.Inverted;
                        connections.Add(connection);
                        viewItemSource.ResultCount++;
                        // Logical functions grow one argument per connection unless their
                        // arguments are fixed; timer argument counts are left unchanged.
                        if (diType.Type == 0 && viewItemDestination.FixedArguments == false)
                            viewItemDestination.ArgumentCount++;
                    }
                }
            }
        }
        this.InputItems = inputMappings.Select(f => f.Item).ToArray();
        this.FunctionItems = functionMappings.Select(f => f.Item).ToArray();
        this.ConnectionItems = connections.ToArray();
        this._logicEditor.SetState(this.InputItems, this.FunctionItems, this.ConnectionItems);

        this._logicEditor.ItemAdded += (s, e) => { this.ItemAdded(e); };
        this._logicEditor.ItemRemoved += (s, e) => { this.ItemRemoved(e); };
        this._logicEditor.ConnectionDrag += (s, e) => { this.ConnectionDrag(e); };
    }
    private void ClosedViewer()
    {        
        // Functions are sorted by Index so that position i in this list matches
        // ParametersLogicDI[i]; NumLogicTs becomes the function count.
        var functions = this._logicEditor.Items.Where(f => f.IsFunction).OrderBy(f => f.Index).ToList();
        device.NumLogicTs = (ushort)functions.Count;
        for (var i = 0; i < functions.Count; i++)
        {
            var item = functions[i];
            var diType = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[i];
            // Old inputs are cleared here and rebuilt in the second pass, once every function's
            // kind has been written.
            diType.ListInputParameters.Clear();
            switch (functions[i].Function)
            {
                case LogicViewItemFunction.OR:
                    diType.Type = 0;
                    diType.LogicalType = 1;
                    break;
                case LogicViewItemFunction.AND:
                    diType.Type = 0;
                    diType.LogicalType = 0;
                    break;
                case LogicViewItemFunction.XOR:
                    diType.Type = 0;
                    diType.LogicalType = 2;
                    break;
                case LogicViewItemFunction.TIMER:
                    LogicViewTimerItem viewItem = (LogicViewTimerItem)item;
                    diType.Type = 1;
                    // Intervals above the ushort range are clamped; for example, 70000 is stored
                    // as 65535.
                    diType.DelayTime = (ushort)(viewItem.Interval > ushort.MaxValue ? ushort.MaxValue : viewItem.Interval);
                    switch (viewItem.TimerType)
                    {
                        case LogicViewTimerType.OddConnectedEvenDisconnected:
                            diType.DelayType = 0;
                            break;
                        case LogicViewTimerType.OddDisconnectedEvenConnected:
                            diType.DelayType = 1;
                            break;
                        case LogicViewTimerType.OddDisconnectedEvenShortPulse:
                            diType.DelayType = 2;
                            break;
                        case LogicViewTimerType.ShortPulse:
                            diType.DelayType = 3;
                            break;
                        case LogicViewTimerType.OddShortPulseEvenDisconnected:
                            diType.DelayType = 4;
                            break;
                    }
                    break;
                case LogicViewItemFunction.RsTrigger:
                    diType.Type = 0;
                    diType.LogicalType = 3;
                    break;
                case LogicViewItemFunction.CMP:
                    diType.Type = 0;
                    diType.LogicalType = 4;
                    break;
            }
        }
        // Each function collects the connections whose destination has the same function kind and
        // Index j + 1.
        for (int j = 0; j < functions.Count; j++)
        {
            var function = functions[j].Function;
            var diType = (SumInternalDeviceParameterAddressTs)device.ParametersLogicDI[j];
            diType.InversionResult = false;
            IEnumerable<LogicViewItemConnection> drivenConnections = this._logicEditor.Connections
                .Where(c => c.Destination?.Function == function && c.Destination.Index - 1 == j);
            // Compare inputs are stored in descending argument order, other functions in ascending
            // order.
            if (functions[j].Function == LogicViewItemFunction.CMP)
                drivenConnections = drivenConnections.OrderByDescending(x => x.ArgumentIndex);
            else
                drivenConnections = drivenConnections.OrderBy(x => x.ArgumentIndex);
            foreach (var item in drivenConnections)
            {
                // Input sources are found by matching the item Text against FullName, taking the
                // first match, so inputs with duplicate names resolve to the first of them.
                if (item.IsSourceInput)
                    diType.ListInputParameters.Add(new SumInternalDeviceInputParameter()
                    {
                        InputParameter = device.ListInternalParametesDI.Where(p => p.FullName == item.Source.Text).FirstOrDefault(),
                        IsInverse = item.Inverted,
                    });
                else
                    diType.ListInputParameters.Add(new SumInternalDeviceInputParameter()
                    {
                        InputParameter = device.ParametersLogicDI[item.Source.Index - 1],
                        IsInverse = item.Inverted
                    });
            }
        }
        device.NotifyUpdateParameters();
    }
    private void ItemAdded(LogicViewItemEventArgs e)
    {
        if (e.NewItem.IsFunction)
        {
            // A new function is numbered with the count of function items in the editor's Items; a
            // new timer starts with the first timer type.
            e.NewItem.Index = this._logicEditor.Items.Where(f => f.IsFunction).ToList().Count;
            if (e.NewItem.Function == LogicViewItemFunction.TIMER)
            {
                LogicViewTimerItem item = (LogicViewTimerItem)e.NewItem;
                item.TimerType = LogicViewTimerType.OddConnectedEvenDisconnected;
            }
        }
    }
    private void ItemRemoved(LogicViewItemEventArgs e)
    {
        if (!e.OldItem.IsFunction) return;
        var functions = this._logicEditor.Items.Where(f => f.IsFunction).OrderBy(x => x.Index).ToList();
        // Functions after the removed one shift down to close the gap: with functions 1 to 5 and 3
        // removed, the sorted list holds 1, 2, 4 and 5, and the loop renumbers 4 to 3 and 5 to 4.
        for (var i = e.OldItem.Index - 1; i < functions.Count; i++)
            functions[i].Index = i + 1;
    }
    private void ConnectionDrag(LogicViewItemConnectionDragEventArgs e)
    {
        e.IsValidConnection = this.IsValidConnection(e.Source, e.Destination);
    }
    /// <summary>
    /// At any one destination, every input must share one ParameterType, and TsOprosa inputs cannot
    /// be combined with function outputs. For example, dragging a TsOprosa input onto a function
    /// that already has a function-sourced argument returns false.
    /// </summary>
    private bool IsValidConnection(LogicViewItem source, LogicViewItem destination)
    {
        if (source.IsInput)
        {
            var address = device.ListInternalParametesDI.Where(p => p.FullName == source.Text).FirstOrDefault();
            var drivenConnections = this._logicEditor.Connections.Where(c => c.Destination == destination).ToList();
            // Each existing connection into the destination is checked against the new input:
            // another input must have the same type, and a function source rules out a TsOprosa
            // input.
            foreach (var drivenConnection in drivenConnections)
                if (drivenConnection.IsSourceInput)
                {
                    var addrCompare = device.ListInternalParametesDI.Where(p => p.FullName == drivenConnection.Source.Text).FirstOrDefault();
                    if (address.ParameterType != addrCompare.ParameterType)
                        return false;
                }
                else if (address.ParameterType == ParameterTypeEnum.TsOprosa)
                    return false;
        }
        else
        {
            // A function source is refused if any input already driving the destination is
            // TsOprosa.
            var drivenConnections = this._logicEditor.Connections.Where(c => c.Destination == destination).ToList();
            foreach (var drivenConnection in drivenConnections)
                if (drivenConnection.IsSourceInput)
                {
                    var addrCompare = device.ListInternalParametesDI.Where(p => p.FullName == drivenConnection.Source.Text).FirstOrDefault();
                    if (addrCompare.ParameterType == ParameterTypeEnum.TsOprosa)
                        return false;
                }
        }

        return true;
    }
    public bool Show()
    {
        // The window is shown modally, so device changes are written by ClosedViewer before Show
        // returns; the result is true whatever the user did.
        this._window.ShowDialog();
        return true;
    }
    public void Dispose()
    {
    }
    private Encs3mEXViewModel _viewModel;
    private SumInternalDevice _device;
    private LogicViewerWindow _window;
    private Es.Devices.Common.Forms.LogicEditor _logicEditor;
    /// <summary>
    /// These arrays hold the items passed to SetState when the viewer was built.
    /// </summary>
    private LogicViewItem[] InputItems;
    private LogicViewItem[] FunctionItems;
    private LogicViewItemConnection[] ConnectionItems;
    
}
/// <summary>
/// Pairs a view item with the device parameter it was built from; the constructor finds sources and
/// destinations by comparing Parameter with ==.
/// </summary>
public class LogicViewItemMapping : NotifyPropertyChanged
{
    public LogicViewItem Item { get; set; }
    public ParameterAddress Parameter { get; set; }
    public LogicViewItemMapping(LogicViewItem item, ParameterAddress parameter)
    {
        this.Item = item;
        this.Parameter = parameter;
    }
}
public class SumInternalDeviceInputParameter
{
    public bool IsInverse { get; set; }
    public ParameterAddress InputParameter { get; set; }
    /// <summary>
    /// Copy assigns the same InputParameter reference, so both objects then point at one parameter.
    /// </summary>
    public void Copy(SumInternalDeviceInputParameter parameter)
    {
        IsInverse = parameter.IsInverse;
        InputParameter = parameter.InputParameter;
    }
}
public class SumInternalDeviceParameterAddress : ParameterAddress
{
    public virtual List<ParameterAddress> ListInternalParametes
    {
        get
        {
            // A new list is built on every read, holding the view model's addressing parameters
            // whose ParameterType equals this one's.
            return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterType).ToList();
        }
    }
    public SumInternalDeviceParameterAddress(String name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel viewModel) : base(name, parameterType, device, viewModel) { }
    /// <summary>
    /// Copy adds nothing beyond the base class copy.
    /// </summary>
    public override void Copy(ParameterAddress parameter)
    {
        base.Copy(parameter);
    }
}

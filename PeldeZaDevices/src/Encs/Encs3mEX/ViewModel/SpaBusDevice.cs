/*
 * Models a SPA-bus polled device whose configuration is an ordered list of requests of three kinds
 * (Ts, DoubleTs, Ti). The commands built in the constructor back a context menu that adds or
 * removes requests. Each change renumbers the requests by position, rebuilds the flattened
 * Parameters collection through UpdateParameters and refreshes the commands' enabled state.
 * Parameters must already hold the TsOprosa entry before UpdateParameters runs, because every
 * rebuild carries that entry over and puts it last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class SpaBusDevice : Device
    {
        /// <summary>
        /// Snapshot of the selected requests taken by the last removal, kept in RequestList order.
        /// </summary>
        private List<SpaBusRequest> _removeRequestList;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.SpaBus;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.SPABus;

        public override Visibility EnableSynchVisibility => Visibility.Visible;
        public override Visibility SpaBusSettingsVisibility => Visibility.Visible;
        public override bool IsHasGroups => false;
        public System.Collections.ObjectModel.ObservableCollection<SpaBusRequest> RequestList { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }

        public override Visibility noteFieldVisibility => Visibility.Visible;

        public string NoteField => PeldeZa.Properties.Localization.SpaBusType2Note;
        /// <summary>
        /// The order here matters: the commands must exist before the menu items that wrap them,
        /// and Parameters must be seeded with the TsOprosa entry before UpdateParameters, which
        /// looks that entry up with First().
        /// </summary>
        public SpaBusDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            RequestList = new System.Collections.ObjectModel.ObservableCollection<SpaBusRequest>();
            // Each add command gives the new request RequestList.Count as its index, which is the
            // position it takes when appended.
            AddRequestTsCommand = new EnsCommon.DelegateCommand(
                a => AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.Ts, this, viewModel)),
                p => CanAddRequestTs());
            AddRequestDoubleTsCommand = new EnsCommon.DelegateCommand(
                a => AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.DoubleTs, this, viewModel)),
                p => CanAddRequestTs());
            AddRequestTiCommand = new EnsCommon.DelegateCommand(
                a => AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.Ti, this, viewModel)),
                p => CanAddRequestTi());
            RemoveRequestCommand = new EnsCommon.DelegateCommand(a => RemoveRequestFunction(), p => CanRemoveRequestDevices());
            RequestContextMenuItems = new System.Collections.ObjectModel.ObservableCollection<ContextMenuItem>();
            // Builds an "Add" submenu with Ts, DoubleTs and Ti entries, then a sibling "Remove"
            // entry.
            var _addContextMenuItem = new ContextMenuItem(PeldeZa.Properties.Localization.Add);
            _addContextMenuItem.Items.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Ts, AddRequestTsCommand));
            _addContextMenuItem.Items.Add(new ContextMenuItem(PeldeZa.Properties.Localization.DoubleTs, AddRequestDoubleTsCommand));
            _addContextMenuItem.Items.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Ti, AddRequestTiCommand));
            RequestContextMenuItems.Add(_addContextMenuItem);
            RequestContextMenuItems.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Remove, RemoveRequestCommand));
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(PeldeZa.Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            UpdateParameters();
            Init();
        }
        /// <summary>
        /// Forces the UI to re-query CanExecute after the request list changes, so the 64-parameter
        /// limits and the Remove entry are re-evaluated.
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestDoubleTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }
        public EnsCommon.DelegateCommand AddRequestTsCommand { get; set; }
        public EnsCommon.DelegateCommand AddRequestDoubleTsCommand { get; set; }
        public EnsCommon.DelegateCommand AddRequestTiCommand { get; set; }

        /// <summary>
        /// Ts and DoubleTs requests share one limit: adding is allowed while their combined
        /// parameter count is below 64. The limit is checked before adding, not against the request
        /// being added.
        /// </summary>
        public bool CanAddRequestTs()
        {
            return RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts || x.Type == SpaBusRequestTypeEnum.DoubleTs).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }

        /// <summary>
        /// Ti requests have their own separate limit of fewer than 64 parameters.
        /// </summary>
        public bool CanAddRequestTi()
        {
            return RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }
        /// <summary>
        /// After appending, every request is renumbered to its position so that indices stay
        /// contiguous from 0.
        /// </summary>
        private void AddRequestFunction(SpaBusRequest request)
        {
            RequestList.Add(request);
            foreach (var r in RequestList)
            {
                r.SetIndex(RequestList.IndexOf(r));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        public EnsCommon.DelegateCommand RemoveRequestCommand { get; set; }

        private bool CanRemoveRequestDevices()
        {
            return RequestList.Count >= 1;
        }
        /// <summary>
        /// Keeps only the given requests that are in RequestList, ordered as in RequestList rather
        /// than in selection order.
        /// </summary>
        private List<SpaBusRequest> SortSelectRequestList(List<SpaBusRequest> requestTsList)
        {
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }
        /// <summary>
        /// The command's sender is expected to be the list of selected requests; with no sender,
        /// nothing is removed. The loop removes from RequestList while iterating a separate list.
        /// Afterwards the survivors are renumbered, so removing index 1 of three requests leaves
        /// indices 0 and 1.
        /// </summary>
        private void RemoveRequestFunction()
        {
            System.Collections.IList list = (System.Collections.IList)RemoveRequestCommand.sender;
            if (list == null)
            {
                return;
            }
            _removeRequestList = SortSelectRequestList(list.Cast<SpaBusRequest>().ToList());
            foreach (var device in _removeRequestList)
            {
                RequestList.Remove(device);
            }
            foreach (var r in RequestList)
            {
                r.SetIndex(RequestList.IndexOf(r));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(DisableTsOprosaCommentVisibility));
            OnPropertyChanged("NumTuVisibility");
        }
        /// <summary>
        /// Throws InvalidCastException if the source is not a SpaBusDevice. Each copied request
        /// takes its index from its position in the source list and is appended to this device's
        /// existing requests.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            SpaBusDevice spaBusDevice = (SpaBusDevice)device;
            foreach (var item in spaBusDevice.RequestList)
            {
                var request = new SpaBusRequest(spaBusDevice.RequestList.IndexOf(item), item.Type, this, _viewModel);
                request.Copy(item);
                RequestList.Add(request);
            }

            UpdateParameters();

        }
        public override void CopySpecific(Device device)
        {
            SpaBusDevice spaBusDevice = (SpaBusDevice)device;
        }
        /// <summary>
        /// Rebuilds Parameters from the requests grouped by kind: all Ts parameters, then DoubleTs,
        /// then Ti, with the preserved TsOprosa entry appended last. First() throws if that entry
        /// is missing.
        /// </summary>
        public override void UpdateParameters()
        {
            var tsOprosaParameter = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).First();
            Parameters.Clear();
            List<ParameterAddress> _parameterTS = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            List<ParameterAddress> _parameterDoubleTS = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.DoubleTs).SelectMany(x => x.ParametersList).ToList();
            List<ParameterAddress> _parameterTI = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            foreach (var item in _parameterTS)
            {
                Parameters.Add(item);
            }
            foreach (var item in _parameterDoubleTS)
            {
                Parameters.Add(item);
            }
            foreach (var item in _parameterTI)
            {
                Parameters.Add(item);
            }
            Parameters.Add(tsOprosaParameter);
            // Init runs on the rebuilt list, and the Ts and Ti visibility bindings are refreshed
            // because the available parameter kinds may have changed.
            Init();
            OnPropertyChanged(nameof(TsVisibility));
            OnPropertyChanged(nameof(TiVisibility));
        }
    }
}

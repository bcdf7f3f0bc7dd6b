/*
 * Models a SPA-bus polled device whose parameters come from an ordered list of requests, each of
 * type Ts, DoubleTs or Ti. Context-menu commands add or remove requests. After each change the
 * requests are renumbered by position, the device's Parameters collection is rebuilt from the
 * requests' own parameter lists, and the command enable states are re-evaluated. A single TsOprosa
 * parameter, created in the constructor, is carried through every rebuild and kept last.
 * SpaBusRequest calls back into UpdateParameters and UpdateRequestContextMenu when its answer
 * count changes.
 */
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SpaBusDevice : Device
    {
        /// <summary>
        /// Holds the requests chosen by the last remove, in RequestList order.
        /// </summary>
        List<SpaBusRequest> _removeRequestList;
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.SpaBus; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.SPABus; } }
        public override System.Windows.Visibility EnableSynchVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }
        public override System.Windows.Visibility SpaBusSettingsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }
        public override bool IsHasGroups
        {
            get
            {
                return false;
            }
        }
        public ObservableCollection<SpaBusRequest> RequestList { get; set; }

        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }

        public override Visibility noteFieldVisibility => Visibility.Visible;
        public string NoteField => Properties.Localization.SpaBusType2Note;

        public SpaBusDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // RequestList must exist before the commands are built, since each new request takes
            // its current Count as its zero-based index.
            RequestList = new ObservableCollection<SpaBusRequest>();

            AddRequestTsCommand = new DelegateCommand(o => AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.Ts, this, viewModel)), p => CanAddRequestTs());
            AddRequestDoubleTsCommand = new DelegateCommand(o => AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.DoubleTs, this, viewModel)), p => CanAddRequestTs());
            AddRequestTiCommand = new DelegateCommand(o => AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.Ti, this, viewModel)), p => CanAddRequestTi());
            RemoveRequestCommand = new DelegateCommand(o => RemoveRequestFunction(), p => CanRemoveRequestDevices());

            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();

            ContextMenuItem addRequestContextMenuItem = new ContextMenuItem(Properties.Localization.Add);
            addRequestContextMenuItem.Items.Add(new ContextMenuItem(Properties.Localization.Ts, AddRequestTsCommand));
            addRequestContextMenuItem.Items.Add(new ContextMenuItem(Properties.Localization.DoubleTs, AddRequestDoubleTsCommand));
            addRequestContextMenuItem.Items.Add(new ContextMenuItem(Properties.Localization.Ti, AddRequestTiCommand));
            RequestContextMenuItems.Add(addRequestContextMenuItem);

            RequestContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Remove, RemoveRequestCommand));

            // Starts with only the TsOprosa parameter; UpdateParameters looks it up with First and
            // would throw if it were missing.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            UpdateParameters();
            Init();
        }
        /// <summary>
        /// Makes the bound menu items re-query their enable state; call this after any change to
        /// the request list or to a request's answer count.
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestDoubleTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }
        public DelegateCommand AddRequestTsCommand { get; set; }
        public DelegateCommand AddRequestDoubleTsCommand { get; set; }
        public DelegateCommand AddRequestTiCommand { get; set; }
        /// <summary>
        /// Ts and DoubleTs answers share one limit. Adding is allowed while their combined
        /// parameter count across all requests is under 64, so 40 Ts plus 24 DoubleTs parameters
        /// blocks both commands.
        /// </summary>
        public bool CanAddRequestTs()
        {
            List<ParameterAddress> tsList = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts || x.Type == SpaBusRequestTypeEnum.DoubleTs).SelectMany(x => x.ParametersList).ToList();
            return tsList.Count < 64;
        }
        /// <summary>
        /// Ti answers have their own separate limit of 64 parameters.
        /// </summary>
        public bool CanAddRequestTi()
        {
            List<ParameterAddress> tiList = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            return tiList.Count < 64;
        }
        /// <summary>
        /// Reassigns every index from list position so the numbers stay contiguous, then rebuilds
        /// the parameters and refreshes the menu.
        /// </summary>
        void AddRequestFunction(SpaBusRequest request)
        {
            RequestList.Add(request);
            foreach (var request2 in RequestList)
            {
                request2.SetIndex(RequestList.IndexOf(request2));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        public DelegateCommand RemoveRequestCommand { get; set; }
        /// <summary>
        /// Remove is offered whenever at least one request exists; the actual selection is checked
        /// when the command runs.
        /// </summary>
        bool CanRemoveRequestDevices()
        {
            return RequestList.Count >= 1;
        }
        /// <summary>
        /// Keeps only requests that are in RequestList, in RequestList order rather than selection
        /// order, and drops anything that is not there.
        /// </summary>
        List<SpaBusRequest> SortSelectRequestList(List<SpaBusRequest> requestTsList)
        {
            List<SpaBusRequest> tempRequestList = RequestList.Where(d => requestTsList.Contains(d)).ToList();

            return tempRequestList;
        }
        void RemoveRequestFunction()
        {
            // The command's sender carries the selected items as a list; with no list, nothing is
            // removed.
            System.Collections.IList requestTsList = (System.Collections.IList)RemoveRequestCommand.sender;

            if (requestTsList == null) return;

            _removeRequestList = SortSelectRequestList(requestTsList.Cast<SpaBusRequest>().ToList());

            foreach (SpaBusRequest request in _removeRequestList)
            {
                RequestList.Remove(request);
            }
            // Renumbering after removal closes the gaps, so removing the second of three requests
            // turns indices 1, 2, 3 into 1, 2.
            foreach (var request in RequestList)
            {
                request.SetIndex(RequestList.IndexOf(request));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        public override void UpdateVersion()
        {
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
        }
        /// <summary>
        /// Appends copies of the source device's requests after any requests already present,
        /// keeping each one's source position, type, answer count and request text, then rebuilds
        /// parameters. The cast throws InvalidCastException if the source is not a SpaBusDevice.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            var tempDevice = (SpaBusDevice)device;

            foreach (var request in tempDevice.RequestList)
            {
                var tempRequest = new SpaBusRequest(tempDevice.RequestList.IndexOf(request), request.Type, this, _viewModel);
                tempRequest.Copy(request);
                RequestList.Add(tempRequest);
            }

            UpdateParameters();
        }
        public override void CopySpecific(Device device)
        {
            var tempDevice = (SpaBusDevice)device;
        }
        /// <summary>
        /// Rebuilds Parameters grouped by type rather than by request order: all Ts answers, then
        /// all DoubleTs, then all Ti, and finally the saved TsOprosa entry. For example, requests
        /// Ti(2), Ts(1), DoubleTs(1) yield Ts, DoubleTs, Ti, Ti, TsOprosa.
        /// </summary>
        public override void UpdateParameters()
        {
            // Captured before Clear so the same instance can be re-added at the end.
            ParameterAddress TsOprosa = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa).First();

            Parameters.Clear();

            List<ParameterAddress> Ts = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            List<ParameterAddress> DoubleTs = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.DoubleTs).SelectMany(x => x.ParametersList).ToList();
            List<ParameterAddress> Ti = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();

            foreach (ParameterAddress tsRequestAnswer in Ts)
            {
                Parameters.Add(tsRequestAnswer);
            }

            foreach (ParameterAddress doubleTsRequestAnswer in DoubleTs)
            {
                Parameters.Add(doubleTsRequestAnswer);
            }

            foreach (ParameterAddress tiRequestAnswer in Ti)
            {
                Parameters.Add(tiRequestAnswer);
            }


            Parameters.Add(TsOprosa);

            // Init is called on the fully rebuilt list, after TsOprosa has been put back.
            Init();

            OnPropertyChanged("TsVisibility");
            OnPropertyChanged("TiVisibility");
        }
    }
}

/*
 * Describes a SPA-bus device whose parameters come from a user-edited list of requests of kind Ts,
 * DoubleTs or Ti. Context-menu commands add or remove requests. After each change the requests are
 * renumbered by position and UpdateParameters rebuilds Parameters from the requests' parameter
 * lists, with the polling-state Ts parameter always moved to the end. Adding is blocked once 64
 * Ts/DoubleTs parameters, or 64 Ti parameters, are present.
 */
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SpaBusDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.SpaBus;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.SPABus;
        public override Visibility EnableSynchVisibility => Visibility.Visible;
        public override Visibility SpaBusSettingsVisibility => Visibility.Visible;
        public override bool IsHasGroups => false;
        public ObservableCollection<SpaBusRequest> RequestList { get; set; }
        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }
        public override Visibility noteFieldVisibility => Visibility.Visible;
        public string NoteField => Localization.SpaBusNote;

        public SpaBusDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // RequestList must exist before the command lambdas and UpdateParameters use it. The
            // commands must exist before the menu items that wrap them.
            RequestList = new ObservableCollection<SpaBusRequest>();
            AddRequestTsCommand = new DelegateCommand(a => { AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.Ts, this, viewModel)); }, p => CanAddRequestTs());
            AddRequestDoubleTsCommand = new DelegateCommand(a => { AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.DoubleTs, this, viewModel)); }, p => CanAddRequestTs());
            AddRequestTiCommand = new DelegateCommand(a => { AddRequestFunction(new SpaBusRequest(RequestList.Count, SpaBusRequestTypeEnum.Ti, this, viewModel)); }, p => CanAddRequestTi());
            RemoveRequestCommand = new DelegateCommand(a => { RemoveRequestFunction(); }, p => CanRemoveRequestDevices());

            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            var addMenu = new ContextMenuItem(Localization.Add);
            addMenu.Items.Add(new ContextMenuItem(Localization.Ts, AddRequestTsCommand));
            addMenu.Items.Add(new ContextMenuItem(Localization.DoubleTs, AddRequestDoubleTsCommand));
            addMenu.Items.Add(new ContextMenuItem(Localization.Ti, AddRequestTiCommand));
            RequestContextMenuItems.Add(addMenu);
            RequestContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveRequestCommand));

            // Seeds the polling-state parameter, because UpdateParameters looks it up with First
            // and throws if it is missing.
            Parameters = new ObservableCollection<ParameterAddress>{
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            UpdateParameters();
            Init();
        }

        /// <summary>
        /// Command enablement depends on request and parameter counts, so it is re-queried after
        /// every add or remove.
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

        public bool CanAddRequestTs()
        {
            // Ts and DoubleTs parameters share one budget: with 40 Ts and 23 DoubleTs parameters
            // (63 in all) adding is still enabled, and at 64 it is not.
            return RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts || x.Type == SpaBusRequestTypeEnum.DoubleTs).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }

        public bool CanAddRequestTi()
        {
            return RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }

        private void AddRequestFunction(SpaBusRequest request)
        {
            RequestList.Add(request);
            // обновляем индексы
            foreach (var device in RequestList)
            {
                // Renumbers every request to its list position, so indices stay 0..n-1 after the
                // append.
                device.SetIndex(RequestList.IndexOf(device));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }

        /// <summary>
        /// удаление запроса(ов)
        /// </summary>
        public DelegateCommand RemoveRequestCommand { get; set; }

        private bool CanRemoveRequestDevices()
        {
            return RequestList.Count >= 1;
        }

        private List<SpaBusRequest> SortSelectRequestList(List<SpaBusRequest> requestTsList)
        {
            // Keeps the selected requests in RequestList order and drops any selected object that
            // is not in the list.
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }

        private List<SpaBusRequest> _removeRequestList;
        private void RemoveRequestFunction()
        {
            // The command's sender is read as the list of selected requests. A null sender makes
            // removal do nothing.
            var items = (IList)RemoveRequestCommand.sender;
            if (items == null) return;
            _removeRequestList = SortSelectRequestList(items.Cast<SpaBusRequest>().ToList());

            foreach (var request in _removeRequestList)
            {
                RequestList.Remove(request);
            }
            // обновляем индексы
            foreach (var request in RequestList)
            {
                // Closes the gaps left by removal: removing B from [A, B, C] leaves A at 0 and C
                // at 1.
                request.SetIndex(RequestList.IndexOf(request));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        #region Versions


        public override void UpdateVersion()
        {
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
        }
        public override void CopyNumParameters(Device device)
        {
            var itemFrom = (SpaBusDevice)device;
            foreach (var itemRequest in itemFrom.RequestList)
            {
                // Each copy takes its index from its position in the source and is appended to
                // whatever RequestList already holds.
                var newRequestTi = new SpaBusRequest(itemFrom.RequestList.IndexOf(itemRequest), itemRequest.Type, this, _viewModel);
                newRequestTi.Copy(itemRequest);
                RequestList.Add(newRequestTi);

            }
            UpdateParameters();
        }

        public override void CopySpecific(Device device)
        {
            var itemFrom = (SpaBusDevice)device;
        }

        #endregion

        public override void UpdateParameters()
        {
            // Taken before Clear so the same polling-state object can be re-added at the end.
            var tsOprosaParameters = Parameters.First(p => p.ParameterType == ParameterTypeEnum.TsOprosa);
            Parameters.Clear();

            // Parameters are grouped by request kind, not by request order: requests [Ti r0, Ts
            // r1] yield r1's Ts parameters, then r0's Ti parameters, then the polling-state
            // parameter. The parameter objects from each request are added as they are.
            var tsParametersList = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            var doubleTsParametersList = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.DoubleTs).SelectMany(x => x.ParametersList).ToList();
            var tiParametersList = RequestList.Where(x => x.Type == SpaBusRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();

            foreach (var tsParameters in tsParametersList)
                Parameters.Add(tsParameters);
            foreach (var doubleTsParameters in doubleTsParametersList)
                Parameters.Add(doubleTsParameters);
            foreach (var tiParameters in tiParametersList)
                Parameters.Add(tiParameters);
            Parameters.Add(tsOprosaParameters);
            Init();
            OnPropertyChanged("TsVisibility");
            OnPropertyChanged("TiVisibility");
        }
    }
}

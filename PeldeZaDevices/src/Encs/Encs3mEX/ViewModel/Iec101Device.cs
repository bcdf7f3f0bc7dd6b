/*
 * View model for a device polled over the IEC101 protocol. It decides which settings the UI shows
 * and holds the device's point lists in one of two modes. In Old mode the lists come from flat
 * start-address and count fields. In New mode they come from an ordered list of requests, and each
 * request owns its own parameters. Assigning Mode converts the data from one form to the other.
 * The request commands, UpdateParameters and the copy overrides rebuild the device's Parameters
 * collection from the requests, so that collection always follows the request list.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Device subclass whose overrides turn on the IEC101-specific settings and keep Parameters,
    /// RequestList and the Num counts in step.
    /// </summary>
    public class Iec101Device : Device
    {
        #region Device

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Iec101Ied; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.IEC101; }
        }

        public override bool IsTcpAvailable
        {
            get { return true; }
        }

        public override Visibility Iec101SettingsVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// The receive timeout is hidden when the port is TCP and shown for any other port.
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility
        {
            get
            {
                if (IsTcpPort)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public override Visibility EnableSynchVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility IpVisibility
        {
            get { return Encs3mEXFeatures.DeviceIpVisibility(_viewModel, this); }
        }

        public override Visibility Enable101Visibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// This getter and the five like it below return Visible only in Old mode. In New mode,
        /// start addresses and counts live on each Iec101Request instead.
        /// </summary>
        public override Visibility StartAdrTsVisibility
        {
            get
            {
                if (Mode == (byte)Iec101ModeEnum.Old)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public override Visibility StartAdrTsOprosaVisibility
        {
            get
            {
                if (Mode == (byte)Iec101ModeEnum.Old)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public override Visibility StartAdrTiVisibility
        {
            get
            {
                if (Mode == (byte)Iec101ModeEnum.Old)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public override Visibility NumTsVisibility
        {
            get
            {
                if (Mode == (byte)Iec101ModeEnum.Old)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public override Visibility NumTsOprosaVisibility
        {
            get
            {
                if (Mode == (byte)Iec101ModeEnum.Old)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public override Visibility NumTiVisibility
        {
            get
            {
                if (Mode == (byte)Iec101ModeEnum.Old)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public override Visibility NumTuVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility AsduVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility AsduLenVisibility
        {
            get { return Encs3mEXFeatures.DeviceAsduLenVisibility(_viewModel, this); }
        }

        /// <summary>
        /// An Ethernet port using TCP shows an empty address. The setter still passes the value to
        /// the base, so a value written while it is shown empty is still stored.
        /// </summary>
        public override string DeviceAddressString
        {
            get
            {
                if (IsEthernetPort && IsTcpPort)
                    return string.Empty;
                return base.DeviceAddressString;
            }
            set { base.DeviceAddressString = value; }
        }

        public override string DeviceAddressHexString
        {
            get
            {
                if (IsEthernetPort && IsTcpPort)
                    return string.Empty;
                else
                    return base.DeviceAddressHexString;
            }
            set { base.DeviceAddressHexString = value; }
        }

        public override bool IsUnLimitedParameters
        {
            get { return true; }
        }

        public override bool IsHasGroups
        {
            get { return true; }
        }

        public override bool CanSetTuAddress
        {
            get { return true; }
        }

        public override bool TuAddressCommentAvailable
        {
            get
            {
                return true;
            }
        }

        public override string EnableSynchToolTip
        {
            get
            {
                return Localization.Device_Iec101_SynchronizeTime_Description;
            }
        }
        #endregion

        #region Mode

        /// <summary>
        /// True only in New mode. UpdateMode raises change notification for it so that bound views
        /// switch layout.
        /// </summary>
        public override bool Iec101NewViewSettingsAvailable
        {
            get { return Mode == (byte)Iec101ModeEnum.New; }
        }

        /// <summary>
        /// Whether the mode selector is offered depends only on the feature check against the
        /// owning view model.
        /// </summary>
        public override bool ModeAvailable
        {
            get { return Encs3mEXFeatures.Device_Iec101_ModeIsSupport(_viewModel); }
        }

        /// <summary>
        /// The constructor fills this with two labels, in the order old then new.
        /// </summary>
        public List<string> ModeList { get; set; }

        public string ModeDescription { get { return Localization.Mode; } }

        public string ModeToolTip { get { return ModeDescription; } }

        byte _mode;
        /// <summary>
        /// Every assignment, even one that repeats the current value, runs the full UpdateMode
        /// conversion. SetModeWithoutUpdate changes the value without converting anything.
        /// </summary>
        public byte Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                UpdateMode();
            }
        }

        /// <summary>
        /// Raises notifications for the mode-dependent properties, then converts data. Going to Old
        /// folds the requests back into flat fields and empties RequestList. Going to New builds
        /// requests from the current flat counts and start addresses, then rebuilds Parameters from
        /// them.
        /// </summary>
        public void UpdateMode()
        {
            OnPropertyChanged("Mode");
            OnPropertyChanged("Iec101NewViewSettingsAvailable");
            OnPropertyChanged("StartAdrTsVisibility");
            OnPropertyChanged("StartAdrTiVisibility");
            OnPropertyChanged("StartAdrTsOprosaVisibility");
            OnPropertyChanged("NumTsVisibility");
            OnPropertyChanged("NumTiVisibility");
            OnPropertyChanged("NumTsOprosaVisibility");
            if (Mode == (byte)Iec101ModeEnum.Old)
            {
                // Only the first request of each kind is read. With two Ts requests, the start
                // address of the second is not kept in any flat field.
                var requestTs = RequestList.Where(d => d.IsDI).FirstOrDefault();
                var requestTi = RequestList.Where(d => d.IsAI).FirstOrDefault();
                var requestTsState = RequestList.Where(d => d.IsDIstate).FirstOrDefault();
                if (requestTs != null)
                    StartAdrTs = requestTs.StartAddress;
                if (requestTi != null)
                    StartAdrTi = requestTi.StartAddress;
                if (requestTsState != null)
                    StartAdrTsOprosa = requestTsState.StartAddress;
                // Old mode clears the first two Password bytes.
                Password[0] = 0x00;
                Password[1] = 0x00;
                // Requests are dropped without touching the NumTs, NumTi or NumTsOprosa counts.
                // Each parameter's address name is then reset so it no longer shows request-based
                // addressing.
                RequestList.Clear();
                foreach (var p in Parameters)
                {
                    p.SetAddressName(null);
                    p.UpdateAddressName();
                }
            }
            else
            {
                // A request is created only for a kind with a non-zero count. For example, NumTs=8
                // and StartAdrTs=100 give one Ts request that starts at 100, has a count of 8 and
                // holds the 8 existing Ts parameters.
                if (NumTs > 0)
                {
                    var request = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, _viewModel);
                    request.StartAddress = StartAdrTs;
                    // The count is set without the UpdateParametersCount step that
                    // AddRequestFunction runs. The device's existing parameters of this type are
                    // added on the next line instead.
                    request.SetParametersCountWithoutUpdate(NumTs);
                    request.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts));
                    AddRequest(request);
                }
                if (NumTi > 0)
                {
                    var request = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, _viewModel);
                    request.StartAddress = StartAdrTi;
                    request.SetParametersCountWithoutUpdate(NumTi);
                    request.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti));
                    AddRequest(request);
                }
                if (NumTsOprosa > 0)
                {
                    var request = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, _viewModel);
                    request.StartAddress = StartAdrTsOprosa;
                    request.SetParametersCountWithoutUpdate(NumTsOprosa);
                    // Skip(1) leaves out the first TsOprosa parameter. That is the fixed entry the
                    // constructor creates, and UpdateParameters re-adds it on its own rather than
                    // through a request.
                    request.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.TsOprosa).Skip(1));
                    AddRequest(request);
                }
                // UpdateParameters rebuilds Parameters from the new requests and reassigns the
                // counts. After that, each request refreshes its parameter names.
                UpdateParameters();
                UpdateRequestContextMenu();
                foreach (var request in RequestList)
                {
                    request.UpdateParametersName();
                }
            }
        }

        /// <summary>
        /// Sets the mode with no notification and no conversion. Load, copy and version code use it
        /// when the request data is filled in separately.
        /// </summary>
        public void SetModeWithoutUpdate(byte mode)
        {
            _mode = mode;
        }

        #endregion

        #region UserProcessReset

        public override bool UserProcessResetAvailable
        {
            // Offered only when the feature check passes and the port is not TCP.
            get { return Encs3mEXFeatures.Device_Iec101_UserProcessResetIsSupport(_viewModel) && !IsTcpPort; }
        }

        public string UserProcessResetDescription
        {
            get { return string.Format(Localization.Device_Iec101_UserProcessReset); }
        }

        public string UserProcessResetToolTip
        {
            get { return string.Format(Localization.Device_Iec101_UserProcessReset_ToolTip); }
        }

        bool _userProcessReset;
        public bool UserProcessReset
        {
            get { return _userProcessReset; }
            set
            {
                _userProcessReset = value;
                OnPropertyChanged("UserProcessReset");
            }
        }
        
        #endregion

        #region N100Param

        public string Enable100GroupDescription
        {
            get { return Localization.GeneralInterrogation_ForSpecialGroup; }
        }

        public string Enable100GroupToolTip
        {
            get { return Localization.Device_GeneralInterrogation_ForSpecialGroup_Description; }
        }

        bool _enable100group;
        public bool Enable100Group
        {
            get { return _enable100group; }
            set
            {
                _enable100group = value;
                OnPropertyChanged("Enable100Group");
            }
        }

        public string Number100GroupDescription
        {
            get { return Localization.Group; }
        }

        public string Number100GroupToolTip
        {
            get { return Localization.Device_GeneralInterrogation_Group_Description; }
        }

        /// <summary>
        /// Defaults to group 1.
        /// </summary>
        byte _number100Group = 1;
        public byte Number100Group
        {
            get
            {
                return _number100Group;
            }
            // The value is clamped to the range 1 to 16. For example, 0 becomes 1 and 20 becomes
            // 16.
            set
            {
                _number100Group = value;
                _number100Group = _number100Group >= 1 ? _number100Group : (byte)1;
                _number100Group = _number100Group <= 16 ? _number100Group : (byte)16;
                UpdateNumber100Group();
            }
        }

        public string Number100GroupString
        {
            get { return Number100Group.ToString(); }
            set
            {
                // The current value is passed as the fallback argument. The result still goes
                // through the 1 to 16 clamp in the Number100Group setter, which already calls
                // UpdateNumber100Group once.
                Number100Group = InputValueValidator.ConvertToByteValid(value, Number100Group);
                UpdateNumber100Group();
            }
        }

        public void UpdateNumber100Group()
        {
            OnPropertyChanged("Number100Group");
            OnPropertyChanged("Number100GroupString");
            OnPropertyChanged("Enable100GroupDescription");
            OnPropertyChanged("Enable100GroupToolTip");
            OnPropertyChanged("Number100GroupDescription");
            OnPropertyChanged("Number100GroupToolTip");
        }

        #endregion

        #region NumTC
        /// <summary>
        /// The count is stored first. UpdateDynamicParameters is then given the stored count and
        /// the parameter type. UpdateParameters assigns this setter too, so the counts get
        /// resynchronised after each rebuild in New mode.
        /// </summary>
        public override ushort NumTs
        {
            get { return _numTC; }
            set
            {
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
            }
        }

        public override ushort NumTsOprosa
        {
            get { return _numTCoprosa; }
            set
            {
                SetNumTsOprosaWithoutUpdate(value);
                UpdateDynamicParameters(_numTCoprosa, ParameterTypeEnum.TsOprosa);
                OnPropertyChanged("NumTsOprosa");
                OnPropertyChanged("NumTsOprosaString");
            }
        }

        public override ushort NumTi
        {
            get { return _numTI; }
            set
            {
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                // TiVisibility also depends on the Ti count, so it is notified along with it.
                OnPropertyChanged("TiVisibility");
            }
        }

        /// <summary>
        /// Only the Tu count is capped here. A value of 3000 is stored as 2048.
        /// </summary>
        public override ushort NumTu
        {
            get { return _numTU; }
            set
            {
                if (value > 2048)
                    value = 2048;
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }
        #endregion

        #region GI
        /// <summary>
        /// Availability of the general interrogation switch depends only on the feature check
        /// against the owning view model.
        /// </summary>
        public override bool EnableGiIsAvailable
        {
            get { return Encs3mEXFeatures.Device_Iec101_DisableGiIsSupport(_viewModel); }
        }

        public string EnableGiDescription
        {
            get { return Localization.GeneralInterrogation; }
        }

        public string EnableGiToolTip
        {
            get { return Localization.Device_GeneralInterrogation_Description; }
        }

        bool _enableGI;
        public bool EnableGI
        {
            get { return _enableGI; }
            set
            {
                _enableGI = value;
                OnPropertyChanged("EnableGI");
            }
        }
        #endregion

        #region Request

        /// <summary>
        /// Used in New mode. Each request's index matches its position in this collection, because
        /// AddRequest and RemoveRequestFunction reassign every index.
        /// </summary>
        public ObservableCollection<Iec101Request> RequestList { get; set; }

        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }

        #endregion

        /// <summary>
        /// Wires up the request commands and the context menu. It then seeds Parameters with one
        /// TsOprosa entry named TsState, which is the fixed entry that UpdateMode skips and
        /// UpdateParameters keeps in place. Init runs after Parameters exists. General
        /// interrogation and process reset start enabled.
        /// </summary>
        public Iec101Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            RequestList = new ObservableCollection<Iec101Request>();
            // A new request gets RequestList.Count as its index, which places it at the end of the
            // list.
            AddRequestTsCommand = new EnsCommon.DelegateCommand((a) => AddRequestFunction(new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, viewModel)), (p) => CanAddRequestTs());
            AddRequestTiCommand = new EnsCommon.DelegateCommand((a) => AddRequestFunction(new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, viewModel)), (p) => CanAddRequestTi());
            AddRequestTsStateCommand = new EnsCommon.DelegateCommand((a) => AddRequestFunction(new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, viewModel)), (p) => CanAddRequestTsState());
            RemoveRequestCommand = new EnsCommon.DelegateCommand((a) => RemoveRequestFunction(), (p) => CanRemoveRequestDevices());

            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            var addMenu = new ContextMenuItem(Localization.Add);
            addMenu.Items.Add(new ContextMenuItem(Localization.Ts, AddRequestTsCommand));
            addMenu.Items.Add(new ContextMenuItem(Localization.Ti, AddRequestTiCommand));
            addMenu.Items.Add(new ContextMenuItem(Localization.TsState, AddRequestTsStateCommand));
            RequestContextMenuItems.Add(addMenu);
            RequestContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveRequestCommand));

            ModeList = new List<string>() { "old", "new" };
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            Init();
            EnableGI = true;
            UserProcessReset = true;
        }

        /// <summary>
        /// Chooses New mode when the feature is supported and Old otherwise. Nothing is converted.
        /// </summary>
        public override void SetLastVersion()
        {
            SetModeWithoutUpdate((byte)(Encs3mEXFeatures.Device_Iec101_ModeIsSupport(_viewModel) ? Iec101ModeEnum.New : Iec101ModeEnum.Old));
        }

        #region Request

        /// <summary>
        /// Re-evaluates CanExecute after the request list or the parameter totals change, so the
        /// menu entries enable and disable correctly.
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }

        public EnsCommon.DelegateCommand AddRequestTsCommand { get; set; }

        public EnsCommon.DelegateCommand AddRequestTiCommand { get; set; }

        public EnsCommon.DelegateCommand AddRequestTsStateCommand { get; set; }

        /// <summary>
        /// The limit applies to the total parameters across all Ts requests. A total of 4095 still
        /// allows another request. Ti allows up to 8192 and TsState up to 1024.
        /// </summary>
        public bool CanAddRequestTs()
        {
            return RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList().Count < 4096;
        }

        public bool CanAddRequestTi()
        {
            return RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList().Count < 8192;
        }

        public bool CanAddRequestTsState()
        {
            return RequestList.Where(x => x.Type == Iec101RequestTypeEnum.TsState).SelectMany(x => x.ParametersList).ToList().Count < 1024;
        }

        /// <summary>
        /// Appends the request, then sets every request's index to its position. Rebuilding
        /// Parameters is left to the caller.
        /// </summary>
        void AddRequest(Iec101Request request)
        {
            RequestList.Add(request);
            foreach (var req in RequestList)
            {
                req.SetIndex(RequestList.IndexOf(req));
            }
        }

        /// <summary>
        /// Used by the add commands. After appending, UpdateParametersCount lets the new request
        /// set up its own parameters, and then the device-wide Parameters collection is rebuilt.
        /// </summary>
        void AddRequestFunction(Iec101Request request)
        {
            AddRequest(request);
            request.UpdateParametersCount();
            UpdateParameters();
            UpdateRequestContextMenu();
        }

        #endregion

        #region Remove

        public EnsCommon.DelegateCommand RemoveRequestCommand { get; set; }

        bool CanRemoveRequestDevices()
        {
            // Remove is enabled whenever at least one request exists. The selection itself is only
            // checked when the command runs.
            return RequestList.Count >= 1;
        }

        List<Iec101Request> _removeRequestList;

        /// <summary>
        /// Returns the selected requests in RequestList order. Selected items that are not in
        /// RequestList are dropped.
        /// </summary>
        List<Iec101Request> SortSelectRequestList(List<Iec101Request> requestTsList)
        {
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }

        void RemoveRequestFunction()
        {
            // The command's sender carries the selected items from the view. When it is null,
            // nothing is removed.
            var items = (System.Collections.IList)RemoveRequestCommand.sender;
            if (items == null)
                return;
            _removeRequestList = SortSelectRequestList(items.Cast<Iec101Request>().ToList());
            foreach (var request in _removeRequestList)
            {
                RequestList.Remove(request);
            }
            // Indexes are reassigned after removal to close gaps. Removing the request at index 1
            // from three requests leaves indexes 0 and 1.
            foreach (var request in RequestList)
            {
                request.SetIndex(RequestList.IndexOf(request));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }

        #endregion

        #region Update

        /// <summary>
        /// Refreshes the version-dependent visibilities, then the port-dependent state through
        /// UpdatePort.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
            OnPropertyChanged("AsduVisibility");
            UpdatePort();
        }

        #endregion

        #region BrowseCopy

        /// <summary>
        /// The source is cast to Iec101Device. Flat Ts, TsOprosa and Ti counts are copied only when
        /// the source is in Old mode. The Tu count is always copied. Nothing is notified or rebuilt
        /// here.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            var iec101Device = (Iec101Device)device;
            if (iec101Device.Mode == (byte)Iec101ModeEnum.Old)
            {
                SetNumTsWithoutUpdate(device.NumTs);
                SetNumTsOprosaWithoutUpdate(device.NumTsOprosa);
                SetNumTiWithoutUpdate(device.NumTi);
            }
            
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// Copies the group, reset and interrogation settings through their setters, then the
        /// source's mode without conversion. In New mode, each source request is recreated here by
        /// kind, copied, and appended after any existing requests before Parameters is rebuilt.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var iec101Device = (Iec101Device)device;
            Enable100Group = iec101Device.Enable100Group;
            Number100Group = iec101Device.Number100Group;
            UserProcessReset = iec101Device.UserProcessReset;
            EnableGI = iec101Device.EnableGI;

            SetModeWithoutUpdate(iec101Device.Mode);
            if (Mode == (byte)Iec101ModeEnum.New)
            {
                foreach (var request in iec101Device.RequestList)
                {
                    if (request.IsDI)
                    {
                        var newTsRequest = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, _viewModel);
                        newTsRequest.Copy(request);
                        AddRequest(newTsRequest);
                    }
                    if (request.IsAI)
                    {
                        var newTiRequest = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, _viewModel);
                        newTiRequest.Copy(request);
                        AddRequest(newTiRequest);
                    }
                    if (request.IsDIstate)
                    {
                        var newTsStateRequest = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, _viewModel);
                        newTsStateRequest.Copy(request);
                        AddRequest(newTsStateRequest);
                    }
                }
                UpdateParameters();
                UpdateRequestContextMenu();
            }
        }

        /// <summary>
        /// In Old mode the base class handles the rebuild. In New mode, Parameters is rebuilt in
        /// this order: Ts, then Ti, then every other parameter type, then the fixed TsOprosa entry,
        /// then the TsState request parameters. For example, Ts requests with 8 and 4 parameters
        /// and one Ti request with 16 give NumTs=12, NumTi=16.
        /// </summary>
        public override void UpdateParameters()
        {
            if (Mode == (byte)Iec101ModeEnum.Old)
            {
                base.UpdateParameters();
                return;
            }

            // The non-request parameters and the fixed TsOprosa entry are captured before Clear,
            // because Clear empties the collection they come from.
            var parametersTu = Parameters.Where(x => x.ParameterType != ParameterTypeEnum.Ts && x.ParameterType != ParameterTypeEnum.Ti && x.ParameterType != ParameterTypeEnum.TsOprosa).ToList();
            var parameterTsOpr = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.TsOprosa).FirstOrDefault();
            Parameters.Clear();
            var parametersTs = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            var parametersTi = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            var parametersTsState = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.TsState).SelectMany(x => x.ParametersList).ToList();

            foreach (var p in parametersTs)
            {
                Parameters.Add(p);
            }

            foreach (var p in parametersTi)
            {
                Parameters.Add(p);
            }

            foreach (var p in parametersTu)
            {
                Parameters.Add(p);
            }
            // The fixed TsOprosa entry is placed directly ahead of the TsState request parameters.
            Parameters.Add(parameterTsOpr);
            foreach (var p in parametersTsState)
            {
                Parameters.Add(p);
            }
            // Init runs on the rebuilt collection. The counts are then assigned through their
            // public setters, which also call UpdateDynamicParameters and notify the UI.
            Init();
            NumTs = (ushort)parametersTs.Count;
            NumTi = (ushort)parametersTi.Count;
            NumTsOprosa = (ushort)parametersTsState.Count;
            OnPropertyChanged("TsVisibility");
            OnPropertyChanged("TiVisibility");
        }
        #endregion
    }
}

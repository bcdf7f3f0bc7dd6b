/*
 * View model for one device polled over the IEC 101 protocol in the Encs3mV2 configuration. Most
 * members are read-only flags that tell bound views which settings to show, and many depend on the
 * port type or on Encs3mV2Features checks against the shared view model. Mode picks between two
 * parameter layouts: at 0 the device has start addresses and counts per signal type, and at 0x01
 * it has an ordered list of requests, each owning its own parameters. Assigning Mode runs
 * UpdateMode, which converts one layout into the other. In mode 0x01, any change to RequestList is
 * followed by UpdateParameters, which rebuilds the flat Parameters list and its counts from the
 * requests.
 */
using PeldeZa.Devices.Common;
using PeldeZa.Encs.Common;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// A Device subclass. Overrides fix the device type and protocol and adapt parameter handling
    /// to the two layouts chosen by Mode.
    /// </summary>
    public class Iec101Device : Device
    {
        /// <summary>
        /// Layout selector: 0 means start addresses and counts, 0x01 means the request list.
        /// SetModeWithoutUpdate writes this field directly so that no layout conversion runs.
        /// </summary>
        private byte _mode;
        private bool _userProcessReset;
        private bool _enable100group;
        private bool _enableGI;

        #region Свойства

        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.Iec101Ied;
            }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.IEC101;
            }
        }

        public override bool IsTcpAvailable
        {
            get
            {
                return true;
            }
        }

        public override Visibility Iec101SettingsVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// The receive timeout is shown only when the port is not TCP.
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility
        {
            get { return IsTcpPort ? Visibility.Collapsed : Visibility.Visible; }
        }

        public override Visibility EnableSynchVisibility
        {
            get
            {
                return Encs3mV2Features.DeviceDisableSynchVisibility(_viewModel);
            }
        }

        public override Visibility IpVisibility
        {
            get
            {
                return Encs3mV2Features.DeviceIpVisibility(_viewModel, this);
            }
        }

        public override Visibility Enable101Visibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// This and the other start address and count visibilities below are visible only at Mode
        /// 0. At 0x01 the same values come from the requests, and any other Mode value hides them
        /// too.
        /// </summary>
        public override Visibility StartAdrTsVisibility
        {
            get { return Mode == 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public override Visibility StartAdrTsOprosaVisibility
        {
            get { return Mode == 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public override Visibility StartAdrTiVisibility
        {
            get { return Mode == 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public override Visibility StartAdrTuVisibility
        {
            get
            {
                return Encs3mV2Features.DeviceStartAdrTuVisibility(_viewModel);
            }
        }

        public override Visibility NumTsVisibility
        {
            get { return Mode == 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public override Visibility NumTsOprosaVisibility
        {
            get { return Mode == 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public override Visibility NumTiVisibility
        {
            get { return Mode == 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The telecontrol count stays visible in both modes because requests never carry Tu
        /// parameters.
        /// </summary>
        public override Visibility NumTuVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility AsduVisibility
        {
            get
            {
                return Encs3mV2Features.DeviceAsduVisibility(_viewModel);
            }
        }

        public override Visibility AsduLenVisibility
        {
            get
            {
                return Encs3mV2Features.DeviceAsduLenVisibility(_viewModel, this);
            }
        }

        /// <summary>
        /// Blank while the port is Ethernet with TCP. The setter still passes the value to the
        /// base, so it shows again once the port changes.
        /// </summary>
        public override string DeviceAddressString
        {
            get { return IsEthernetPort && IsTcpPort ? "" : base.DeviceAddressString; }
            set { 
                base.DeviceAddressString = value;
            }
        }

        public override string DeviceAddressHexString
        {
            get { return IsEthernetPort && IsTcpPort ? "" : base.DeviceAddressHexString; }
            set
            {
                base.DeviceAddressHexString = value;
            }
        }

        public override bool IsUnLimitedParameters
        {
            get { return true; }
        }

        public override bool IsHasGroups
        {
            get
            {
                return Encs3mV2Features.Iec101DeviceIsHasGroups(_viewModel);
            }
        }
        public override bool CanSetTuAddress
        {
            get { return true; }
        }

        public override bool TuAddressCommentAvailable
        {
            get { return true; }
        }

        public override string EnableSynchToolTip
        {
            get
            {
                return PeldeZa.Properties.Localization.Device_Iec101_SynchronizeTime_Description;
            }
        }

        /// <summary>
        /// True only for Mode 0x01, so the request-based settings and the mode 0 fields are never
        /// shown together.
        /// </summary>
        public override bool Iec101NewViewSettingsAvailable
        {
            get
            {
                return Mode == 0x01;
            }
        }

        public override bool ModeAvailable
        {
            get
            {
                return Encs3mV2Features.Device_Iec101_ModeIsSupport(_viewModel);
            }
        }

        public string ModeDescription
        {
            get
            {
                return PeldeZa.Properties.Localization.Mode;
            }
        }

        public string ModeToolTip
        {
            get { return ModeDescription; }
        }

        public List<string> ModeList
        {
            get;
            set;
        }

        /// <summary>
        /// There is no equality check: every assignment runs UpdateMode and its conversion. Use
        /// SetModeWithoutUpdate when only the stored value must change.
        /// </summary>
        public byte Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
                UpdateMode();
            }
        }

        /// <summary>
        /// Raises change notifications for every mode-dependent property, then converts the layout.
        /// Going to 0, it keeps only the first request of each kind as the flat start address.
        /// Going to 0x01, it builds up to three requests from the current counts and start
        /// addresses.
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

            if (Mode == 0)
            {
                // FirstOrDefault gives null when no request of that kind exists, and the matching
                // start address then keeps its old value.
                Iec101Request rStart = RequestList.Where(x => x.IsDI).FirstOrDefault();
                Iec101Request aStart = RequestList.Where(x => x.IsAI).FirstOrDefault();
                Iec101Request diStart = RequestList.Where(x => x.IsDIstate).FirstOrDefault();
                if (rStart != null) StartAdrTs = rStart.StartAddress;
                if (aStart != null) StartAdrTi = aStart.StartAddress;
                if (diStart != null) StartAdrTsOprosa = diStart.StartAddress;
                Password[0] = 0;
                Password[1] = 0;
                RequestList.Clear();
                foreach (ParameterAddress item in Parameters)
                {
                    // Clears the name given while the parameter belonged to a request, so
                    // UpdateAddressName recomputes it for the flat layout.
                    item.SetAddressName(null);
                    item.UpdateAddressName();
                }
            }
            else
            {
                // A request is built only for a nonzero count. For example, NumTs = 0 and NumTi =
                // 5 yield a single Ti request.
                if (NumTs > 0)
                {
                    // RequestList.Count is only a provisional index, because AddRequest renumbers
                    // every request after appending.
                    Iec101Request rStart = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, _viewModel);
                    rStart.StartAddress = StartAdrTs;
                    rStart.SetParametersCountWithoutUpdate(NumTs);
                    // The device's existing Ts parameters become this request's list, so they are
                    // reused rather than created again.
                    rStart.ParametersList.AddRange(Parameters.Where(x=>x.ParameterType == ParameterTypeEnum.Ts));
                    AddRequest(rStart);
                }
                if (NumTi > 0)
                {
                    Iec101Request aStart = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, _viewModel);
                    aStart.StartAddress = StartAdrTi;
                    aStart.SetParametersCountWithoutUpdate(NumTi);
                    aStart.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti));
                    AddRequest(aStart);
                }
                if (NumTsOprosa > 0)
                {
                    Iec101Request diStart = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, _viewModel);
                    diStart.StartAddress = StartAdrTsOprosa;
                    diStart.SetParametersCountWithoutUpdate(NumTsOprosa);
                    // Skip(1) leaves the first TsOprosa parameter, the state signal, on the
                    // device. For example, with NumTsOprosa = 3 the list holds four TsOprosa
                    // entries and the request takes the last three.
                    diStart.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.TsOprosa).Skip(1));
                    AddRequest(diStart);
                }

                // Rebuilds Parameters from the new requests and resets the counts through their
                // setters.
                UpdateParameters();
                UpdateRequestContextMenu();

                foreach (Iec101Request item in RequestList)
                {
                    // Runs after UpdateParameters so that names follow the final request indices.
                    item.UpdateParametersName();
                }
            }
        }

        public void SetModeWithoutUpdate(byte mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// Offered only when the configuration supports it and the port is not TCP.
        /// </summary>
        public override bool UserProcessResetAvailable
        {
            get { return Encs3mV2Features.Device_Iec101_UserProcessResetIsSupport(_viewModel) && !IsTcpPort; }
        }

        public string UserProcessResetDescription
        {
            get { return String.Format(PeldeZa.Properties.Localization.Device_Iec101_UserProcessReset); }
        }

        public string UserProcessResetToolTip
        {
            get { return String.Format(PeldeZa.Properties.Localization.Device_Iec101_UserProcessReset_ToolTip); }
        }

        public bool UserProcessReset
        {
            get
            {
                return _userProcessReset;
            }
            set
            {
                _userProcessReset = value;
                OnPropertyChanged("UserProcessReset");
            }
        }

        public string Enable100GroupDescription
        {
            get { return PeldeZa.Properties.Localization.GeneralInterrogation_ForSpecialGroup; }
        }

        public string Enable100GroupToolTip
        {
            get { return PeldeZa.Properties.Localization.Device_GeneralInterrogation_ForSpecialGroup_Description; }
        }

        public bool Enable100Group
        {
            get
            { 
                return _enable100group; 
            }
            set
            {
                _enable100group = value;
                OnPropertyChanged("Enable100Group");
            }
        }

        /// <summary>
        /// Group number for the special-group interrogation. It starts at 1, and its setter keeps
        /// it within 1 to 16.
        /// </summary>
        byte _number100Group = 0x01;

        public string Number100GroupDescription
        {
            get { return PeldeZa.Properties.Localization.Group; }
        }

        public string Number100GroupToolTip
        {
            get { return PeldeZa.Properties.Localization.Device_GeneralInterrogation_Group_Description; }
        }

        /// <summary>
        /// The setter clamps its input: 0 becomes 1 and 20 becomes 16. UpdateNumber100Group then
        /// notifies both the numeric and the text forms.
        /// </summary>
        public byte Number100Group
        {
            get
            {
                return _number100Group;
            }
            set
            {
                _number100Group = value;
                _number100Group = (byte)(_number100Group >= 1 ? _number100Group : 1);
                _number100Group = (byte)(_number100Group <= 16 ? _number100Group : 16);
                UpdateNumber100Group();
            }
        }
        /// <summary>
        /// Parses text through InputValueValidator and passes the current value as the fallback.
        /// The clamping setter then applies, so notifications are raised twice.
        /// </summary>
        public string Number100GroupString
        {
            get { return Number100Group.ToString(); }
            set 
            {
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

        /// <summary>
        /// Stores the count, then resizes the Ts parameters in Parameters to _numTC before
        /// notifying.
        /// </summary>
        public override ushort NumTs
        {
            get
            {
                return _numTC;
            }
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
            get
            {
                return _numTCoprosa;
            }
            set
            {
                SetNumTsOprosaWithoutUpdate(value);
                // The state signal stays first, so the list holds one more TsOprosa parameter.
                UpdateDynamicParameters((ushort)(_numTCoprosa + 1), ParameterTypeEnum.TsOprosa);
                // Both the numeric and the text forms are notified because views may bind to
                // either.
                OnPropertyChanged("NumTsOprosa");
                OnPropertyChanged("NumTsOprosaString");
            }
        }

        public override ushort NumTi
		{
			get
			{
				return _numTI;
			}
			set
			{
                SetNumTiWithoutUpdate(value);
                // After resizing the Ti parameters, TiVisibility is also notified because it can
                // depend on the count.
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
			}
		}

		public override ushort NumTu
		{
			get
			{
				return _numTU;
			}
			set
			{
				// Only the telecontrol count is capped in this class: a request for 3000 becomes
				// 2048.
				if (value > 2048) value = 2048;
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
		}

        public override bool EnableGiIsAvailable
        {
            get { return Encs3mV2Features.Device_Iec101_DisableGiIsSupport(_viewModel); }
        }
        public string EnableGiDescription
        {
            get { return PeldeZa.Properties.Localization.GeneralInterrogation; }
        }

        public string EnableGiToolTip
        {
            get { return PeldeZa.Properties.Localization.Device_GeneralInterrogation_Description; }
        }

        public bool EnableGI
        {
            get { return _enableGI; }
            set
            {
                _enableGI = value;
                OnPropertyChanged("EnableGI");
            }
        }

        /// <summary>
        /// Used only at Mode 0x01. A request's position is its index, and the order of the list
        /// sets the order of Parameters.
        /// </summary>
        public ObservableCollection<Iec101Request> RequestList { get; set; }

        /// <summary>
        /// Holds the Add submenu for the three request kinds and a Remove entry, built in the
        /// constructor.
        /// </summary>
        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }
        #endregion
        #region Функции

        /// <summary>
        /// Builds the request commands and their context menu, then seeds Parameters with the
        /// single state signal before calling Init. General interrogation and process reset start
        /// enabled.
        /// </summary>
        public Iec101Device(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            RequestList = new ObservableCollection<Iec101Request>();

            // Each Add command makes a request of one kind at the end of the list. Its can-execute
            // check caps the total number of parameters of that kind.
            AddRequestTsCommand = new DelegateCommand(
                (a) =>
                {
                    AddRequestFunction(new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, viewModel));
                },
                (p) => 
                {
                    return CanAddRequestTs();
                });

            AddRequestTiCommand = new DelegateCommand(
                (a) =>
                {
                    AddRequestFunction(new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, viewModel));
                },
                (p) =>
                {
                    return CanAddRequestTi();
                });

            AddRequestTsStateCommand = new DelegateCommand(
                (a) =>
                {
                    AddRequestFunction(new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, viewModel));
                },
                (p) =>
                {
                    return CanAddRequestTsState();
                });

            RemoveRequestCommand = new DelegateCommand(
                (a) =>
                {
                    RemoveRequestFunction();
                },
                (p) =>
                {
                    return CanRemoveRequestDevices();
                });

            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItem contextMenuContainsItem = new ContextMenuItem(PeldeZa.Properties.Localization.Add);
            contextMenuContainsItem.Items.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Ts, AddRequestTsCommand));
            contextMenuContainsItem.Items.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Ti, AddRequestTiCommand));
            contextMenuContainsItem.Items.Add(new ContextMenuItem(PeldeZa.Properties.Localization.TsState, AddRequestTsStateCommand));
            RequestContextMenuItems.Add(contextMenuContainsItem);
            RequestContextMenuItems.Add(new ContextMenuItem(PeldeZa.Properties.Localization.Remove, RemoveRequestCommand));

            // Two entries whose positions 0 and 1 match the Mode values this class checks.
            ModeList = new List<string>() { "old", "new" }; 

            // This TsOprosa entry is the state signal. UpdateMode skips it and UpdateParameters
            // keeps it ahead of the request TsState parameters.
            Parameters = new ObservableCollection<ParameterAddress>() { new ParameterAddress(PeldeZa.Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel) };

            Init();

            EnableGI = true;
            UserProcessReset = true;
        }

        /// <summary>
        /// Selects mode 0x01 when the configuration supports modes, otherwise 0. It sets the field
        /// only and runs no layout conversion.
        /// </summary>
        public override void SetLastVersion()
        {
            SetModeWithoutUpdate((byte)(Encs3mV2Features.Device_Iec101_ModeIsSupport(_viewModel) ? 0x01 : 0x00));
        }

        /// <summary>
        /// Re-evaluates can-execute for the Ts add, Ti add and remove commands after the requests
        /// or their parameters change.
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }
        #region Добавить запросы
        public DelegateCommand AddRequestTsCommand { get; set; }
        public DelegateCommand AddRequestTiCommand { get; set; }
        public DelegateCommand AddRequestTsStateCommand { get; set; }

        /// <summary>
        /// Counts the parameters in all Ts requests together. For example, requests with 2000 and
        /// 2096 parameters total 4096, which disables adding. The Ti limit is 8192 and the TsState
        /// limit is 1024.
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
        /// Appends the request, then renumbers every request to its position so indices run 0..n-1.
        /// </summary>
        private void AddRequest(Iec101Request request)
        {
            RequestList.Add(request);
            foreach (Iec101Request item in RequestList)
            {
                item.SetIndex(RequestList.IndexOf(item));
            }
        }

        /// <summary>
        /// Used for requests added by the user. UpdateParametersCount fills the new request before
        /// Parameters is rebuilt and the menu refreshed.
        /// </summary>
        private void AddRequestFunction(Iec101Request request)
        {
            AddRequest(request);
            request.UpdateParametersCount();
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        #endregion
        #region Удаление запросов
        public DelegateCommand RemoveRequestCommand { get; set; }

        /// <summary>
        /// Removal is enabled whenever at least one request exists. Which requests go is decided by
        /// the selection passed when the command runs.
        /// </summary>
        private bool CanRemoveRequestDevices()
        {
            return RequestList.Count >= 1;
        }

        List<Iec101Request> _removeRequestList;

        /// <summary>
        /// Puts the selection in RequestList order and drops any item that is not in the list.
        /// </summary>
        private List<Iec101Request> SortSelectRequestList(List<Iec101Request> requestTsList)
        {
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }

        /// <summary>
        /// The command's sender is taken as the list of selected requests. A sender that is null or
        /// not an IList removes nothing. After removal the remaining requests are renumbered and
        /// Parameters is rebuilt.
        /// </summary>
        private void RemoveRequestFunction()
        {
            var items = RemoveRequestCommand.sender as System.Collections.IList;

            if (items == null) return;
            
            _removeRequestList = SortSelectRequestList(items.Cast<Iec101Request>().ToList());
            foreach (Iec101Request item in _removeRequestList)
            {
                RequestList.Remove(item);
            }
            foreach (Iec101Request item in RequestList)
            {
                item.SetIndex(RequestList.IndexOf(item));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }
        #endregion
        /// <summary>
        /// Refreshes the visibilities that depend on configuration features, then the port
        /// settings.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
            OnPropertyChanged("StartAdrTuVisibility");
            OnPropertyChanged("AsduVisibility");
            UpdatePort();
        }

        /// <summary>
        /// The Ts, TsOprosa and Ti counts are copied only from a source in mode 0, because in mode
        /// 0x01 they come from the requests. The Tu count is always copied. The WithoutUpdate
        /// setters resize no parameter lists.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            Iec101Device sDevice = (Iec101Device)device;
            if (sDevice.Mode == 0)
            {
                SetNumTsWithoutUpdate(device.NumTs);
                SetNumTsOprosaWithoutUpdate(device.NumTsOprosa);
                SetNumTiWithoutUpdate(device.NumTi);
			}
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// Copies the flags and the group number, the latter through its clamping setter. The mode
        /// is set without conversion. At 0x01, each source request is copied into a new request of
        /// the matching kind and appended to this device's list.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            Iec101Device sDevice = (Iec101Device)device;
            Enable100Group = sDevice.Enable100Group;
            Number100Group = sDevice.Number100Group;
            UserProcessReset = sDevice.UserProcessReset;
            EnableGI = sDevice.EnableGI;
            SetModeWithoutUpdate(sDevice.Mode);

            if (Mode == 0x01)
            {
                foreach (Iec101Request request in sDevice.RequestList)
                {
                    // The three kind checks are independent, so a source request matching more
                    // than one kind is copied once per match.
                    if (request.IsDI)
                    {
                        Iec101Request requestNew = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, _viewModel);
                        requestNew.Copy(request);
                        AddRequest(requestNew);
                    }
                    if (request.IsAI)
                    {
                        Iec101Request requestNew = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, _viewModel);
                        requestNew.Copy(request);
                        AddRequest(requestNew);
                    }
                    if (request.IsDIstate)
                    {
                        Iec101Request requestNew = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, _viewModel);
                        requestNew.Copy(request);
                        AddRequest(requestNew);
                    }
                }
                UpdateParameters();
                UpdateRequestContextMenu();
            }
        }

        /// <summary>
        /// At mode 0 the base logic applies. At 0x01, Parameters is rebuilt in a fixed order: Ts
        /// from requests, Ti from requests, types not held by requests, the state signal, then
        /// TsState from requests.
        /// </summary>
        public override void UpdateParameters()
        {
            if (Mode == 0x00)
            {
                base.UpdateParameters();
            }
            else
            {
                List<ParameterAddress> parSpec = Parameters.Where(x => x.ParameterType != ParameterTypeEnum.Ts && x.ParameterType != ParameterTypeEnum.Ti && x.ParameterType != ParameterTypeEnum.TsOprosa).ToList();
                // The first TsOprosa entry is the state signal, because every rebuild puts it
                // ahead of the request TsState parameters.
                ParameterAddress parTsOprosa = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.TsOprosa).FirstOrDefault();
                // Safe to clear here because the groups above were copied into new lists with
                // ToList.
                Parameters.Clear();
                List<ParameterAddress> parTs = RequestList.Where(x=>x.Type == Iec101RequestTypeEnum.Ts).SelectMany(x=>x.ParametersList).ToList();
                List<ParameterAddress> parTi = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
                List<ParameterAddress> parTsOprosaList = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.TsState).SelectMany(x => x.ParametersList).ToList();
                foreach (ParameterAddress parameter in parTs)
                {
                    Parameters.Add(parameter);
                }
                foreach (ParameterAddress parameter in parTi)
                {
                    Parameters.Add(parameter);
                }
                foreach (ParameterAddress parameter in parSpec)
                {
                    Parameters.Add(parameter);
                }
                Parameters.Add(parTsOprosa);
                foreach (ParameterAddress parameter in parTsOprosaList)
                {
                    Parameters.Add(parameter);
                }
                
                Init();
                // Counts go through the setters, so dynamic parameters are resized. For example,
                // with requests holding 8 Ts, 4 Ti and 2 TsState parameters, NumTsOprosa = 2
                // passes 3 to UpdateDynamicParameters to count the state signal.
                NumTs = (ushort)parTs.Count;
                NumTi = (ushort)parTi.Count;
                NumTsOprosa = (ushort)parTsOprosaList.Count;
                OnPropertyChanged("TsVisibility");
                OnPropertyChanged("TiVisibility");
            }
        }
        #endregion
    }
}

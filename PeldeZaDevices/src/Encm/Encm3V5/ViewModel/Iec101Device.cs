/*
 * View model for an IEC 101 polled device in the Encm3V5 configuration, with two ways of
 * describing its Ts, Ti and TsOprosa registers. In mode 0 the registers come from start-address
 * and count properties. In mode 1 they come from an ordered list of requests, each owning its own
 * parameter list, and Parameters is rebuilt from those requests. Assigning Mode goes through
 * UpdateMode, which converts one description into the other, while SetModeWithoutUpdate only
 * stores the value. The request commands, the context menu built in the constructor,
 * UpdateParameters and the two copy methods all keep RequestList indices, Parameters and the
 * counts consistent.
 */
using PeldeZa.Properties;
using PeldeZa.Encs.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec101Device : Device
    {
        /// <summary>
        /// Backing field for Mode, where 0 is the old mode and 1 the new one, as UpdateMode marks
        /// them; SetModeWithoutUpdate writes it without raising notifications or converting
        /// anything.
        /// </summary>
        private byte _mode;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Iec101Ied;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.IEC101;
        public override bool IsTcpAvailable => true;

        public override Visibility Iec101SettingsVisibility => Visibility.Visible;

        /// <summary>
        /// Для МЭК 101 он используется только в RS-232 режиме
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility => !IsTcpPort ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility EnableSynchVisibility => Visibility.Visible;

        public override Visibility Enable101Visibility => Visibility.Visible;

        /// <summary>
        /// The six start-address and count fields are shown only in mode 0, because in mode 1 the
        /// same values are carried by the requests; UpdateMode raises change notifications for all
        /// six when the mode changes.
        /// </summary>
        public override Visibility StartAdrTsVisibility => Mode == 0 ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility StartAdrTsOprosaVisibility => Mode == 0 ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility StartAdrTiVisibility => Mode == 0 ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility NumTsVisibility => Mode == 0 ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility NumTsOprosaVisibility => Mode == 0 ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility NumTiVisibility => Mode == 0 ? Visibility.Visible : Visibility.Collapsed;

        public override Visibility NumTuVisibility => Visibility.Visible;
        public override Visibility AsduVisibility => Visibility.Visible;

        public override Visibility AsduLenVisibility => Encm3V5Features.DeviceAsduLenVisibility(_viewModel, this);

        public override string DeviceAddressString
        {
            // For a TCP connection over Ethernet the address reads as empty, but the setter below
            // still writes to the base, so a hidden address is kept and shows again once the port
            // changes.
            get
            {
                //если с ethernet, то адрес не отображаем
                if (IsEthernetPort && IsTcpPort)
                    return string.Empty;
                return base.DeviceAddressString;
            }
            set
            {
                base.DeviceAddressString = value;
            }
        }

        public override string DeviceAddressHexString
        {
            get
            {
                //если с ethernet, то адрес не отображаем
                if (IsEthernetPort && IsTcpPort)
                    return string.Empty;
                return base.DeviceAddressHexString;
            }
            set
            {
                base.DeviceAddressHexString = value;
            }
        }

        public override bool IsUnLimitedParameters => true;

        public override bool IsHasGroups => Encm3V5Features.Iec101DeviceIsHasGroups(_viewModel);
        public override bool CanSetTuAddress => true;
        public override bool TuAddressCommentAvailable => true;
        public override string EnableSynchToolTip => Localization.Device_Iec101_SynchronizeTime_Description;

        /// <summary>
        /// True only in mode 1, the mode in which requests rather than start addresses define the
        /// registers.
        /// </summary>
        public override bool Iec101NewViewSettingsAvailable => Mode == 1;

        public override bool ModeAvailable => Encm3V5Features.Device_Iec101_ModeIsSupport(_viewModel);
        public string ModeDescription => Localization.Mode;
        public string ModeToolTip => ModeDescription;
        public List<string> ModeList { get; set; }

        public byte Mode
        {
            get => _mode;
            set
            {
                // Every assignment runs UpdateMode, except re-assigning mode 1 while requests already exist.
                if (value == 1 && _mode == 1 && RequestList.Count > 0)
                    return;
                // The guard above matters because UpdateMode in mode 1 appends requests without
                // clearing RequestList, so running it again with requests present would add
                // duplicate Ts, Ti and TsState requests.
                _mode = value;
                UpdateMode();
            }
        }

        /// <summary>
        /// Converts between the two modes after raising notifications for every mode-dependent
        /// property, so bindings refresh before the data is reshaped.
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

            // Going back to mode 0: the start address of the first request of each kind is copied
            // into the matching StartAdr property, then the requests are discarded; NumTs, NumTi
            // and NumTsOprosa are left as they are.
            if (Mode == 0)  // Старый режим
            {
                // Only the first request of each kind is used, so with two Ts requests starting at
                // 0 and 100, StartAdrTs becomes 0 and the address of the second is lost when the
                // list is cleared.
                var dI = RequestList.Where(x => x.IsDI).FirstOrDefault();
                var aI = RequestList.Where(x => x.IsAI).FirstOrDefault();
                var dIstate = RequestList.Where(x => x.IsDIstate).FirstOrDefault();

                if (dI != null)
                    StartAdrTs = dI.StartAddress;
                if (aI != null)
                    StartAdrTi = aI.StartAddress;
                if (dIstate != null)
                    StartAdrTsOprosa = dIstate.StartAddress;

                Password[0] = 0;
                Password[1] = 0;
                RequestList.Clear();
                foreach (var parameter in Parameters)
                {
                    // Drops any address name assigned through a request and has each parameter
                    // recompute it, since the requests that assigned those names are gone.
                    parameter.SetAddressName(null);
                    parameter.UpdateAddressName();
                }
            }
            else                // Новый режим
            {
                // Going to mode 1: one request is built for each nonzero count, starting at the
                // matching StartAdr. For example NumTs = 8, NumTi = 0 and NumTsOprosa = 3 give two
                // requests, Ts at index 0 and TsState at index 1.
                if (NumTs > 0)
                {
                    var newReq = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, _viewModel);
                    newReq.StartAddress = StartAdrTs;
                    // The count is set without triggering the request's own update, and the
                    // device's existing parameter objects are added to the request, so the
                    // parameters already configured are reused rather than created again.
                    newReq.SetParametersCountWithoutUpdate(NumTs);
                    newReq.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts));
                    AddRequest(newReq);
                }
                if (NumTi > 0)
                {
                    var newReq = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, _viewModel);
                    newReq.StartAddress = StartAdrTi;
                    newReq.SetParametersCountWithoutUpdate(NumTi);
                    newReq.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti));
                    AddRequest(newReq);
                }
                if (NumTsOprosa > 0)
                {
                    var newReq = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, _viewModel);
                    newReq.StartAddress = StartAdrTsOprosa;
                    newReq.SetParametersCountWithoutUpdate(NumTsOprosa);
                    // The first TsOprosa parameter is the standalone entry created in the
                    // constructor, which UpdateParameters keeps outside every request and re-adds
                    // before the TsState request parameters, so Skip(1) leaves it out of the
                    // request.
                    newReq.ParametersList.AddRange(Parameters.Where(x => x.ParameterType == ParameterTypeEnum.TsOprosa).Skip(1));
                    AddRequest(newReq);
                }
                // Parameters is then rebuilt from the new requests, which also resets the counts,
                // and the add and remove commands re-evaluate whether they can run.
                UpdateParameters();
                UpdateRequestContextMenu();
                foreach (var request in RequestList)
                {
                    request.UpdateParametersName();
                }
            }
        }

        /// <summary>
        /// Stores the mode without conversion or notification; SetLastVersion and CopySpecific use
        /// it where requests are built separately or need no conversion.
        /// </summary>
        public void SetModeWithoutUpdate(byte mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// Offered only when the feature is supported and the port is not TCP.
        /// </summary>
        public override bool UserProcessResetAvailable => Encm3V5Features.Device_Iec101_UserProcessResetIsSupport(_viewModel) && !IsTcpPort;

        public string UserProcessResetDescription => string.Format(Localization.Device_Iec101_UserProcessReset);
        public string UserProcessResetToolTip => string.Format(Localization.Device_Iec101_UserProcessReset_ToolTip);
        private bool _userProcessReset;

        public bool UserProcessReset
        {
            get => _userProcessReset;
            set
            {
                _userProcessReset = value;
                OnPropertyChanged(nameof(UserProcessReset));
            }
        }

        public string Enable100GroupDescription => Localization.GeneralInterrogation_ForSpecialGroup;
        public string Enable100GroupToolTip => Localization.Device_GeneralInterrogation_ForSpecialGroup_Description;
        private bool _enable100group;

        public bool Enable100Group
        {
            get => _enable100group;
            set
            {
                _enable100group = value;
                OnPropertyChanged("Enable100Group");
            }
        }

        public string Number100GroupDescription => Localization.Group;
        public string Number100GroupToolTip => Localization.Device_GeneralInterrogation_Group_Description;
        private byte _number100Group = 1;

        public byte Number100Group
        {
            get => _number100Group;
            set
            {
                _number100Group = value;
                // Clamps the group number to 1..16: assigning 0 stores 1, assigning 20 stores 16.
                _number100Group = (byte)(_number100Group >= 1 ? _number100Group : 1);
                _number100Group = (byte)(_number100Group <= 16 ? _number100Group : 16);
                UpdateNumber100Group();
            }
        }

        public string Number100GroupString
        {
            get => Number100Group.ToString();
            set
            {
                // The converted value goes through the Number100Group setter, so typed text is
                // clamped to 1..16 as well; UpdateNumber100Group then runs a second time, which
                // only repeats the notifications.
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



        public override ushort NumTs
        {
            get => _numTC;
            set
            {
                // UpdateDynamicParameters is given the stored field rather than value, so it works
                // with whatever SetNumTsWithoutUpdate actually stored for the Ts parameters; the
                // NumTsOprosa and NumTi setters below follow the same order.
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
            }
        }


        public override ushort NumTsOprosa
        {
            get => _numTCoprosa;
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
            get => _numTI;
            set
            {
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
            }
        }

        public override ushort NumTu
        {
            get => _numTU;
            set
            {
                // Caps the Tu count before storing it, for example 3000 becomes 2048.
                if (value > 2048) value = 2048;
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }


        #region Генеральные опросы
        /// <summary>
        /// Availability comes from the feature check for disabling general interrogation.
        /// </summary>
        public override bool EnableGiIsAvailable => Encm3V5Features.Device_Iec101_DisableGiIsSupport(_viewModel);
       
        public string EnableGiDescription => Localization.GeneralInterrogation;
        public string EnableGiToolTip => Localization.Device_GeneralInterrogation_Description;
        private bool _enableGI;
        public bool EnableGI
        {
            get => _enableGI;
            set
            {
                _enableGI = value;
                OnPropertyChanged("EnableGI");
            }
        }

        #endregion




        #region Запросы
        /// <summary>
        /// Used only in mode 1; each request's index is kept equal to its position in this
        /// collection by AddRequest and RemoveRequestFunction.
        /// </summary>
        public ObservableCollection<Iec101Request> RequestList { get; set; }







        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }
        /// <summary>
        /// The commands are created before the context menu that references them. Parameters starts
        /// with a single TsOprosa entry, and Mode stays at 0 because _mode is never assigned here.
        /// </summary>
        public Iec101Device(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            RequestList = new ObservableCollection<Iec101Request>();

            AddRequestTsCommand = new EnsCommon.DelegateCommand((a) =>
            {
                // The index passed is RequestList.Count, which is the position the request takes
                // once appended.
                var request = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, viewModel);
                AddRequestFunction(request);
                return;
            },
            (p) =>
            {
                return CanAddRequestTs();
            }
            );

            AddRequestTiCommand = new EnsCommon.DelegateCommand((a) =>
            {
                var request = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, viewModel);
                AddRequestFunction(request);
                return;
            },
            (p) =>
            {
                return CanAddRequestTi();
            }
            );

            AddRequestTsStateCommand = new EnsCommon.DelegateCommand((a) =>
            {
                var request = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, viewModel);
                AddRequestFunction(request);
                return;
            },
            (p) =>
            {
                return CanAddRequestTsState();
            }
            );


            RemoveRequestCommand = new EnsCommon.DelegateCommand((a) =>
            {
                RemoveRequestFunction();
                return;
            },
            (p) =>
            {
                return CanRemoveRequestDevices();
            }
            );

            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            var item = new ContextMenuItem(Localization.Add);
            item.Items.Add(new ContextMenuItem(Localization.Ts, AddRequestTsCommand));
            item.Items.Add(new ContextMenuItem(Localization.Ti, AddRequestTiCommand));
            item.Items.Add(new ContextMenuItem(Localization.TsState, AddRequestTsStateCommand));
            RequestContextMenuItems.Add(item);
            RequestContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveRequestCommand));


            ModeList = new List<string>() { "old", "new" };
            // This single TsOprosa entry survives every UpdateParameters rebuild in mode 1 and is
            // skipped when UpdateMode builds the TsState request.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            Init();
            EnableGI = true;
            UserProcessReset = true;
        }

        /// <summary>
        /// Selects mode 1 when the feature is supported, otherwise 0, without converting the
        /// parameters or requests.
        /// </summary>
        public override void SetLastVersion()
        {
            var mode = (byte)(Encm3V5Features.Device_Iec101_ModeIsSupport(_viewModel) ? 1 : 0);
            SetModeWithoutUpdate(mode);
        }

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
        /// Counts the parameters across all Ts requests and allows another Ts request while the
        /// total is below 4096; a request added at 4000 can still take the total past that limit.
        /// The Ti and TsState checks below work the same way with limits of 8192 and 1024.
        /// </summary>
        public bool CanAddRequestTs()
        {
            var ts = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList().Count;
            return ts < 4096;
        }
        public bool CanAddRequestTi()
        {
            var ti = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList().Count;
            return ti < 8192;
        }
        public bool CanAddRequestTsState()
        {
            var tiOprosa = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.TsState).SelectMany(x => x.ParametersList).ToList().Count;
            return tiOprosa < 1024;
        }

        /// <summary>
        /// Appends the request and then renumbers every request to its position, so indices always
        /// run from 0 to Count - 1.
        /// </summary>
        private void AddRequest(Iec101Request request)
        {
            RequestList.Add(request);
            foreach (var r in RequestList)
            {
                r.SetIndex(RequestList.IndexOf(r));
            }
        }
        /// <summary>
        /// After appending, the request sizes its own parameter list, Parameters is rebuilt from
        /// all requests, and the command states are refreshed.
        /// </summary>
        private void AddRequestFunction(Iec101Request request)
        {
            AddRequest(request);
            request.UpdateParametersCount();
            UpdateParameters();
            UpdateRequestContextMenu();
        }


        public EnsCommon.DelegateCommand RemoveRequestCommand { get; set; }
        private bool CanRemoveRequestDevices()
        {
            // Enabled whenever at least one request exists; which requests are removed depends on
            // the selection passed as the command's sender.
            return RequestList.Count >= 1;
        }

        List<Iec101Request> _removeRequestList;
        /// <summary>
        /// Filters RequestList by membership in the selection, so the result follows RequestList
        /// order rather than selection order, and selected items not in RequestList are dropped.
        /// </summary>
        private List<Iec101Request> SortSelectRequestList(List<Iec101Request> requestTsList)
        {
            var list = RequestList.Where(d => requestTsList.Contains(d)).ToList();
            return list;
        }

        private void RemoveRequestFunction()
        {
            // The selection arrives as the command's sender; if it is not an IList, nothing is
            // removed, and Cast throws if any item is not an Iec101Request.
            var selectRequestList = RemoveRequestCommand.sender as System.Collections.IList;
            if (selectRequestList == null) return;
            _removeRequestList = SortSelectRequestList(selectRequestList.Cast<Iec101Request>().ToList());

            foreach (var request in _removeRequestList)
            {
                RequestList.Remove(request);
            }

            // Renumbers the remaining requests: removing index 1 out of three moves the former
            // index 2 to index 1.
            foreach (var r in RequestList)
            {
                r.SetIndex(RequestList.IndexOf(r));
            }
            UpdateParameters();
            UpdateRequestContextMenu();
        }

        #endregion






        /// <summary>
        /// Raises notifications for the version-dependent properties, then refreshes the
        /// port-related state through UpdatePort.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
            OnPropertyChanged("StartAdrTuVisibility");
            OnPropertyChanged("AsduVisibility");
            UpdatePort();
        }

        /// <summary>
        /// The argument must be an Iec101Device, otherwise the cast throws. The Ts, TsOprosa and Ti
        /// counts are copied only when the source is in mode 0, because in mode 1 they follow from
        /// the requests that CopySpecific copies; NumTu is always copied.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            var iec = (Iec101Device)device;

            if (iec.Mode == 0) // Регистры считываются из свойств
            {
                SetNumTsWithoutUpdate(device.NumTs);
                SetNumTsOprosaWithoutUpdate(device.NumTsOprosa);
                SetNumTiWithoutUpdate(device.NumTi);
            }
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// Number100Group is assigned through its setter, so the copied value is clamped again. The
        /// mode is stored without conversion, and in mode 1 each source request is recreated as a
        /// request of the kind given by its IsDI, IsAI or IsDIstate flag and appended with
        /// renumbering.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var iec = (Iec101Device)device;
            Enable100Group = iec.Enable100Group;
            Number100Group = iec.Number100Group;
            UserProcessReset = iec.UserProcessReset;
            EnableGI = iec.EnableGI;

            SetModeWithoutUpdate(iec.Mode);
            if (Mode == 1) // Регистры считываются из списка запросов
            {
                foreach (var request in iec.RequestList)
                {
                    if (request.IsDI)
                    {
                        var newreq = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ts, this, _viewModel);
                        newreq.Copy(request);
                        AddRequest(newreq);
                    }
                    if (request.IsAI)
                    {
                        var newreq = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.Ti, this, _viewModel);
                        newreq.Copy(request);
                        AddRequest(newreq);
                    }
                    if (request.IsDIstate)
                    {
                        var newreq = new Iec101Request(RequestList.Count, Iec101RequestTypeEnum.TsState, this, _viewModel);
                        newreq.Copy(request);
                        AddRequest(newreq);
                    }
                }
                UpdateParameters();
                UpdateRequestContextMenu();
            }
        }

        /// <summary>
        /// In mode 0 the base rebuild is used. In mode 1 Parameters is rebuilt in a fixed order: Ts
        /// request parameters, Ti request parameters, every parameter of any other type, the
        /// standalone TsOprosa entry, then TsState request parameters. For example Ts with 8, Ti
        /// with 4, three Tu parameters and TsState with 2 give 8 + 4 + 3 + 1 + 2 = 18 entries.
        /// </summary>
        public override void UpdateParameters()
        {
            if (Mode == 0)
            {
                base.UpdateParameters();
                return;
            }

            var parToSaveList = Parameters.Where(x => x.ParameterType != ParameterTypeEnum.Ts && x.ParameterType != ParameterTypeEnum.Ti && x.ParameterType != ParameterTypeEnum.TsOprosa).ToList();

            // The first TsOprosa parameter is taken before the collection is cleared, so it can be
            // put back ahead of the TsState request parameters.
            var tooprosaNull = Parameters.Where(x => x.ParameterType == ParameterTypeEnum.TsOprosa).FirstOrDefault();
            Parameters.Clear();

            var tsToSaveList = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            var tiToSaveList = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            var tooprosaToSaveList = RequestList.Where(x => x.Type == Iec101RequestTypeEnum.TsState).SelectMany(x => x.ParametersList).ToList();

            foreach (var p in tsToSaveList)
            {
                Parameters.Add(p);
            }

            foreach (var p in tiToSaveList)
            {
                Parameters.Add(p);
            }

            foreach (var p in parToSaveList)
            {
                Parameters.Add(p);
            }
            Parameters.Add(tooprosaNull);

            foreach (var p in tooprosaToSaveList)
            {
                Parameters.Add(p);
            }
            Init(); 

            // The counts are set through the public setters after Init, so each one also runs
            // UpdateDynamicParameters and raises its notifications; with the example above NumTs =
            // 8, NumTi = 4 and NumTsOprosa = 2.
            NumTs = (ushort)tsToSaveList.Count;
            NumTi = (ushort)tiToSaveList.Count;
            NumTsOprosa = (ushort)tooprosaToSaveList.Count;

            OnPropertyChanged(nameof(TsVisibility));
            OnPropertyChanged(nameof(TiVisibility));
        }
    }
}

/*
 * Builds the flat list of addressable parameters and keeps each parameter's per-channel
 * ChannelAddress entries and duplicate flags current. UpdateParameters regroups the used
 * parameters of every device by type, then runs CheckAllAddressing and refreshes the polling
 * channel. CheckAllAddressing and the polling selection index ChannelAddresses by channel
 * position. Each parameter must therefore already hold one entry per channel, which InitChannels
 * appends in channel order. The chosen polling channel decides which ChannelAddress each parameter
 * monitors, and every refresh of it clears the displayed monitoring values.
 */
using EnsCommon;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class ChannelsAdressing : NotifyPropertyChanged
    {
        #region Сonstructors
        /// <summary>
        /// A single IpAddress2 reused by PollingChannelIp; its IPstring is overwritten on each read
        /// or write instead of a new instance being made.
        /// </summary>
        private IpAddress2 _pollingChannelIp = new IpAddress2();
        public ChannelsAdressing(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            ParametersAdressing = new ObservableCollection<ParameterAddress>();
            ParametersTu = new ObservableCollection<ParameterAddressTuDouble>();
            ListChannelName = new ObservableCollection<string>();
        }
        #endregion

        #region Properties

        private Encs3mV2ViewModel _viewModel;

        private ObservableCollection<ParameterAddress> _parametersAdressing;
        private ObservableCollection<ParameterAddressTuDouble> _parametersTu;

        private Channel _pollingChannel;
        private EnumDescriptor _lastPollingChannelInterfacePort;

        /// <summary>
        /// Set by the PollingChannelIp setter so that the next read returns the typed text once
        /// instead of the LAN address.
        /// </summary>
        private bool _changeIp;

        public Visibility ListAddressTableVisibility => Encs3mV2Features.ListAddressTableVisibility(_viewModel);

        /// <summary>
        /// Список адрессных таблиц для СМИ2
        /// </summary>
        public List<string> ListAddressTable => Encs3mV2Features.GetListAddressTable(_viewModel);

        private byte _currentAddressTable { get; set; }
        /// <summary>
        /// Текущая адрессная таблица для СМИ2
        /// </summary>
        public byte CurrentAddressTable
        {
            get => _currentAddressTable;
            // Stores the choice without raising a change notification, then makes every parameter
            // recompute its RTU address.
            set
            {
                _currentAddressTable = value;
                foreach (var param in ParametersAdressing)
                    param.UpdateRtuAddress();
            }
        }

        public Visibility ListAddressTypeVisibility => Encs3mV2Features.ListAddressTypeVisibility(_viewModel, this);

        public List<string> ListAddressType => Encs3mV2Features.GetListAddressType(_viewModel);

        private byte _currentAddressType { get; set; }
        public byte CurrentAddressType
        {
            get => _currentAddressType;
            set
            {
                // Handled the same way as CurrentAddressTable: stored without notification, then
                // every parameter recomputes its RTU address.
                _currentAddressType = value;
                foreach (var param in ParametersAdressing)
                    param.UpdateRtuAddress();
            }
        }

        /// <summary>
        /// Сгенерированные параметры для адресация
        /// </summary>
        public ObservableCollection<ParameterAddress> ParametersAdressing { get => _parametersAdressing;
            set => _parametersAdressing = value; }

        /// <summary>
        /// Сгенерированные параметры ТУ для адресация
        /// </summary>
        public ObservableCollection<ParameterAddressTuDouble> ParametersTu { get => _parametersTu;
            set => _parametersTu = value; }

        /// <summary>
        /// Adds the used Tu parameters of one device and flips evenDevice once if the device had
        /// any, so consecutive contributing devices alternate IedEven. Passing the flag by ref
        /// carries the alternation across devices and type groups.
        /// </summary>
        public void UpdateParametersDeviceTu(Device device, ref bool evenDevice)
        {
            bool deviceOk = false;
            foreach (var tu in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Tu))
            {
                deviceOk = true;
                tu.IedEven = evenDevice;
                // In double Tu mode each Tu parameter must be a ParameterAddressTuDouble, or the
                // cast throws. The pair goes to ParametersTu, and its two halves, ListTu[0] and
                // ListTu[1], take its place in the addressing list.
                if (Encs3mV2Features.DeviceParameterTuIsDouble(_viewModel))
                {
                    _parametersTu.Add((ParameterAddressTuDouble)tu);
                    _parametersAdressing.Add(((ParameterAddressTuDouble)tu).ListTu[0]);
                    _parametersAdressing.Add(((ParameterAddressTuDouble)tu).ListTu[1]);
                }
                else
                    _parametersAdressing.Add(tu);
            }
            if (deviceOk)
                evenDevice = !evenDevice;
        }
        public void UpdateParametersTu(ref bool evenDevice)
        {
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                UpdateParametersDeviceTu(device, ref evenDevice);
            }
        }

        /// <summary>
        /// Rebuilds the list in a fixed order: Ts, Ti, Tu, Sp and TsOprosa of the main devices,
        /// then TsOprosa of the reserve devices. One evenDevice flag runs through all groups; with
        /// devices A (2 Ts), B (none) and C (1 Ts), A's rows get false, B is skipped, C's get true,
        /// and the Ti group then starts at false.
        /// </summary>
        public void UpdateParameters()
        {
            bool evenDevice = false;
            // Both lists are cleared together because ParametersTu holds the pair objects whose
            // halves sit in ParametersAdressing.
            _parametersAdressing.Clear();
            _parametersTu.Clear();
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                bool deviceOk = false;
                foreach (var ts in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Ts))
                {
                    deviceOk = true;
                    ts.IedEven = evenDevice;
                    _parametersAdressing.Add(ts);
                }
                if (deviceOk)
                    evenDevice = !evenDevice;
            }

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                bool deviceOk = false;
                foreach (var ti in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Ti))
                {
                    deviceOk = true;
                    ti.IedEven = evenDevice;
                    _parametersAdressing.Add(ti);
                }
                if (deviceOk)
                    evenDevice = !evenDevice;
            }

            // Tu goes through the shared helper so the double-Tu handling applies, and evenDevice
            // passed by ref continues into the Sp group.
            UpdateParametersTu(ref evenDevice);

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                bool deviceOk = false;
                foreach (var sp in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Sp))
                {
                    deviceOk = true;
                    sp.IedEven = evenDevice;
                    _parametersAdressing.Add(sp);
                }
                if (deviceOk)
                    evenDevice = !evenDevice;
            }

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                bool deviceOk = false;
                foreach (var tso in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa))
                {
                    deviceOk = true;
                    tso.IedEven = evenDevice;
                    _parametersAdressing.Add(tso);
                }
                if (deviceOk)
                    evenDevice = !evenDevice;
            }

            // Reserve devices contribute only their TsOprosa parameters, appended after those of
            // the main devices.
            foreach (var device in _viewModel.Devices.ListReserveDevices)
            {
                bool deviceOk = false;
                foreach (var tso in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa))
                {
                    deviceOk = true;
                    tso.IedEven = evenDevice;
                    _parametersAdressing.Add(tso);
                }
                if (deviceOk)
                    evenDevice = !evenDevice;
            }

            // The duplicate check runs on the new list before the polling refresh reassigns each
            // parameter's monitored address and clears the monitoring values.
            CheckAllAddressing();
            UpdatePollingChannel();
        }

        /// <summary>
        /// Имена каналов связи
        /// </summary>
        public ObservableCollection<string> ListChannelName { get; set; }

        /// <summary>
        /// Настройки каналов связи
        /// </summary>
        public ObservableCollection<Channel> Channels => _viewModel.ChannelsSetting.Channels;

        /// <summary>
        /// Список каналов связи на опоросе карты МС-204
        /// </summary>
        public List<Channel> PollingChannels => Channels.Where(c => c.Protocol?.SeqIndex == 0 && c.Protocol?.EnumIndex == 0 && c.InterfacePort?.EnumIndex == 0 && c.SocketState == SocketStateEnum.Server).ToList();

        /// <summary>
        /// Канал связи по которому опрашивается приём
        /// </summary>
        public Channel PollingChannel
        {
            get
            {
                if (_pollingChannel == null)
                {
                    // When nothing is chosen yet, the first entry of PollingChannels is taken.
                    // That list is rebuilt on each access from channels whose protocol SeqIndex
                    // and EnumIndex and interface port EnumIndex are all 0 and whose socket state
                    // is Server; a null protocol or port fails the test. If no channel qualifies,
                    // null is returned and the search repeats on the next read.
                    _pollingChannel = PollingChannels?.Count > 0 ? PollingChannels.First() : _pollingChannel;
                    if (_pollingChannel != null)
                        UpdatePollingChannel();
                }
                return _pollingChannel;
            }
            set
            {
                _pollingChannel = value;
                UpdatePollingChannel();
            }
        }

        /// <summary>
        /// Raises PollingChannel first. Only if the chosen channel is still in the polling list
        /// does it go on to point each parameter's MonitorPollingChannelAddress at that channel's
        /// entry.
        /// </summary>
        public void UpdatePollingChannel()
        {
            OnPropertyChanged(nameof(PollingChannel));
            if (_pollingChannel != null)
            {
                if (PollingChannels?.IndexOf(_pollingChannel) > -1)
                {
                    // PollingChannelIp is re-raised only when the interface port index differs
                    // from the last one remembered.
                    if (_pollingChannel.InterfacePort.Index != _lastPollingChannelInterfacePort?.Index)
                        OnPropertyChanged(nameof(PollingChannelIp));
                    _lastPollingChannelInterfacePort = _pollingChannel.InterfacePort;

                    // Uses the channel's position in Channels as the index into ChannelAddresses,
                    // which relies on InitChannels having created them in the same order.
                    foreach (var param in ParametersAdressing)
                        param.MonitorPollingChannelAddress = param.ChannelAddresses[Channels.IndexOf(_pollingChannel)];
                }
            }
            // Runs whether or not a polling channel is set, so every refresh wipes the displayed
            // frame, value, validity, time, COT and sporadic counters.
            ClearPollingChannel();
        }

        public string PollingChannelIp
        {
            get
            {
                // Normally the IP comes from the LAN entry at the polling channel's interface port
                // index, or is empty when there is no channel or the index is past the LAN list.
                // Right after a set, one read returns the typed text and clears the flag, and the
                // next read recomputes it again.
                if (!_changeIp)
                {
                    if (PollingChannel == null || PollingChannel.InterfacePort.Index >= _viewModel.NetWorkLans.ListNetWorkLans.Count)
                        _pollingChannelIp.IPstring = string.Empty;
                    else
                        _pollingChannelIp.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[PollingChannel.InterfacePort.Index].MyIP.IPstring;
                }
                else
                    _changeIp = false;
                return _pollingChannelIp.IPstring;
            }
            set
            {
                // The flag is set before raising the change so that the read the notification
                // triggers returns the typed value.
                _changeIp = true;
                _pollingChannelIp.IPstring = value;
                OnPropertyChanged(nameof(PollingChannelIp));
            }
        }

        public void UpdatePollingChannels()
        {
            OnPropertyChanged(nameof(PollingChannels));
            OnPropertyChanged(nameof(PollingChannel));
            OnPropertyChanged(nameof(PollingChannelIp));
        }

        /// <summary>
        /// Resets every parameter's monitoring display; the time field shows "-" rather than empty
        /// text.
        /// </summary>
        public void ClearPollingChannel()
        {
            foreach (var param in ParametersAdressing)
            {
                param.TypeKadrString = string.Empty;
                param.ValuePrint = false;
                param.ValueString = string.Empty;
                param.ValidPrint = false;
                param.ValueValidString = string.Empty;
                param.ValueTimeString = "-";
                param.TimeValidPrint = false;
                param.ValueCotString = string.Empty;
                param.SporadicCount = 0;
                param.NotSporadicCount = 0;
            }
        }
        /// <summary>
        /// В процессе опроса
        /// </summary>
        public bool IsPolling
        {
            get => _isPolling;
            set
            {
                _isPolling = value;
                OnPropertyChanged(nameof(IsPolling));
            }
        }
        private bool _isPolling;


        /// <summary>
        /// Не проверять использование адресов на дубли
        /// </summary>
        public bool NotCheckAddresses { get; set; }
        #endregion

        #region HelpperMethods
        /// <summary>
        /// Called after a version change. It raises the list and visibility properties, which
        /// Encs3mV2Features computes on each read, and forwards the update to every parameter.
        /// </summary>
        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(ListAddressTableVisibility));
            OnPropertyChanged(nameof(ListAddressTable));
            OnPropertyChanged(nameof(ListAddressTypeVisibility));
            OnPropertyChanged(nameof(ListAddressType));
            foreach (var param in ParametersAdressing)
                param.UpdateVersion();
        }

        /// <summary>
        /// Инициализация каналов связи
        /// </summary>
        public void InitChannels()
        {
            // Each parameter gets entries only for channels beyond the ones it already has.
            // Calling this again after channels are added appends the missing entries and never
            // rebuilds or removes existing ones. With a null ChannelsSetting, the comparison
            // against a null count is false and nothing is added.
            for (int i = 0; i < ParametersAdressing.Count; i++)
            {
                for (int c = ParametersAdressing[i].ChannelAddresses.Count; c < _viewModel.ChannelsSetting?.Channels.Count; c++)
                {
                    // Tu rows get ChannelAddressDO, Sp rows get ChannelAddressSP, and every other
                    // type gets a plain ChannelAddress created enabled.
                    switch (ParametersAdressing[i].ParameterType)
                    {
                        case ParameterTypeEnum.Tu:
                            ParametersAdressing[i].ChannelAddresses.Add(new ChannelAddressDO(_viewModel, ParametersAdressing[i], _viewModel.ChannelsSetting?.Channels[c]));
                            break;
                        case ParameterTypeEnum.Sp:
                            ParametersAdressing[i].ChannelAddresses.Add(new ChannelAddressSP(ParametersAdressing[i], _viewModel.ChannelsSetting?.Channels[c]));
                            break;
                        default:
                            ParametersAdressing[i].ChannelAddresses.Add(new ChannelAddress(ParametersAdressing[i], _viewModel.ChannelsSetting?.Channels[c], ParametersAdressing[i].ParameterType, true));
                            break;
                    }
                }
            }
            // Channel names are appended in the same incremental way, starting after the names
            // already listed.
            for (int i = ListChannelName.Count; i < _viewModel.ChannelsSetting?.Channels.Count; i++)
                ListChannelName.Add(_viewModel.ChannelsSetting?.Channels[i].Name);
        }

        /// <summary>
        /// Проверка всех адресов на совпадение
        /// </summary>
        public void CheckAllAddressing()
        {
            // When NotCheckAddresses is set, the existing flags are left untouched.
            if (NotCheckAddresses)
                return;
            foreach (var param in ParametersAdressing)
            {
                // All flags are cleared first so that an address that is no longer duplicated
                // loses its mark. Each assignment also calls back into its parent parameter.
                param.ChannelAddresses.ForEach(c => c.UncorrectingAddress = false);
            }
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                // For each channel position, the enabled, non-disabled entries of types other than
                // Tu and Sp are grouped by Address, and every member of a group of two or more is
                // flagged. For example, a Ts and a Ti both at 120 on channel 0 are both marked.
                ParametersAdressing.Select(p => p.ChannelAddresses[i])
                    .Where(p => p.ParameterType != ParameterTypeEnum.Tu && p.ParameterType != ParameterTypeEnum.Sp)
                    .Where(p => p.Enable)
                    .Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1)
                    .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
            }
            // Tu and Sp entries form a separate address space checked here, so a Tu sharing an
            // address with a Ts is not flagged.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                if (Encs3mV2Features.DeviceParameterTuIsDouble(_viewModel))
                {
                    // In double Tu mode, the halves with TuIndex 0 and those with TuIndex 1 are
                    // each checked against the Sp entries but never against each other, so both
                    // halves may reuse one address. The parent of each Tu entry must be a
                    // ParameterAddressTu for the cast.
                    ParametersAdressing.Select(p => p.ChannelAddresses[i])
                        .Where(p => (p.ParameterType == ParameterTypeEnum.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 0) || p.ParameterType == ParameterTypeEnum.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                    ParametersAdressing.Select(p => p.ChannelAddresses[i])
                        .Where(p => (p.ParameterType == ParameterTypeEnum.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 1) || p.ParameterType == ParameterTypeEnum.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                }
                else
                {
                    ParametersAdressing.Select(p => p.ChannelAddresses[i])
                        .Where(p => p.ParameterType == ParameterTypeEnum.Tu || p.ParameterType == ParameterTypeEnum.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                }

            }
        }

        #endregion
    }
}

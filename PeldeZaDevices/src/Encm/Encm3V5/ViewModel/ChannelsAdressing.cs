/*
 * Builds the flat list of addressable parameters shown in the addressing table from the view
 * model's devices and keeps each parameter's per-channel addresses in step with the configured
 * channels. UpdateParameters clears and refills ParametersAdressing in a fixed group order (Ts,
 * Ti, Tu, Sp, then TsOprosa of main and reserve devices) and then runs the duplicate-address check
 * and the polling-channel refresh. InitChannels pads every parameter's ChannelAddresses so that
 * position j matches Channels[j]. CheckAllAddressing and UpdatePollingChannel both index
 * ChannelAddresses by channel position, so they rely on that padding. A polling channel is picked
 * from eligible server channels; each parameter's address on it is copied into
 * MonitorPollingChannelAddress and its displayed live values are reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using BrateDex;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class ChannelsAdressing : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;
        private ObservableCollection<ParameterAddress> _parametersAdressing;
        private ObservableCollection<ParameterAddressTuDouble> _parametersTu;
        /// <summary>
        /// Chosen lazily by the PollingChannel getter from PollingChannels; stays null while no
        /// channel qualifies.
        /// </summary>
        private Channel _pollingChannel;
        /// <summary>
        /// Interface seen at the last polling refresh; a change of its Index is what triggers a
        /// PollingChannelIp notification.
        /// </summary>
        private EnumDescriptor _lastPollingChannelInterfacePort;
        /// <summary>
        /// One-shot flag set by the PollingChannelIp setter so that the next read returns the typed
        /// value instead of recomputing it from the LAN list.
        /// </summary>
        private bool _changeIp;
        private readonly IpAddress2 _pollingChannelIp = new IpAddress2();
        private bool _isPolling;

        #region ListAddressTable

        public System.Windows.Visibility ListAddressTableVisibility
        {
            get { return System.Windows.Visibility.Visible; }
        }

        public List<string> ListAddressTable => Encm3V5Features.GetListAddressTable(_viewModel);

        private byte _currentAddressTable;
        /// <summary>
        /// Storing the value makes every listed parameter recompute its RTU address, so the whole
        /// table follows the new selection; assigning the same value still recomputes.
        /// </summary>
        public byte CurrentAddressTable
        {
            get { return _currentAddressTable; }
            set
            {
                _currentAddressTable = value;
                foreach (var parameterAddress in ParametersAdressing)
                    parameterAddress.UpdateRtuAddress();
            }
        }
        #endregion
        #region ListAddressType

        /// <summary>
        /// Visibility is delegated together with this instance, so the feature logic can look at
        /// the addressing state as well as the view model.
        /// </summary>
        public System.Windows.Visibility ListAddressTypeVisibility => Encm3V5Features.ListAddressTypeVisibility(_viewModel, this);

        public List<string> ListAddressType => Encm3V5Features.GetListAddressType(_viewModel);

        private byte _currentAddressType;
        public byte CurrentAddressType
        {
            get { return _currentAddressType; }
            set
            {
                _currentAddressType = value;
                foreach (var parameterAddress in ParametersAdressing)
                    parameterAddress.UpdateRtuAddress();
            }
        }
        #endregion

        public ObservableCollection<ParameterAddress> ParametersAdressing
        {
            get => _parametersAdressing;
            set => _parametersAdressing = value;
        }
        public ObservableCollection<ParameterAddressTuDouble> ParametersTu
        {
            get => _parametersTu;
            set => _parametersTu = value;
        }

        /// <summary>
        /// Adds the used Tu parameters of one device. When Tu commands are double, the parameter is
        /// also added to ParametersTu, and both of its halves (ListTu[0] and ListTu[1]) become
        /// separate rows, so one command takes two rows. evenDevice flips only if the device
        /// contributed something. Example starting from false: device A with two Tu gets false and
        /// flips to true, device B with none is skipped, device C gets true and flips back to
        /// false.
        /// </summary>
        public void UpdateParametersDeviceTu(Device device, ref bool evenDevice)
        {
            var flag = false;
            foreach (var parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Tu))
            {
                flag = true;
                parameter.IedEven = evenDevice;
                if (Encm3V5Features.DeviceParameterTuIsDouble(_viewModel))
                {
                    _parametersTu.Add((ParameterAddressTuDouble)(object)parameter);
                    _parametersAdressing.Add(((ParameterAddressTuDouble)(object)parameter).ListTu[0]);
                    _parametersAdressing.Add(((ParameterAddressTuDouble)(object)parameter).ListTu[1]);
                }
                else
                {
                    _parametersAdressing.Add(parameter);
                }
            }
            if (flag)
                evenDevice = !evenDevice;
        }

        /// <summary>
        /// Shares the ref flag across all main devices so the shading continues from the groups
        /// added before it.
        /// </summary>
        public void UpdateParametersTu(ref bool evenDevice)
        {
            foreach (var iec103Device in _viewModel.Devices.ListDevices)
                UpdateParametersDeviceTu(iec103Device, ref evenDevice);
            
        }

        /// <summary>
        /// The list is rebuilt from scratch, and evenDevice runs on across all groups, so the
        /// alternating shading never restarts at a group boundary. Devices with no used parameter
        /// of a group do not consume a flip.
        /// </summary>
        public void UpdateParameters()
        {
            var evenDevice = false;

            _parametersAdressing.Clear();
            _parametersTu.Clear();

            foreach (var iec103Device in _viewModel.Devices.ListDevices)
            {
                var flag = false;
                foreach (var parameter in iec103Device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Ts))
                {
                    flag = true;
                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (flag)
                    evenDevice = !evenDevice;
            }
            foreach (var iec103Device in _viewModel.Devices.ListDevices)
            {
                var flag = false;
                foreach (var parameter in iec103Device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Ti))
                {
                    flag = true;
                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (flag)
                    evenDevice = !evenDevice;
            }
            // Tu sits between Ti and Sp in the row order; the shared flag keeps the alternation
            // unbroken.
            UpdateParametersTu(ref evenDevice);
            
            foreach (var iec103Device in _viewModel.Devices.ListDevices)
            {
                var flag = false;
                foreach (var parameter in iec103Device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Sp))
                {
                    flag = true;
                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (flag)
                    evenDevice = !evenDevice;
            }
            foreach (var iec103Device in _viewModel.Devices.ListDevices)
            {
                var flag = false;
                foreach (var parameter in iec103Device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa))
                {
                    flag = true;
                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (flag)
                    evenDevice = !evenDevice;
            }

            // Reserve devices contribute only their TsOprosa parameters, appended last.
            foreach (var iec103Device in _viewModel.Devices.ListReserveDevices)
            {
                var flag = false;
                foreach (var parameter in iec103Device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa))
                {
                    flag = true;
                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (flag)
                    evenDevice = !evenDevice;
            }

            // The SMS settings are refreshed only after the list is complete.
            _viewModel.SmsSettings?.UpdateParameters();

            // Both calls index ChannelAddresses by channel position, so each parameter must
            // already hold one entry per channel.
            CheckAllAddressing();
            UpdatePollingChannel();
        }

        #region Channel

        public ObservableCollection<string> ListChannelName { get; set; }
        public ObservableCollection<Channel> Channels => _viewModel.ChannelsSetting.Channels;

        /// <summary>
        /// Eligible channels: protocol SeqIndex 0 and EnumIndex 0, interface SeqIndex 0 or 2 with
        /// EnumIndex 0, and server socket state. A null Protocol or InterfacePort makes the
        /// comparisons false and excludes the channel. A new list is built on every access.
        /// </summary>
        public List<Channel> PollingChannels => Channels.Where(c => c.Protocol?.SeqIndex == 0 && c.Protocol?.EnumIndex == 0 && (c.InterfacePort?.SeqIndex == 0 || c.InterfacePort?.SeqIndex == 2) && c.InterfacePort?.EnumIndex == 0 && c.SocketState == SocketStateEnum.Server).ToList();
        public Channel PollingChannel 
        {
            get
            {
                if (_pollingChannel == null)
                {
                    // Falls back to the existing null when nothing qualifies, so a later read
                    // tries again.
                    _pollingChannel = (PollingChannels?.Count > 0) ? PollingChannels.First() : _pollingChannel;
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
        /// Raises the PollingChannel notification, then, only if the current channel is still
        /// eligible, remaps each parameter's monitor address to the entry at that channel's
        /// position in Channels. The IP notification fires when the interface Index differs from
        /// the last one; on the first run the stored interface is null, so it always fires.
        /// Displayed values are cleared even when no channel is selected or it is no longer
        /// eligible.
        /// </summary>
        public void UpdatePollingChannel()
        {
            OnPropertyChanged(nameof(PollingChannel));
            if (_pollingChannel != null)
            {
                if (PollingChannels?.IndexOf(_pollingChannel) > -1)
                {
                    if (_pollingChannel.InterfacePort.Index != _lastPollingChannelInterfacePort?.Index)
                    {
                        OnPropertyChanged(nameof(PollingChannelIp));
                    }
                    _lastPollingChannelInterfacePort = _pollingChannel.InterfacePort;
                    foreach (var parametersAdressing in ParametersAdressing)
                    {
                        parametersAdressing.MonitorPollingChannelAddress = parametersAdressing.ChannelAddresses[Channels.IndexOf(_pollingChannel)];
                    }
                }
            }
            ClearPollingChannel();
        }

        /// <summary>
        /// The getter may trigger lazy selection through PollingChannel. Without a channel, or when
        /// the interface Index is past the LAN list, the address is empty; otherwise it is the IP
        /// of the LAN at that Index. Right after a set, one read returns the typed text and clears
        /// the flag, and the next read recomputes from the LAN list.
        /// </summary>
        public string PollingChannelIp 
        {
            get 
            {
                if (!_changeIp)
                {
                    if (PollingChannel == null || PollingChannel.InterfacePort.Index >= _viewModel.NetWorkLans.ListNetWorkLans.Count)
                        _pollingChannelIp.IPstring = string.Empty;
                    else
                        _pollingChannelIp.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[PollingChannel.InterfacePort.Index].MyIP.IPstring;
                }
                else
                {
                    _changeIp = false;
                }

                return _pollingChannelIp.IPstring;
            }
            set
            {
                _changeIp = true;
                _pollingChannelIp.IPstring = value;
                OnPropertyChanged(nameof(PollingChannelIp));
            }
        }

        /// <summary>
        /// Re-raises all three polling bindings so the UI re-reads the eligible list, the selection
        /// and its IP.
        /// </summary>
        public void UpdatePollingChannels()
        {
            OnPropertyChanged(nameof(PollingChannels));
            OnPropertyChanged(nameof(PollingChannel));
            OnPropertyChanged(nameof(PollingChannelIp));
        }

        /// <summary>
        /// Resets every row's live monitoring fields; the time column shows "-" rather than an
        /// empty string.
        /// </summary>
        public void ClearPollingChannel()
        {
            foreach (var parametersAdressing in ParametersAdressing)
            {
                parametersAdressing.TypeKadrString = String.Empty;
                parametersAdressing.ValuePrint = false;
                parametersAdressing.ValueString = String.Empty;
                parametersAdressing.ValidPrint = false;
                parametersAdressing.ValueValidString = String.Empty;
                parametersAdressing.ValueTimeString = "-";
                parametersAdressing.TimeValidPrint = false;
                parametersAdressing.ValueCotString = String.Empty;
                parametersAdressing.SporadicCount = 0;
                parametersAdressing.NotSporadicCount = 0;
            }
        }

        public bool IsPolling
        {
            get { return _isPolling; }
            set 
            {
                _isPolling = value;
                OnPropertyChanged(nameof(IsPolling));
            }
        }

        /// <summary>
        /// When true, CheckAllAddressing returns at once and the existing error flags are left as
        /// they are.
        /// </summary>
        public bool NotCheckAddresses { get; set; }
        #endregion

        public ChannelsAdressing(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            ParametersAdressing = new ObservableCollection<ParameterAddress>();
            ParametersTu = new ObservableCollection<ParameterAddressTuDouble>();
            ListChannelName = new ObservableCollection<string>();
        }

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(ListAddressTableVisibility));
            OnPropertyChanged(nameof(ListAddressTable));
            OnPropertyChanged(nameof(ListAddressTypeVisibility));
            OnPropertyChanged(nameof(ListAddressType));
            foreach (var parametersAdressing in ParametersAdressing)
            {
                parametersAdressing.UpdateVersion();
            }
        }

        #region Функции для инициализации каналов, перед обновлением по физическим интерфейсам

        /// <summary>
        /// Appends addresses from each parameter's current count up to the channel count, so
        /// existing entries are kept and a repeated call adds nothing. Entries are never removed
        /// when there are fewer channels. If ChannelsSetting is null the lifted comparison is false
        /// and no loop runs. Tu gets the DO variant, Sp the SP variant, and every other type a
        /// plain ChannelAddress.
        /// </summary>
        public void InitChannels()
        {
            foreach (var parameterAddress in ParametersAdressing)
            {
                for (var j = parameterAddress.ChannelAddresses.Count; j < _viewModel.ChannelsSetting?.Channels.Count; j++)
                {
                    switch (parameterAddress.ParameterType)
                    {
                        case ParameterTypeEnum.Tu:
                            parameterAddress.ChannelAddresses.Add(new ChannelAddressDO(_viewModel, parameterAddress, _viewModel.ChannelsSetting?.Channels[j]));
                            break;
                        case ParameterTypeEnum.Sp:
                            parameterAddress.ChannelAddresses.Add(new ChannelAddressSP(parameterAddress, _viewModel.ChannelsSetting?.Channels[j]));
                            break;
                        default:
                            parameterAddress.ChannelAddresses.Add(new ChannelAddress(parameterAddress, _viewModel.ChannelsSetting?.Channels[j], parameterAddress.ParameterType, true));
                            break;
                    }
                }
            }

            // Names are appended by the same rule; names already in the list are not refreshed.
            for (var i = ListChannelName.Count; i < _viewModel.ChannelsSetting?.Channels.Count; i++)
            {
                ListChannelName.Add(_viewModel.ChannelsSetting?.Channels[i].Name);
            }
        }

        /// <summary>
        /// First clears every flag, then for each channel whose protocol is set and whose SeqIndex
        /// is not 6 marks entries that share an address with another enabled, non-disabled entry on
        /// that channel. Channels with a null protocol keep all flags cleared.
        /// </summary>
        public void CheckAllAddressing()
        {
            if (NotCheckAddresses) return;
            foreach (var parameters in ParametersAdressing)
            {
                parameters.ChannelAddresses.ForEach(c => { c.UncorrectingAddress = false; });
            }
            for (var index = 0; index < _viewModel.ChannelsSetting.Channels.Count; index++)
            {
                if (_viewModel.ChannelsSetting.Channels[index].Protocol != null &&
                    _viewModel.ChannelsSetting.Channels[index].Protocol.SeqIndex != 6)
                {
                    // Pool one: every type except Tu and Sp, checked only among themselves.
                    ParametersAdressing.Select(p => p.ChannelAddresses[index]).Where(p => p.ParameterType != ParameterTypeEnum.Tu && p.ParameterType != ParameterTypeEnum.Sp)
                    .Where(p => p.Enable).Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1).ForEach(g =>
                    {
                        g.ForEach(c => c.UncorrectingAddress = true);
                    });

                    // With double Tu, each half is checked against Sp on its own. Example: halves
                    // 0 and 1 of one command both at address 5 are not flagged, but an Sp at
                    // address 5 flags itself and both halves.
                    if (Encm3V5Features.DeviceParameterTuIsDouble(_viewModel))
                    {
                        // ParentParameter is cast through object to reach TuIndex; a Tu entry
                        // whose parent is not a ParameterAddressTu would throw here.
                        ParametersAdressing.Select(p => p.ChannelAddresses[index]).Where(p => (p.ParameterType == ParameterTypeEnum.Tu && ((ParameterAddressTu)(object)p.ParentParameter).TuIndex == 0) || p.ParameterType == ParameterTypeEnum.Sp)
                        .Where(p => p.Enable).Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1).ForEach(g =>
                        {
                            g.ForEach(c => c.UncorrectingAddress = true);
                        });
                        ParametersAdressing.Select(p => p.ChannelAddresses[index]).Where(p => (p.ParameterType == ParameterTypeEnum.Tu && ((ParameterAddressTu)(object)p.ParentParameter).TuIndex == 1) || p.ParameterType == ParameterTypeEnum.Sp)
                        .Where(p => p.Enable).Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1).ForEach(g =>
                        {
                            g.ForEach(c => c.UncorrectingAddress = true);
                        });
                    }
                    else
                    {
                        // Single Tu: all Tu and Sp entries share one address pool.
                        ParametersAdressing.Select(p => p.ChannelAddresses[index]).Where(p => p.ParameterType == ParameterTypeEnum.Tu || p.ParameterType == ParameterTypeEnum.Sp)
                            .Where(p => p.Enable).Where(p => !p.IsAddressDisable).GroupBy(p => p.Address).Where(g => g.Count() > 1).ForEach(g =>
                            {
                                g.ForEach(c => c.UncorrectingAddress = true);
                            });
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Ts parameter of an IEC 103 device that keeps a reference to its ASDU and a bit number
    /// clamped to 1..32.
    /// </summary>
    public class Iec103ParameterAddressTs : ParameterAddressTs
    {
        private Iec103Asdu _iec103Asdu;
        private byte _bit;

        public override string Name { get; set; }
        #region AddressName

        /// <summary>
        /// Falls back to Name when no address name has been set, so the column never shows an empty
        /// name while Name is set.
        /// </summary>
        public override string AddressName
        {
            get
            {
                if (!string.IsNullOrEmpty(_addressName))
                    return _addressName;
                return Name;
            }
        }

        /// <summary>
        /// Always false, so the bit is reported as unavailable regardless of its value.
        /// </summary>
        public bool BitAvailable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The getter reports at least 1. The setter caps the value at 32 and turns 0 into 1: 0
        /// gives 1, 7 stays 7, 40 gives 32.
        /// </summary>
        public byte Bit
        {
            get { return (byte) (_bit >= 1 ? _bit : 1); }
            set
            {
                _bit = (value <= 32) ? value : (byte)32;
                _bit = (byte)((_bit != 0) ? _bit : 1);
                OnPropertyChanged(nameof(Bit));
                OnPropertyChanged(nameof(BitString));
            }
        }

        public string BitString
        {
            get { return Bit.ToString(); }
            set
            {
                // The text is converted with the current Bit as the second argument, then stored
                // through the clamping setter. UpdateBit raises the notifications again so the
                // edited text is replaced by the stored value.
                Bit = InputValueValidator.ConvertToByteValid(value, Bit);
                UpdateBit();
            }
        }

        public void UpdateBit()
        {
            OnPropertyChanged(nameof(Bit));
            OnPropertyChanged(nameof(BitString));
        }

        #endregion
        /// <summary>
        /// Only the ASDU is kept here; name, device and view model go to the base class.
        /// </summary>
        public Iec103ParameterAddressTs(string name, Iec103Asdu asdu, Iec103Device device, Encm3V5ViewModel encmViewModel) : base(name, device, encmViewModel)
        {
            _iec103Asdu = asdu;
        }
    }
}

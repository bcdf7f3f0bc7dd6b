/*
 * Builds and maintains the flat, ordered list of parameter addresses across every device of the
 * view model. UpdateParameters rebuilds that list group by group (Ts, Ti, Tu, Sp, then TsOprosa),
 * sets an IedEven flag that alternates between devices, then runs the duplicate-address check and
 * refreshes the polling channel. InitChannels must first give every listed parameter one
 * ChannelAddress per configured channel, in the same order as Channels, because CheckAllAddressing
 * and UpdatePollingChannel both index ChannelAddresses by channel position. The polling channel
 * links each parameter to its address on that channel for live monitoring, and its IP text comes
 * from the matching network LAN entry.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class ChannelsAdressing : NotifyPropertyChanged
    {
        private Encs3mEXViewModel _viewModel;

        private ObservableCollection<ParameterAddress> _parametersAdressing;
        private ObservableCollection<ParameterAddressTuDouble> _parametersTu;

        /// <summary>
        /// Channel chosen for monitoring; stays null until it is set or until PollingChannel finds
        /// a qualifying channel.
        /// </summary>
        private Channel _pollingChannel;
        /// <summary>
        /// Interface port seen on the previous UpdatePollingChannel pass; it is compared by Index,
        /// so PollingChannelIp is announced again only when the port changes.
        /// </summary>
        private EnumDescriptor _lastPollingChannelInterfacePort;
        /// <summary>
        /// Set by the PollingChannelIp setter so that the next read returns the written text
        /// instead of the LAN address.
        /// </summary>
        private bool _changeIp;

        private bool _isPolling;

        /// <summary>
        /// The table and type list properties are recomputed on every read; UpdateVersion raises
        /// their notifications so bindings fetch fresh values.
        /// </summary>
        public Visibility ListAddressTableVisibility
        {
            get
            {
                return Encs3mEXFeatures.ListAddressTableVisibility(_viewModel);
            }
        }

        public List<string> ListAddressTable
        {
            get
            {
                return Encs3mEXFeatures.GetListAddressTable(_viewModel);
            }
        }

        private byte _currentAddressTable
        { get; set; }
        public byte CurrentAddressTable
        {
            get
            {
                return _currentAddressTable;
            }
            set
            {
                // No PropertyChanged is raised for CurrentAddressTable; instead each listed
                // parameter recomputes its RTU address from the new table.
                _currentAddressTable = value;

                foreach (ParameterAddress parameter in ParametersAdressing)
                {
                    parameter.UpdateRtuAddress();
                }
            }
        }

        public Visibility ListAddressTypeVisibility
        {
            get
            {
                return Encs3mEXFeatures.ListAddressTypeVisibility(_viewModel, this);
            }
        }

        public List<string> ListAddressType
        {
            get
            {
                return Encs3mEXFeatures.GetListAddressType(_viewModel);
            }
        }

        private byte _currentAddressType
        { get; set; }
        public byte CurrentAddressType
        {
            get
            {
                return _currentAddressType;
            }
            set
            {
                // Same pattern as CurrentAddressTable: store the value, then each listed parameter
                // recomputes its RTU address.
                _currentAddressType = value;

                foreach (ParameterAddress parameter in ParametersAdressing)
                {
                    parameter.UpdateRtuAddress();
                }
            }
        }

        public ObservableCollection<ParameterAddress> ParametersAdressing
        {
            get
            {
                return _parametersAdressing;
            }
            set
            {
                _parametersAdressing = value;
            }
        }

        public ObservableCollection<ParameterAddressTuDouble> ParametersTu
        {
            get
            {
                return _parametersTu;
            }
            set
            {
                _parametersTu = value;
            }
        }

        /// <summary>
        /// Appends one device's used Tu parameters, each of which must be a
        /// ParameterAddressTuDouble or the cast throws. The double goes into ParametersTu, while
        /// ParametersAdressing gets its two entries ListTu[0] and ListTu[1] instead of the double
        /// itself, so every Tu parameter takes two rows. evenDevice is passed by ref so the
        /// alternation carries on into the caller's next group.
        /// </summary>
        public void UpdateParametersDeviceTu(Device device, ref bool evenDevice)
        {
            bool first = false;

            foreach (ParameterAddress parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Tu))
            {
                first = true;

                parameter.IedEven = evenDevice;
                _parametersTu.Add((ParameterAddressTuDouble)parameter);
                _parametersAdressing.Add(((ParameterAddressTuDouble)parameter).ListTu[0]);
                _parametersAdressing.Add(((ParameterAddressTuDouble)parameter).ListTu[1]);
            }

            // evenDevice flips only for a device that contributed at least one Tu parameter, so a
            // device without any leaves the parity unchanged.
            if (first)
            {
                evenDevice = !evenDevice;
            }
        }

        public void UpdateParametersTu(ref bool evenDevice)
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                UpdateParametersDeviceTu(device, ref evenDevice);
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch, and evenDevice is never reset between groups. Example:
        /// device A has Ts only, and device B has Ts and Ti. A's Ts get false and B's Ts get true.
        /// A adds no Ti, so nothing flips, and B's Ti get false.
        /// </summary>
        public void UpdateParameters()
        {
            bool evenDevice = false;

            _parametersAdressing.Clear();
            _parametersTu.Clear();

            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                bool first = false;

                foreach (ParameterAddress parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Ts))
                {
                    first = true;

                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (first)
                {
                    evenDevice = !evenDevice;
                }
            }

            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                bool first = false;

                foreach (ParameterAddress parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Ti))
                {
                    first = true;

                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (first)
                {
                    evenDevice = !evenDevice;
                }
            }

            // Tu rows go between Ti and Sp and continue the same running evenDevice.
            UpdateParametersTu(ref evenDevice);

            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                bool first = false;

                foreach (ParameterAddress parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.Sp))
                {
                    first = true;

                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (first)
                {
                    evenDevice = !evenDevice;
                }
            }

            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                bool first = false;

                foreach (ParameterAddress parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa))
                {
                    first = true;

                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (first)
                {
                    evenDevice = !evenDevice;
                }
            }

            // Reserve devices contribute only their TsOprosa parameters, placed last.
            foreach (Device device in _viewModel.Devices.ListReserveDevices)
            {
                bool first = false;

                foreach (ParameterAddress parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == ParameterTypeEnum.TsOprosa))
                {
                    first = true;

                    parameter.IedEven = evenDevice;
                    _parametersAdressing.Add(parameter);
                }

                if (first)
                {
                    evenDevice = !evenDevice;
                }
            }

            // The duplicate check runs on the rebuilt list before the polling channel is linked
            // again, and that relinking also clears all displayed monitor values.
            CheckAllAddressing();

            UpdatePollingChannel();
        }

        public ObservableCollection<string> ListChannelName { get; set; }

        public ObservableCollection<Channel> Channels
        {
            get
            {
                return _viewModel.ChannelsSetting.Channels;
            }
        }

        /// <summary>
        /// A new list is built on each read. A channel qualifies only if its protocol SeqIndex, its
        /// protocol EnumIndex and its interface port EnumIndex are all 0 and it is a server socket.
        /// A null Protocol or InterfacePort makes the comparison false, so such a channel is
        /// dropped.
        /// </summary>
        public List<Channel> PollingChannels
        {
            get
            {
                return Channels.Where(c => c.Protocol?.SeqIndex == 0)
                    .Where(c => c.Protocol?.EnumIndex == 0)
                    .Where(c => c.InterfacePort?.EnumIndex == 0)
                    .Where(c => c.SocketState == SocketStateEnum.Server)
                    .ToList();
            }
        }

        public Channel PollingChannel
        {
            get
            {
                if (_pollingChannel == null)
                {
                    // Lazily picks the first qualifying channel; when none qualifies the field
                    // stays null and this lookup repeats on every read.
                    _pollingChannel = PollingChannels?.Count > 0 ? PollingChannels.First() : _pollingChannel;
                    if (_pollingChannel != null)
                    {
                        UpdatePollingChannel();
                    }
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
        /// Always raises PollingChannel and always ends by clearing the monitor values. The
        /// per-parameter links are rewritten only while the selected channel still appears in
        /// PollingChannels; a channel that no longer qualifies keeps the old links.
        /// </summary>
        public void UpdatePollingChannel()
        {
            OnPropertyChanged("PollingChannel");

            if (_pollingChannel != null)
            {
                if (PollingChannels?.IndexOf(_pollingChannel) > -1)
                {
                    // On the first pass nothing is remembered, so the null-conditional yields null
                    // and the IP notification is raised.
                    if (_pollingChannel.InterfacePort.Index != _lastPollingChannelInterfacePort?.Index)
                    {
                        OnPropertyChanged("PollingChannelIp");
                    }

                    _lastPollingChannelInterfacePort = _pollingChannel.InterfacePort;

                    foreach (ParameterAddress parameter in ParametersAdressing)
                    {
                        // The channel's position in Channels selects the ChannelAddresses entry,
                        // which relies on InitChannels having built that list in channel order.
                        parameter.MonitorPollingChannelAddress = parameter.ChannelAddresses[Channels.IndexOf(_pollingChannel)];
                    }
                }
            }

            ClearPollingChannel();
        }

        private IpAddress2 _pollingChannelIp = new IpAddress2();

        public string PollingChannelIp
        {
            get
            {
                // Normally the text is read again from the LAN list at the polling channel's port
                // index. It is empty when there is no channel or the index is past the end of the
                // list. Right after a set, one read returns the written text and resets the flag;
                // the read after that shows the LAN address again.
                if (!_changeIp)
                {
                    if ((PollingChannel == null) || (PollingChannel.InterfacePort.Index >= _viewModel.NetWorkLans.ListNetWorkLans.Count))
                    {
                        _pollingChannelIp.IPstring = string.Empty;
                    }
                    else
                    {
                        _pollingChannelIp.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[PollingChannel.InterfacePort.Index].MyIP.IPstring;
                    }
                }
                else
                {
                    _changeIp = false;
                }

                return _pollingChannelIp.IPstring;
            }
            set
            {
                // The flag is set before notifying, so a read that follows the notification
                // returns this value and not the LAN one.
                _changeIp = true;

                _pollingChannelIp.IPstring = value;
                OnPropertyChanged("PollingChannelIp");
            }
        }

        public void UpdatePollingChannels()
        {
            OnPropertyChanged("PollingChannels");
            OnPropertyChanged("PollingChannel");
            OnPropertyChanged("PollingChannelIp");
        }

        /// <summary>
        /// Resets the live monitor fields of every listed parameter; the time field shows "-"
        /// rather than an empty string, and both sporadic counters start again at 0.
        /// </summary>
        public void ClearPollingChannel()
        {
            foreach (ParameterAddress parameter in ParametersAdressing)
            {
                parameter.TypeKadrString = string.Empty;
                parameter.ValuePrint = false;
                parameter.ValueString = string.Empty;
                parameter.ValidPrint = false;
                parameter.ValueValidString = string.Empty;
                parameter.ValueTimeString = "-";
                parameter.TimeValidPrint = false;
                parameter.ValueCotString = string.Empty;
                parameter.SporadicCount = 0;
                parameter.NotSporadicCount = 0;
            }
        }

        public bool IsPolling
        {
            get
            {
                return _isPolling;
            }
            set
            {
                _isPolling = value;
                OnPropertyChanged("IsPolling");
            }
        }

        /// <summary>
        /// When true, CheckAllAddressing returns at once and leaves every UncorrectingAddress flag
        /// as it was.
        /// </summary>
        public bool NotCheckAddresses
        {
            get;
            set;
        }

        /// <summary>
        /// The collections are created here so that UpdateParameters can clear and fill them.
        /// </summary>
        public ChannelsAdressing(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ParametersAdressing = new ObservableCollection<ParameterAddress>();
            ParametersTu = new ObservableCollection<ParameterAddressTuDouble>();

            ListChannelName = new ObservableCollection<string>();
        }

        public void UpdateVersion()
        {
            OnPropertyChanged("ListAddressTableVisibility");
            OnPropertyChanged("ListAddressTable");

            OnPropertyChanged("ListAddressTypeVisibility");
            OnPropertyChanged("ListAddressType");

            foreach (ParameterAddress parameter in ParametersAdressing)
            {
                parameter.UpdateVersion();
            }
        }

        /// <summary>
        /// Only appends: each parameter's ChannelAddresses grows from its current count up to the
        /// channel count, so calling this again after channels are added fills just the new
        /// positions, and nothing is removed. When ChannelsSetting is null the lifted comparison is
        /// false and no loop runs.
        /// </summary>
        public void InitChannels()
        {
            foreach (ParameterAddress parameter in ParametersAdressing)
            {
                for (int i = parameter.ChannelAddresses.Count; i < (_viewModel.ChannelsSetting?.Channels.Count); i++)
                {
                    // Tu rows get ChannelAddressDO, Sp rows get ChannelAddressSP, and every other
                    // type gets the base ChannelAddress.
                    switch (parameter.ParameterType)
                    {
                        case ParameterTypeEnum.Tu:
                            parameter.ChannelAddresses.Add(new ChannelAddressDO(_viewModel, parameter, _viewModel.ChannelsSetting?.Channels[i]));
                            break;
                        case ParameterTypeEnum.Sp:
                            parameter.ChannelAddresses.Add(new ChannelAddressSP(parameter, _viewModel.ChannelsSetting?.Channels[i]));
                            break;
                        default:
                            parameter.ChannelAddresses.Add(new ChannelAddress(parameter, _viewModel.ChannelsSetting?.Channels[i], parameter.ParameterType, true));
                            break;
                    }
                }
            }

            // Names are appended from the current count onward, so names already in the list are
            // not rewritten.
            for (int j = ListChannelName.Count; j < (_viewModel.ChannelsSetting?.Channels.Count); j++)
            {
                ListChannelName.Add(_viewModel.ChannelsSetting?.Channels[j].Name);
            }
        }

        /// <summary>
        /// Clears every flag, then at each channel position marks as UncorrectingAddress every
        /// enabled, not-disabled address that shares its Address with another address in the same
        /// pool. Every parameter needs at least Channels.Count ChannelAddresses, or the index
        /// throws.
        /// </summary>
        public void CheckAllAddressing()
        {
            if (NotCheckAddresses)
            {
                return;
            }

            foreach (ParameterAddress parameter in ParametersAdressing)
            {
                parameter.ChannelAddresses.ForEach(c => c.UncorrectingAddress = false);
            }

            // First pool: all types other than Tu and Sp, compared among themselves. For example,
            // a Ts and a Ti both at address 5 on one channel are both marked.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                ParametersAdressing.Select(p => p.ChannelAddresses[i]).Where(p => p.ParameterType != ParameterTypeEnum.Tu)
                    .Where(p => p.ParameterType != ParameterTypeEnum.Sp)
                    .Where(p => p.Enable)
                    .Where(p => !p.IsAddressDisable)
                    .GroupBy(p => p.Address)
                    .Where(g => g.Count() > 1)
                    .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
            }

            // Tu and Sp share two pools per channel: Sp with the Tu entries whose TuIndex is 0,
            // and Sp with those whose TuIndex is 1. An Sp at 7 and a TuIndex 1 entry at 7 are both
            // marked, but TuIndex 0 and TuIndex 1 entries are never compared with each other. The
            // ParentParameter of each Tu entry must be a ParameterAddressTu.
            for (int i = 0; i < _viewModel.ChannelsSetting.Channels.Count; i++)
            {
                ParametersAdressing.Select(p => p.ChannelAddresses[i])
                    .Where(p => (p.ParameterType == ParameterTypeEnum.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 0) || p.ParameterType == ParameterTypeEnum.Sp)
                    .Where(p => p.Enable)
                    .Where(p => !p.IsAddressDisable)
                    .GroupBy(p => p.Address)
                    .Where(g => g.Count() > 1)
                    .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));

                ParametersAdressing.Select(p => p.ChannelAddresses[i])
                    .Where(p => (p.ParameterType == ParameterTypeEnum.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 1) || p.ParameterType == ParameterTypeEnum.Sp)
                    .Where(p => p.Enable)
                    .Where(p => !p.IsAddressDisable)
                    .GroupBy(p => p.Address)
                    .Where(g => g.Count() > 1)
                    .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
            }
        }
    }
}

/*
 * Builds a flat list of address rows from every used device parameter, ordered by kind, and
 * alternates an even flag between devices that contribute rows. It also marks addresses that
 * collide within a channel. Changing the address table or address type makes every row recompute
 * its address. The class also tracks one pooling channel, picked from the server-socket channels.
 * It copies each row's address on that channel into the row's monitoring field and clears old
 * monitoring values. InitChannels gives each row one entry per channel in channel order, and
 * CheckAllAddressing and UpdatePoolingChannel rely on that order when they index by channel
 * position.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Belvovex.Common.BaseDataTypes;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5ChannelsAdressing : NotifyPropertyChanged
    {
        /// <summary>
        /// Parent view model that supplies the devices, channel settings, network LANs and feature
        /// checks used throughout.
        /// </summary>
        private Encm3V5ViewModel _parentViewModel;

        #region Описание параметров для назначения адресов

        /// <summary>
        /// Rebuilt by UpdateParameters, one row per used parameter, or two per Tu parameter in
        /// double-Tu mode.
        /// </summary>
        private ObservableCollection<EncsParameterAddress> _parametersAdressing;
        #endregion

        #region Установка адресов параметров

        #region Табоица адреса

        public Visibility ListAddressTableVisibility => Visibility.Visible;

        public List<string> ListAddressTable => Encm3V5Features.GetListAddressTable(_parentViewModel);

        private byte _currentAddressTable { get; set; }
        /// <summary>
        /// Storing a new table index makes every row recompute its address through UpdateAddress.
        /// </summary>
        public byte CurrentAddressTable
        {
            get { return _currentAddressTable; }
            set
            {
                _currentAddressTable = value;
                foreach (var p in ParametersAdressing)
                    p.UpdateAddress();
            }
        }

        #endregion

        #region Короткий или длинный адрес

        /// <summary>
        /// Whether this list is shown is decided by Encm3V5Features from both the parent view model
        /// and this object.
        /// </summary>
        public Visibility ListAddressTypeVisibility => Encm3V5Features.ListAddressTypeVisibility(_parentViewModel, this);

        public List<string> ListAddressType => Encm3V5Features.GetListAddressType(_parentViewModel);

        private byte _currentAddressType { get; set; }
        /// <summary>
        /// Like CurrentAddressTable, each new value makes every row recompute its address.
        /// </summary>
        public byte CurrentAddressType
        {
            get { return _currentAddressType; }
            set
            {
                _currentAddressType = value;
                foreach (var p in ParametersAdressing)
                    p.UpdateAddress();
            }
        }

        #endregion
        public ObservableCollection<EncsParameterAddress> ParametersAdressing
        {
            get { return _parametersAdressing; }
            set { _parametersAdressing = value; }
        }
        #endregion

        /// <summary>
        /// Adds the used Tu parameters of one device, marking each with the current evenDevice
        /// flag. In double-Tu mode the parameter is cast to ParameterAddressTuDouble, and its two
        /// ListTu entries are added instead of the parameter itself. The flag flips only when the
        /// device added at least one row, so devices without Tu rows do not break the alternation.
        /// Example: devices A (2 Tu), B (0 Tu) and C (1 Tu) starting at false give A false and C
        /// true, and the flag ends at false.
        /// </summary>
        public void UpdateParametersDeviceTu(EncsDevice device, ref bool evenDevice)
        {
            var isUpdate = false;
            var deviceTuParameters = device
                                    .Parameters
                                    .Where(p => p.IsUse)
                                    .Where(p => p.ParameterType == EncsParameterType.Tu);
            foreach (var p in deviceTuParameters)
            {
                isUpdate = true;
                p.IedEven = evenDevice;
                if (Encm3V5Features.DeviceParameterTuIsDouble(_parentViewModel))
                {
                    _parametersAdressing.Add(((ParameterAddressTuDouble)p).ListTu[0]);
                    _parametersAdressing.Add(((ParameterAddressTuDouble)p).ListTu[1]);
                }
                else
                {
                    _parametersAdressing.Add(p);
                }
            }
            if(isUpdate)
                evenDevice = !evenDevice;
        }
        /// <summary>
        /// Covers main devices only and carries evenDevice across them by reference.
        /// </summary>
        public void UpdateParametersTu(ref bool evenDevice)
        {
            foreach (var d in _parentViewModel.Devices.ListDevices)
            {
                UpdateParametersDeviceTu(d, ref evenDevice);
            }
        }

        /// <summary>
        /// Clears the list and refills it in a fixed kind order. Ts rows come first, then Ti, Tu
        /// and Sp, then TsOprosa for main devices, and finally TsOprosa for reserve devices. A
        /// single evenDevice flag runs through all groups, so the alternation continues across kind
        /// boundaries instead of restarting at false.
        /// </summary>
        public void UpdateParameters()
        {
            var evenDevice = false;
            _parametersAdressing.Clear();
            foreach (var d in _parentViewModel.Devices.ListDevices)
            {
                var isUpdate = false;
                var deviceTsParameters = d
                                        .Parameters
                                        .Where(p => p.IsUse)
                                        .Where(p => p.ParameterType == EncsParameterType.Ts);
                foreach (var p in deviceTsParameters)
                {
                    isUpdate = true;
                    p.IedEven = evenDevice;
                    _parametersAdressing.Add(p);
                }
                if (isUpdate)
                    evenDevice = !evenDevice;
            }
            foreach (var d in _parentViewModel.Devices.ListDevices)
            {
                var isUpdate = false;
                var deviceTiParameters = d
                                        .Parameters
                                        .Where(p => p.IsUse)
                                        .Where(p => p.ParameterType == EncsParameterType.Ti);
                foreach (var p in deviceTiParameters)
                {
                    isUpdate = true;
                    p.IedEven = evenDevice;
                    _parametersAdressing.Add(p);
                }
                if (isUpdate)
                    evenDevice = !evenDevice;
            }
            // Tu rows go through UpdateParametersDeviceTu so that double-Tu splitting applies here
            // too.
            UpdateParametersTu(ref evenDevice);

            foreach (var d in _parentViewModel.Devices.ListDevices)
            {
                var isUpdate = false;
                var deviceTuParameters = d
                    .Parameters
                    .Where(p => p.IsUse)
                    .Where(p => p.ParameterType == EncsParameterType.Sp);
                foreach (var p in deviceTuParameters)
                {
                    isUpdate = true;
                    p.IedEven = evenDevice;
                    _parametersAdressing.Add(p);
                }
                if (isUpdate)
                    evenDevice = !evenDevice;
            }

            foreach (var d in _parentViewModel.Devices.ListDevices)
            {
                var isUpdate = false;
                var deviceTsOprosaParameters = d
                                                .Parameters
                                                .Where(p => p.IsUse)
                                                .Where(p => p.ParameterType == EncsParameterType.TsOprosa);
                foreach (var p in deviceTsOprosaParameters)
                {
                    isUpdate = true;
                    p.IedEven = evenDevice;
                    _parametersAdressing.Add(p);
                }
                if (isUpdate)
                    evenDevice = !evenDevice;
            }
            // Reserve devices contribute only their TsOprosa rows.
            foreach (var d in _parentViewModel.Devices.ListReserveDevices)
            {
                var isUpdate = false;
                var deviceTsOprosaParameters = d
                                                .Parameters
                                                .Where(p => p.IsUse)
                                                .Where(p => p.ParameterType == EncsParameterType.TsOprosa);
                foreach (var p in deviceTsOprosaParameters)
                {
                    isUpdate = true;
                    p.IedEven = evenDevice;
                    _parametersAdressing.Add(p);
                }
                if (isUpdate)
                    evenDevice = !evenDevice;
            }
            // Collision flags and the pooling-channel copy both have to be redone, because every
            // row in the list may be new.
            CheckAllAddressing();
            UpdatePoolingChannel();
        }

        #region Мониторинг
        #region Каналы

        /// <summary>
        /// Channel names, kept in channel order by InitChannels.
        /// </summary>
        public ObservableCollection<string> ListChannelName { get; set; }

        public ObservableCollection<Encm3V5Channel> Channels => _parentViewModel.ChannelsSetting.Channels;

        /// <summary>
        /// Holds the IP text returned and edited through PoolingChannelIp.
        /// </summary>
        private IP_adr _poolingChannelIp = new IP_adr();

        /// <summary>
        /// A fresh list is built on every read. A channel qualifies only with protocol index 0 and
        /// enum index 0, interface port index below 1, port enum index 0, and server socket state.
        /// A null Protocol or InterfacePort turns the lifted comparison false, so that channel is
        /// left out.
        /// </summary>
        public List<Encm3V5Channel> PoolingChannels => _parentViewModel
                                                        .ChannelsSetting
                                                        .Channels
                                                        .Where(c => c.Protocol?.Index == 0
                                                                    && c.Protocol?.EnumIndex == 0
                                                                    && c.InterfacePort?.Index < 1
                                                                    && c.InterfacePort?.EnumIndex == 0
                                                                    && c.SocketState == Encm3V5SocketState.Server)
                                                        .ToList();

        private Encm3V5Channel _poolingChannel;

        /// <summary>
        /// On the first read with nothing selected, the first candidate is taken and then
        /// propagated. If there are no candidates the value stays null. Setting a value always
        /// propagates it.
        /// </summary>
        public Encm3V5Channel PoolingChannel
        {
            get
            {
                if (_poolingChannel == null)
                {
                    _poolingChannel = PoolingChannels?.Count > 0 ? PoolingChannels.First() : _poolingChannel;
                    if (_poolingChannel != null)
                        UpdatePoolingChannel();
                }
                return _poolingChannel;
            }
            set
            {
                _poolingChannel = value;
                UpdatePoolingChannel();
            }
        }

        /// <summary>
        /// Remembered interface port, so PoolingChannelIp is re-announced only when the port index
        /// changes.
        /// </summary>
        private EnumDescriptor _lastPoolingChannelInterfacePort;

        /// <summary>
        /// When the selected channel is still a candidate, the method compares its port index with
        /// the remembered one. A null remembered port counts as a change, so the first pass always
        /// raises the notification. Each row then gets its address entry at the channel's position
        /// in Channels, which assumes the row entries follow the Channels order. The monitoring
        /// values are cleared whether or not a channel was applied.
        /// </summary>
        public void UpdatePoolingChannel()
        {
            OnPropertyChanged("PoolingChannel");
            if (_poolingChannel != null
                && PoolingChannels?.IndexOf(_poolingChannel) > -1)
            {
                if (_poolingChannel.InterfacePort.Index != _lastPoolingChannelInterfacePort?.Index)
                    OnPropertyChanged("PoolingChannelIp");
                _lastPoolingChannelInterfacePort = _poolingChannel.InterfacePort;

                foreach (var p in ParametersAdressing)
                    p.MonitorPoolingChannelAddress = p.EncsChannelAddresses[Channels.IndexOf(_poolingChannel)];
            }
            ClearPoolingChannel();
        }

        /// <summary>
        /// One-shot flag set by the PoolingChannelIp setter and consumed by the next read.
        /// </summary>
        private bool _changeIp;

        /// <summary>
        /// A normal read takes the IP of the LAN that the pooling channel's interface port index
        /// points to, or an empty string when no channel is selected. After a set, the next read
        /// returns the typed value once and resets the flag. Reads after that go back to the LAN's
        /// IP.
        /// </summary>
        public string PoolingChannelIp
        {
            get
            {
                if (!_changeIp)
                    _poolingChannelIp.IPstring = PoolingChannel == null ? ""
                        : _parentViewModel.NetWorkLans.ListNetWorkLans[PoolingChannel.InterfacePort.Index].MyIP.IPstring;
                else
                    _changeIp = false;
                return _poolingChannelIp.IPstring;
            }
            set
            {
                _changeIp = true;
                _poolingChannelIp.IPstring = value;
                OnPropertyChanged("PoolingChannelIp");
            }
        }

        /// <summary>
        /// Re-announces both properties so bindings re-read the candidate list and the selection
        /// after channels change.
        /// </summary>
        public void UpdatePoolingChannels()
        {
            OnPropertyChanged("PoolingChannel");
            OnPropertyChanged("PoolingChannels");
        }


        /// <summary>
        /// Resets every row's monitoring fields to blank, zero or false. The time field becomes "-"
        /// rather than empty.
        /// </summary>
        public void ClearPoolingChannel()
        {
            foreach (var p in ParametersAdressing)
            {
                p.TypeKadrString = string.Empty;
                p.ValuePrint = false;
                p.ValueString = string.Empty;
                p.ValidPrint = false;
                p.ValueValidString = string.Empty;
                p.ValueTimeString = "-";
                p.ValueCotString = string.Empty;
                p.SporadicCount = 0;
                p.NotSporadicCount = 0;
            }
        }

        #endregion

        private bool _isPooling;

        public bool IsPooling
        {
            get { return _isPooling; }
            set
            {
                _isPooling = value;
                OnPropertyChanged("IsPooling");
            }
        }

        #endregion

        /// <summary>
        /// Only stores the parent and creates empty collections, so the rows stay empty until
        /// UpdateParameters runs.
        /// </summary>
        public Encm3V5ChannelsAdressing(Encm3V5ViewModel viewModel)
        {
            _parentViewModel = viewModel;
            ParametersAdressing = new ObservableCollection<EncsParameterAddress>();
            ListChannelName = new ObservableCollection<string>();
        }

        /// <summary>
        /// Re-announces the lists and visibilities that depend on the feature set and lets each row
        /// refresh too.
        /// </summary>
        public void UpdateVersion()
        {
            OnPropertyChanged("ListAddressTableVisibility");
            OnPropertyChanged("ListAddressTable");
            OnPropertyChanged("ListAddressTypeVisibility");
            OnPropertyChanged("ListAddressType");
            foreach (var p in ParametersAdressing)
                p.UpdateVersion();
        }

        /// <summary>
        /// Pads each row's channel entries and the name list up to the channel count. Entry i is
        /// built from Channels[i] and starts enabled, and existing entries are kept, never removed.
        /// If ChannelsSetting is null, the lifted comparison is false and nothing is added.
        /// </summary>
        public void InitChannels()
        {
            foreach (var p in ParametersAdressing)
                for (var i = p.EncsChannelAddresses.Count; i < _parentViewModel.ChannelsSetting?.Channels.Count; i++)
                    p.EncsChannelAddresses.Add(new EncsChannelAddress(p,
                        _parentViewModel.ChannelsSetting?.Channels[i], p.ParameterType, true));
            for (var i = ListChannelName.Count; i < _parentViewModel.ChannelsSetting?.Channels.Count; i++)
                ListChannelName.Add(_parentViewModel.ChannelsSetting?.Channels[i].Name);
        }

        /// <summary>
        /// When true, CheckAllAddressing returns at once and leaves the current flags unchanged.
        /// </summary>
        public bool NotCheckAddresses { get; set; }

        /// <summary>
        /// Clears every flag, then handles each channel index in turn. For that channel it groups
        /// the enabled, non-disabled entries by their computed Address and flags every member of a
        /// group with two or more entries. Each flag assignment also notifies the parent row.
        /// </summary>
        public void CheckAllAddressing()
        {
            if(NotCheckAddresses)
                return;
            foreach (var g in ParametersAdressing)
                g.EncsChannelAddresses.ForEach(c => c.UncorrectingAddress = false);
            for (var n = 0; n < _parentViewModel.ChannelsSetting.Channels.Count; n++)
            {
                #region ТС, Ти
                // Every kind except Tu and Sp, meaning Ts, Ti and TsOprosa, shares one address
                // space per channel. Example: a Ts row and a Ti row both at address 5 are both
                // flagged.
                ParametersAdressing.Select(p => p.EncsChannelAddresses[n])
                                            .Where(p => p.ParameterType != EncsParameterType.Tu
                                            && p.ParameterType != EncsParameterType.Sp)
                                            .Where(p => p.Enable)
                                            .Where(p => !p.IsAddressDisable)
                                            .GroupBy(p => p.Address)
                                            .Where(g => g.Count() > 1)
                                            .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                #endregion
                #region ТУ

                // Because && binds tighter than ||, each filter keeps Tu rows of one TuIndex plus
                // every Sp row. Two Tu rows with indexes 0 and 1 at the same address are therefore
                // not flagged, while an Sp row matching either one is.
                if (Encm3V5Features.DeviceParameterTuIsDouble(_parentViewModel))
                {
                    ParametersAdressing.Select(p => p.EncsChannelAddresses[n])
                        .Where(p => p.ParameterType == EncsParameterType.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 0
                        || p.ParameterType == EncsParameterType.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable)
                        .GroupBy(p => p.Address)
                        .Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                    ParametersAdressing.Select(p => p.EncsChannelAddresses[n])
                        .Where(p => p.ParameterType == EncsParameterType.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 1
                        || p.ParameterType == EncsParameterType.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable)
                        .GroupBy(p => p.Address)
                        .Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                }
                else
                {
                    // Without double Tu, all Tu and Sp rows share one address space per channel.
                    ParametersAdressing.Select(p => p.EncsChannelAddresses[n])
                        .Where(p => p.ParameterType == EncsParameterType.Tu
                        || p.ParameterType == EncsParameterType.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable)
                        .GroupBy(p => p.Address)
                        .Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                }
                #endregion
            }
        }
    }
}

/*
 * Builds and checks the address view of every used device parameter on every channel, and drives
 * the monitoring of one selected channel. EncsChannelAddress pairs one parameter with one channel.
 * It derives that cell's address from the channel's start address plus an entry of the parent's
 * Addresses table, and passes edits and flag changes back to the parent. EncsChannelsAdressing
 * collects the used parameters of all devices into one ordered list and alternates their IedEven
 * flag per device. It marks duplicate addresses on each channel and points each parameter's
 * monitoring cell at the chosen pooling channel. InitChannels must add a cell for every channel
 * before CheckAllAddressing or UpdatePoolingChannel index EncsChannelAddresses by channel
 * position.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One cell of the addressing grid: a parameter seen through one channel. Most setters end by
    /// calling into the parent parameter, so changing one cell can refresh or recheck all its
    /// sibling cells.
    /// </summary>
    public class EncsChannelAddress : NotifyPropertyChanged
    {
        EncsParameterAddress _parentEncsParameterAddress;
        EncsChannel _channel;

        public EncsParameterAddress ParentParameter
        {
            get { return _parentEncsParameterAddress; }
            set
            {
                _parentEncsParameterAddress = value;
                OnPropertyChanged("ParentParameter");
            }
        }

        public EncsChannel ParentChannel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                OnPropertyChanged("ParentChannel");
            }
        }

        public Brush Color { get { return Brushes.Green; } }

        public EncsParameterType ParameterType { get; set; }

        /// <summary>
        /// Read from the parent on every get, so a change to the parent's flag only reaches
        /// bindings when UpdateIedEven raises it.
        /// </summary>
        public bool IedEven
        {
            get
            {
                return _parentEncsParameterAddress.IedEven;
            }
        }

        #region Channel
        public string ChannelName
        {
            get
            {
                return _channel.Name;
            }
        }

        public string ChannelInterfaceName
        {
            get
            {
                return _channel.InterfaceName;
            }
        }

        /// <summary>
        /// Each of the five start address setters writes through to the shared channel object. This
        /// moves the derived Address of every parameter on that channel, so the parent's
        /// CheckAllAddressing is called straight after the write.
        /// </summary>
        public string ChannelStartAddressTsString
        {
            get
            {
                return _channel.StartAdressTsString;
            }
            set
            {
                _channel.StartAdressTsString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTiString
        {
            get
            {
                return _channel.StartAdressTiString;
            }
            set
            {
                _channel.StartAdressTiString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTsOprosaString
        {
            get
            {
                return _channel.StartAdressTsOprosaString;
            }
            set
            {
                _channel.StartAdressTsOprosaString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTuString
        {
            get
            {
                return _channel.StartAdressTuString;
            }
            set
            {
                _channel.StartAdressTuString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressSpString
        {
            get
            {
                return _channel.StartAdressSpString;
            }
            set
            {
                _channel.StartAdressSpString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems
        {
            get { return _channel.ChannelContextMenuItems;}
        }
        #endregion Channel

        #region Addressing
        /// <summary>
        /// True only for Ti cells whose channel picks table 0 and address type 1; only then does
        /// Address switch to the Modbus formula.
        /// </summary>
        private bool IsModbusAddressType
        {
            get
            {
                return ParameterType == EncsParameterType.Ti && _channel.SelectAdrOutTable == 0 && _channel.SelectAdrType == 1;
            }
        }

        /// <summary>
        /// Параметр зависящий от настроек версии прибора глобальных настроек адреса
        /// </summary>
        public uint CurrentAddress
        {
            get
            {
                // The channel's SelectAdrOutTable is used as an index into the parent's Addresses,
                // so it must stay within that array's bounds.
                return _parentEncsParameterAddress.Addresses[_channel.SelectAdrOutTable];
            }
        }

        /// <summary>
        /// Параметр зависящий от настроек версии прибора глобальных настроек адреса
        /// </summary>
        public uint CurrentModbusAddress
        {
            get
            {
                // Doubles the table address and adds 0x2000, keeping 24 bits; for CurrentAddress 5
                // this gives 10 + 8192 = 8202.
                return (CurrentAddress * 2 + 0x2000) & 0xFFFFFF;
            }
        }

        public bool IsAddressDisable
        {
            // Looks only at entry 0 of Addresses, whatever table the channel selects. When it
            // equals 0xFFFF, the cell shows "-" and CheckAllAddressing leaves it out of every
            // duplicate group.
            get { return _parentEncsParameterAddress.Addresses[0] == 0xFFFF; }
        }

        /// <summary>
        /// Базовый адрес параметра не зависящий от настроек версии прибора глобальных настроек адреса (предыдущий тип по умолчанию)
        /// </summary>
        public uint BaseAddress
        {
            get
            {
                // Picks the channel start address matching the parameter type and adds the table
                // address, keeping 24 bits. For example, StartAdressTs 1000 plus CurrentAddress 24
                // gives 1024. A type outside these five yields 0.
                if (ParameterType == EncsParameterType.Ts)
                    return (_channel.StartAdressTs + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.TsOprosa)
                    return (_channel.StartAdressTsOprosa + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.Ti)
                    return (_channel.StartAdressTi + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.Tu)
                    return (_channel.StartAdressTu + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.Sp)
                    return (_channel.StartAdressSp + CurrentAddress) & 0xFFFFFF;
                return 0;
            }
        }

        /// <summary>
        /// Параметр зависящий от настроек версии прибора глобальных настроек адреса
        /// </summary>
        public uint Address
        {
            get
            {
                // In the Modbus case the sum is cut to 16 bits. For example, StartAdressTi 100
                // plus CurrentModbusAddress 8202 gives 8302. Every other case falls back to
                // BaseAddress. This value is the key CheckAllAddressing groups on.
                if (ParameterType  == EncsParameterType.Ti && IsModbusAddressType)
                    return (_channel.StartAdressTi + CurrentModbusAddress) & 0xFFFF;
                else
                    return BaseAddress;
            }
        }

        public string AddressToolTip
        {
            get { return Properties.Localization.IedParameterAddressPropertyFullDescription; }
        }

        public string AddressString
        {
            get { return !IsAddressDisable ? Address.ToString() : "-"; }
        }

        /// <summary>
        /// Refreshes this cell's text and then every sibling cell of the same parameter, because
        /// they all read the same parent Addresses. The parent's monitoring string is refreshed
        /// last.
        /// </summary>
        public void UpdateAddressString()
        {
            OnPropertyChanged("AddressString");
            _parentEncsParameterAddress.EncsChannelAddresses.ForEach(c => { c.UpdateAddressing(); });
            _parentEncsParameterAddress.UpdateMonitoringAddresString();
        }

        private bool _select;
        public bool Select
        {
            get
            {
                return _select;
            }
            set
            {
                // Stores the flag first, so the parent's UpdateSelect sees the new value.
                _select = value;
                OnPropertyChanged("Select");
                _parentEncsParameterAddress.UpdateSelect();
            }
        }


        private bool _enable;
        public bool Enable
        {
            get
            {
                // Tu and Sp cells ignore the stored flag and follow the channel's EnableTU, so
                // setting Enable on them has no visible effect on the getter.
                if (ParameterType == EncsParameterType.Tu || ParameterType == EncsParameterType.Sp)
                {
                    if (!_channel.EnableTU)
                        return false;
                    return true;
                }
                return _enable;
            }
            set
            {
                // While the parent device is reserving, writes are dropped for every type except
                // TsOprosa. After a write, the parent recomputes its address and then its enable
                // state, in that order.
                if (_parentEncsParameterAddress.ParentDevice.IsReserving && ParameterType != EncsParameterType.TsOprosa)
                    return;
                _enable = value;
                OnPropertyChanged("Enable");
                _parentEncsParameterAddress.UpdateAddress();
                _parentEncsParameterAddress.UpdateEnable();
            }
        }

        private bool _uncorrectingAddress;
        /// <summary>
        /// Written by CheckAllAddressing, which first clears it on every cell and then sets it on
        /// each clash. Each write notifies the parent, so one check triggers many
        /// UpdateUncorrectingAddress calls.
        /// </summary>
        public bool UncorrectingAddress
        {
            get { return _uncorrectingAddress; }
            set
            {
                _uncorrectingAddress = value;
                OnPropertyChanged("UncorrectingAddress");
                _parentEncsParameterAddress.UpdateUncorrectingAddress();
            }
        }

        /// <summary>
        /// The enable argument is only visible through Enable for Ts, Ti and TsOprosa cells;
        /// InitChannels passes true.
        /// </summary>
        public EncsChannelAddress(EncsParameterAddress parentEncsParameterAddress, EncsChannel channel, EncsParameterType parameterType, bool enable)
        {
            _parentEncsParameterAddress = parentEncsParameterAddress;
            _channel = channel;
            ParameterType = parameterType;
            _enable = enable;
        }

        public void UpdateIedEven()
        {
            OnPropertyChanged("IedEven");
        }

        /// <summary>
        /// Raises changes only; Address and Enable are recomputed by their getters when bindings
        /// read them.
        /// </summary>
        public void UpdateAddressing()
        {
            OnPropertyChanged("Address");
            OnPropertyChanged("AddressString");
            OnPropertyChanged("Enable");
        }

        public void UpdateEnabling()
        {
            OnPropertyChanged("Enable");
        }

        #endregion Addressing
    }

    /// <summary>
    /// Owns the flat, ordered parameter list for the addressing table and the pooling channel
    /// monitor. It rebuilds the list from the devices, and it rechecks all addresses whenever the
    /// list or the shared address settings change.
    /// </summary>
    public class EncsChannelsAdressing : NotifyPropertyChanged
    {
        private Encs3mV2ViewModel _parentViewModel;

        #region AddressParameters
        public Visibility ListAddressTableVisibility
        {
            get
            {
                // The visibility and both option lists come from Encs3mV2Features for the current
                // view model; UpdateVersion re-raises them.
                return Encs3mV2Features.ListAddressTableVisibility(_parentViewModel);
            }
        }

        public List<string> ListAddressTable
        {
            get
            {
                return Encs3mV2Features.GetListAddressTable(_parentViewModel);
            }
        }

        private byte _currentAddressTable { get; set; }
        public byte CurrentAddressTable
        {
            get
            {
                return _currentAddressTable;
            }
            set
            {
                // Only the stored value changes here and no change is raised for
                // CurrentAddressTable itself. Each listed parameter is told to recompute its
                // address, which is how the new table takes effect.
                _currentAddressTable = value;
                foreach (EncsParameterAddress parameter in ParametersAdressing)
                    parameter.UpdateAddress();
            }
        }

        public Visibility ListAddressTypeVisibility
        {
            get
            { 
                return Encs3mV2Features.ListAddressTypeVisibility(_parentViewModel, this);
            }
        }

        public List<string> ListAddressType
        {
            get
            {
                return Encs3mV2Features.GetListAddressType(_parentViewModel);
            }
        }

        private byte _currentAddressType { get; set; }
        public byte CurrentAddressType
        {
            get
            {
                return _currentAddressType;
            }
            set
            {
                // Same pattern as CurrentAddressTable: store the value, then ask every listed
                // parameter to recompute its address.
                _currentAddressType = value;
                foreach (EncsParameterAddress parameter in ParametersAdressing)
                    parameter.UpdateAddress();
            }
        }

        private ObservableCollection<EncsParameterAddress> _parametersAdressing;
        public ObservableCollection<EncsParameterAddress> ParametersAdressing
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

        /// <summary>
        /// Appends one device's used Tu parameters and flips evenDevice once if the device had any.
        /// The flag is passed by ref so the alternation continues across devices and groups.
        /// </summary>
        public void UpdateParametersDeviceTu(EncsDevice device, ref bool evenDevice)
        {
            bool hasUse = false;
            foreach (EncsParameterAddress tu in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == EncsParameterType.Tu))
            {
                hasUse = true;
                tu.IedEven = evenDevice;
                // In double mode each Tu parameter is cast to ParameterAddressTuDouble, and its
                // two ListTu entries are listed instead of it. IedEven is set on the outer
                // parameter only.
                if (Encs3mV2Features.DeviceParameterTuIsDouble(_parentViewModel))
                {
                    _parametersAdressing.Add((EncsParameterAddress)((ParameterAddressTuDouble)tu).ListTu[0]);
                    _parametersAdressing.Add((EncsParameterAddress)((ParameterAddressTuDouble)tu).ListTu[1]);
                }
                else
                    _parametersAdressing.Add(tu);
            }
            if (hasUse)
                evenDevice = !evenDevice;
        }

        public void UpdateParametersTu(ref bool evenDevice)
        {
            foreach (EncsDevice device in _parentViewModel.Devices.ListDevices)
                UpdateParametersDeviceTu(device, ref evenDevice);
        }

        /// <summary>
        /// Rebuilds the list in a fixed group order: Ts, Ti, Tu, Sp and TsOprosa of the main
        /// devices, then TsOprosa of the reserve devices. IedEven flips after each device that
        /// contributed to a group, and it carries over between groups. For example, with devices A
        /// (2 Ts), B (no Ts) and C (1 Ts), A's Ts get false, C's get true, and Ti starts at false
        /// again.
        /// </summary>
        public void UpdateParameters()
        {
            bool evenDevice = false;
            // The same parameter objects are re-added, so a rebuild keeps their channel cells and
            // only resets their order and IedEven.
            _parametersAdressing.Clear();
            foreach (EncsDevice device in _parentViewModel.Devices.ListDevices)
            {
                bool hasUse = false;
                foreach (EncsParameterAddress ts in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == EncsParameterType.Ts))
                {
                    hasUse = true;
                    ts.IedEven = evenDevice;
                    _parametersAdressing.Add(ts);
                }
                if (hasUse) evenDevice = !evenDevice;
            }

            foreach (EncsDevice device in _parentViewModel.Devices.ListDevices)
            {
                bool hasUse = false;
                foreach (EncsParameterAddress ti in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == EncsParameterType.Ti))
                {
                    hasUse = true;
                    ti.IedEven = evenDevice;
                    _parametersAdressing.Add(ti);
                }
                if (hasUse) evenDevice = !evenDevice;
            }

            UpdateParametersTu(ref evenDevice);

            foreach (EncsDevice device in _parentViewModel.Devices.ListDevices)
            {
                bool hasUse = false;
                foreach (EncsParameterAddress sp in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == EncsParameterType.Sp))
                {
                    hasUse = true;
                    sp.IedEven = evenDevice;
                    _parametersAdressing.Add(sp);
                }
                if (hasUse) evenDevice = !evenDevice;
            }

            foreach (EncsDevice device in _parentViewModel.Devices.ListDevices)
            {
                bool hasUse = false;
                foreach (EncsParameterAddress tsOp in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == EncsParameterType.TsOprosa))
                {
                    hasUse = true;
                    tsOp.IedEven = evenDevice;
                    _parametersAdressing.Add(tsOp);
                }
                if (hasUse) evenDevice = !evenDevice;
            }

            // Reserve devices add only their TsOprosa parameters, at the end of the list.
            foreach (EncsDevice device in _parentViewModel.Devices.ListReserveDevices)
            {
                bool hasUse = false;
                foreach (EncsParameterAddress tsOp in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == EncsParameterType.TsOprosa))
                {
                    hasUse = true;
                    tsOp.IedEven = evenDevice;
                    _parametersAdressing.Add(tsOp);
                }
                if (hasUse) evenDevice = !evenDevice;
            }
            // Duplicates are checked on the new list before the pooling channel is re-pointed,
            // which also clears all monitoring values.
            CheckAllAddressing();
            UpdatePoolingChannel();
        }

        #endregion AddressParameters

        #region Monitoring

        public ObservableCollection<string> ListChannelName { get; set; }

        public ObservableCollection<EncsChannel> Channels
        {
            get { return _parentViewModel.ChannelsSetting.Channels; }
        }

        /// <summary>
        /// Recomputed on each read: it keeps server-socket channels whose protocol index and enum
        /// index are 0 and whose port has enum index 0 and index below 2. A channel with a null
        /// Protocol or InterfacePort fails these comparisons and is left out.
        /// </summary>
        public List<EncsChannel> PoolingChannels
        {
            get
            {
                return _parentViewModel.ChannelsSetting.Channels
                    .Where(c => c.Protocol?.Index == 0 &&
                                c.Protocol?.EnumIndex == 0 && 
                                c.InterfacePort?.Index < 2 && 
                                c.InterfacePort?.EnumIndex == 0 &&
                                c.SocketState == EncsSocketState.Server)
                    .ToList();
            }
        }

        private EncsChannel _poolingChannel;
        public EncsChannel PoolingChannel
        {
            get
            {
                // Lazily picks the first qualifying channel. The field is assigned before
                // UpdatePoolingChannel runs, so a binding that reads the property during that
                // notification does not repeat the selection.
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

        EnumDescriptor _lastPoolingChannelInterfacePort;
        /// <summary>
        /// Re-points monitoring only while the chosen channel still qualifies. The monitoring cell
        /// of each parameter is the cell at the channel's index in Channels, which matches the
        /// order InitChannels appends cells in.
        /// </summary>
        public void UpdatePoolingChannel()
        {
            OnPropertyChanged("PoolingChannel");

            if (_poolingChannel != null && PoolingChannels?.IndexOf(_poolingChannel) > -1)
            {
                // The IP text only changes with the port, so its change is raised only when the
                // port index differs from the last one seen; null on the first pass.
                if (_poolingChannel.InterfacePort.Index != _lastPoolingChannelInterfacePort?.Index)
                    OnPropertyChanged("PoolingChannelIp");

                _lastPoolingChannelInterfacePort = _poolingChannel.InterfacePort;

                foreach (EncsParameterAddress parameter in ParametersAdressing)
                {
                    parameter.MonitorPoolingChannelAddress = parameter.EncsChannelAddresses[Channels.IndexOf(_poolingChannel)];
                }
            }
            
            // Runs even when no valid channel is chosen, so every change of pooling channel wipes
            // the shown values.
            ClearPoolingChannel();
        }

        bool _changeIp = false;
        IP_adr _poolingChannelIp = new IP_adr();
        public string PoolingChannelIp
        {
            get
            {
                // A typed value survives exactly one read. The setter raises a change, the next
                // get returns the typed text and clears the flag, and any later get reloads the IP
                // of the LAN at the channel's InterfacePort.Index. With no pooling channel the
                // text becomes empty. Reading PoolingChannel here can trigger its lazy selection.
                if (!_changeIp)
                {
                    _poolingChannelIp.IPstring = (PoolingChannel == null) ? "" : _parentViewModel.NetWorkLans.ListNetWorkLans[PoolingChannel.InterfacePort.Index].MyIP.IPstring;
                }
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
        /// Called when the channel set changes, so bindings re-read the filtered list and the lazy
        /// selection.
        /// </summary>
        public void UpdatePoolingChannels()
        {
            OnPropertyChanged("PoolingChannel");
            OnPropertyChanged("PoolingChannels");
        }

        /// <summary>
        /// Resets every monitoring field of each listed parameter. The time shows "-" and the
        /// counters return to zero.
        /// </summary>
        public void ClearPoolingChannel()
        {
            foreach (EncsParameterAddress p in ParametersAdressing)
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
        #endregion Monitoring

        /// <summary>
        /// Both collections are created once and kept; later rebuilds only clear and refill
        /// ParametersAdressing.
        /// </summary>
        public EncsChannelsAdressing(Encs3mV2ViewModel viewModel)
        {
            _parentViewModel = viewModel;
            ParametersAdressing = new ObservableCollection<EncsParameterAddress>();
            ListChannelName = new ObservableCollection<string>();
        }

        /// <summary>
        /// The parent rows are refreshed first, then each parameter updates itself for the new
        /// device version.
        /// </summary>
        public void UpdateVersion()
        {
            OnPropertyChanged("ListAddressTableVisibility");
            OnPropertyChanged("ListAddressTable");

            OnPropertyChanged("ListAddressTypeVisibility");
            OnPropertyChanged("ListAddressType");

            foreach (EncsParameterAddress parameter in ParametersAdressing)
                parameter.UpdateVersion();
        }

        /// <summary>
        /// Only appends: each parameter gets cells for the channels past its current count,
        /// enabled, and names are added the same way. Cells or names are never removed, so counts
        /// only grow. When ChannelsSetting is null, the comparison is false and nothing is added.
        /// </summary>
        public void InitChannels()
        {
            foreach (EncsParameterAddress parameter in ParametersAdressing)
                for (int i = parameter.EncsChannelAddresses.Count; i < _parentViewModel.ChannelsSetting?.Channels.Count; i++)
                    parameter.EncsChannelAddresses.Add(new EncsChannelAddress(parameter, _parentViewModel.ChannelsSetting?.Channels[i], parameter.ParameterType, true));

            for (int i = ListChannelName.Count; i < _parentViewModel.ChannelsSetting?.Channels.Count; i++)
                ListChannelName.Add((_parentViewModel.ChannelsSetting?.Channels[i].Name));
        }

        public bool NotCheckAddresses { get; set; }
        /// <summary>
        /// NotCheckAddresses lets callers hold back checking, for example during bulk changes,
        /// since every start address edit calls it.
        /// </summary>
        public void CheckAllAddressing()
        {
            if (NotCheckAddresses)
                return;
            //Сбрасывем все адреса как корректные
            foreach (EncsParameterAddress parameter in ParametersAdressing)
                parameter.EncsChannelAddresses.ForEach(c => { c.UncorrectingAddress = false; });

            // Each channel is checked on its own. Index i is used directly on every parameter's
            // EncsChannelAddresses, so each list must hold at least as many cells as there are
            // channels. Ts, Ti and TsOprosa share one address space per channel. Only enabled
            // cells whose address is not disabled take part, and every member of a group with two
            // or more equal addresses is marked.
            for (int i = 0; i < _parentViewModel.ChannelsSetting.Channels.Count; i++)
            {
                //проверка ТС и ТИ
                ParametersAdressing
                    .Select(p => p.EncsChannelAddresses[i])
                    .Where(p => p.ParameterType != EncsParameterType.Tu && p.ParameterType != EncsParameterType.Sp)
                    .Where(p => p.Enable)
                    .Where(p => !p.IsAddressDisable)
                    .GroupBy(p => p.Address)
                    .Where(g => g.Count() > 1)
                    .ForEach(g =>
                    {
                        // All cells sharing the address are marked, not just the later ones, so
                        // each clashing row shows the error.
                        g.ForEach(c => { c.UncorrectingAddress = true; });
                    });

                //проверка ТУ
                if (Encs3mV2Features.DeviceParameterTuIsDouble(_parentViewModel))
                {
                    // In double mode Tu halves are checked in two passes, index 0 with Sp and
                    // index 1 with Sp. A TuIndex 0 and a TuIndex 1 cell both at address 10 do not
                    // clash. An Sp at 10 clashes with either half, and both cells of that pair are
                    // marked.
                    ParametersAdressing
                        .Select(p => p.EncsChannelAddresses[i])
                        .Where(p => (p.ParameterType == EncsParameterType.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 0) || p.ParameterType == EncsParameterType.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable)
                        .GroupBy(p => p.Address)
                        .Where(g => g.Count() > 1)
                        .ForEach(g =>
                        {
                            g.ForEach(c => { c.UncorrectingAddress = true; });
                        });

                    // Second pass for TuIndex 1. An Sp cell can be marked by either pass; clearing
                    // happens only at the start of the whole check.
                    ParametersAdressing
                        .Select(p => p.EncsChannelAddresses[i])
                        .Where(p => (p.ParameterType == EncsParameterType.Tu && ((ParameterAddressTu)p.ParentParameter).TuIndex == 1) || p.ParameterType == EncsParameterType.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable)
                        .GroupBy(p => p.Address)
                        .Where(g => g.Count() > 1)
                        .ForEach(g =>
                        {
                            g.ForEach(c => { c.UncorrectingAddress = true; });
                        });
                }
                else
                {
                    // Without double mode, Tu and Sp cells form a single address space per
                    // channel.
                    ParametersAdressing
                        .Select(p => p.EncsChannelAddresses[i])
                        .Where(p => p.ParameterType == EncsParameterType.Tu || p.ParameterType == EncsParameterType.Sp)
                        .Where(p => p.Enable)
                        .Where(p => !p.IsAddressDisable)
                        .GroupBy(p => p.Address)
                        .Where(g => g.Count() > 1)
                        .ForEach(g =>
                        {
                            g.ForEach(c => { c.UncorrectingAddress = true; });
                        });
                }
            }
        }
    }
}

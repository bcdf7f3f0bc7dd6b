using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The addressing of all parameters of the polled devices in the upstream channels: the
    /// parameters in order (TS, TI, TU, SP, TS of polling, TS of polling of the reserve devices),
    /// each with one address per channel, the check of duplicate addresses and the channel whose
    /// values the monitor shows.
    /// </summary>
    public class ChannelsAdressing : NotifyPropertyChanged
    {
        private readonly EnmuViewModel _viewModel;
        private Channel _pollingChannel;
        private bool _isPolling;

        public ChannelsAdressing(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            ParametersAdressing = new ObservableCollection<ParameterAddress>();
            ParametersTu = new ObservableCollection<ParameterAddressTuDouble>();
            ListChannelName = new ObservableCollection<string>();
        }

        #region Address table and type

        public Visibility ListAddressTableVisibility => EnmuFeatures.ListAddressTableVisibility(_viewModel);

        public List<string> ListAddressTable => EnmuFeatures.GetListAddressTable(_viewModel);

        private byte _currentAddressTable;
        public byte CurrentAddressTable
        {
            get { return _currentAddressTable; }
            set
            {
                _currentAddressTable = value;
                foreach (var parameter in ParametersAdressing)
                    parameter.UpdateRtuAddress();
            }
        }

        public Visibility ListAddressTypeVisibility => EnmuFeatures.ListAddressTypeVisibility(_viewModel, this);

        public List<string> ListAddressType => EnmuFeatures.GetListAddressType(_viewModel);

        private byte _currentAddressType;
        public byte CurrentAddressType
        {
            get { return _currentAddressType; }
            set
            {
                _currentAddressType = value;
                foreach (var parameter in ParametersAdressing)
                    parameter.UpdateRtuAddress();
            }
        }

        #endregion

        #region Parameters

        public ObservableCollection<ParameterAddress> ParametersAdressing { get; set; }

        /// <summary>
        /// The TU pairs; their two halves stand in ParametersAdressing.
        /// </summary>
        public ObservableCollection<ParameterAddressTuDouble> ParametersTu { get; set; }

        /// <summary>
        /// Adds the used parameters of a type of the devices; the devices alternate IedEven.
        /// </summary>
        private void AddParameters(IEnumerable<Device> devices, ParameterTypeEnum type, ref bool evenDevice)
        {
            foreach (var device in devices)
            {
                var first = false;
                foreach (var parameter in device.Parameters.Where(p => p.IsUse).Where(p => p.ParameterType == type))
                {
                    first = true;
                    parameter.IedEven = evenDevice;
                    if (type == ParameterTypeEnum.Tu && parameter is ParameterAddressTuDouble pair)
                    {
                        ParametersTu.Add(pair);
                        foreach (var tu in pair.ListTu)
                        {
                            tu.IedEven = evenDevice;
                            ParametersAdressing.Add(tu);
                        }
                    }
                    else
                    {
                        ParametersAdressing.Add(parameter);
                    }
                }

                if (first)
                    evenDevice = !evenDevice;
            }
        }

        /// <summary>
        /// Collects the parameters of all devices again and gives each one its channel addresses.
        /// </summary>
        public void UpdateParameters()
        {
            var evenDevice = false;
            ParametersAdressing.Clear();
            ParametersTu.Clear();

            var devices = _viewModel.Devices.ListDevices;
            AddParameters(devices, ParameterTypeEnum.Ts, ref evenDevice);
            AddParameters(devices, ParameterTypeEnum.Ti, ref evenDevice);
            AddParameters(devices, ParameterTypeEnum.Tu, ref evenDevice);
            AddParameters(devices, ParameterTypeEnum.Sp, ref evenDevice);
            AddParameters(devices, ParameterTypeEnum.TsOprosa, ref evenDevice);
            AddParameters(_viewModel.Devices.ListReserveDevices, ParameterTypeEnum.TsOprosa, ref evenDevice);

            InitChannels();
            CheckAllAddressing();
            UpdatePollingChannel();
        }

        #endregion

        #region Channels

        public ObservableCollection<string> ListChannelName { get; set; }

        public ObservableCollection<Channel> Channels => _viewModel.ChannelsSetting?.Channels;

        /// <summary>
        /// Gives every parameter an address in each channel, and every channel its name.
        /// </summary>
        public void InitChannels()
        {
            var channels = Channels;
            if (channels == null)
                return;

            foreach (var parameter in ParametersAdressing)
            {
                for (var j = parameter.ChannelAddresses.Count; j < channels.Count; j++)
                {
                    if (parameter.ParameterType == ParameterTypeEnum.Sp)
                        parameter.ChannelAddresses.Add(new ChannelAddressSP(parameter, channels[j]));
                    else
                        parameter.ChannelAddresses.Add(new ChannelAddress(parameter, channels[j], parameter.ParameterType, true));
                }
                while (parameter.ChannelAddresses.Count > channels.Count)
                    parameter.ChannelAddresses.RemoveAt(parameter.ChannelAddresses.Count - 1);
            }

            ListChannelName.Clear();
            foreach (var channel in channels)
                ListChannelName.Add(channel.Name);
        }

        /// <summary>
        /// The channels the monitor can poll: IEC 104 servers.
        /// </summary>
        public List<Channel> PollingChannels => Channels?.Where(c => c.Protocol?.SeqIndex == 0 && c.Protocol?.EnumIndex == 0 && c.SocketState == SocketStateEnum.Server).ToList() ?? new List<Channel>();

        public Channel PollingChannel
        {
            get
            {
                if (_pollingChannel == null)
                {
                    _pollingChannel = PollingChannels.FirstOrDefault();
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
        /// Points the monitor address of each parameter at the polled channel and clears the
        /// values shown.
        /// </summary>
        public void UpdatePollingChannel()
        {
            OnPropertyChanged(nameof(PollingChannel));
            if (_pollingChannel != null && Channels != null)
            {
                var index = Channels.IndexOf(_pollingChannel);
                if (index >= 0)
                {
                    foreach (var parameter in ParametersAdressing)
                    {
                        if (index < parameter.ChannelAddresses.Count)
                            parameter.MonitorPollingChannelAddress = parameter.ChannelAddresses[index];
                    }
                }
            }
            ClearPollingChannel();
        }

        public void UpdatePollingChannels()
        {
            OnPropertyChanged(nameof(PollingChannels));
            OnPropertyChanged(nameof(PollingChannel));
        }

        public void ClearPollingChannel()
        {
            foreach (var parameter in ParametersAdressing)
            {
                parameter.TypeKadrString = String.Empty;
                parameter.ValuePrint = false;
                parameter.ValueString = String.Empty;
                parameter.ValidPrint = false;
                parameter.ValueValidString = String.Empty;
                parameter.ValueTimeString = "-";
                parameter.TimeValidPrint = false;
                parameter.ValueCotString = String.Empty;
                parameter.SporadicCount = 0;
                parameter.NotSporadicCount = 0;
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
        /// Set while many addresses change at once; the check runs once afterwards.
        /// </summary>
        public bool NotCheckAddresses { get; set; }

        /// <summary>
        /// Marks the addresses that stand more than once in a channel: TS, TI and TS of polling
        /// among themselves, TU (per half) and set points among themselves.
        /// </summary>
        public void CheckAllAddressing()
        {
            if (NotCheckAddresses || Channels == null)
                return;

            foreach (var parameter in ParametersAdressing)
                parameter.ChannelAddresses.ForEach(c => { c.UncorrectingAddress = false; });

            for (var index = 0; index < Channels.Count; index++)
            {
                if (Channels[index].Protocol == null)
                    continue;

                var addresses = ParametersAdressing.Where(p => index < p.ChannelAddresses.Count).Select(p => p.ChannelAddresses[index]).Where(c => c.Enable && !c.IsAddressDisable).ToList();

                foreach (var type in new[] { ParameterTypeEnum.Ts, ParameterTypeEnum.Ti, ParameterTypeEnum.TsOprosa })
                {
                    addresses.Where(c => c.ParameterType == type).GroupBy(c => c.Address).Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                }

                for (var tuIndex = 0; tuIndex < 2; tuIndex++)
                {
                    addresses.Where(c => (c.ParameterType == ParameterTypeEnum.Tu && (c.ParentParameter as ParameterAddressTu)?.TuIndex == tuIndex) || c.ParameterType == ParameterTypeEnum.Sp)
                        .GroupBy(c => c.Address).Where(g => g.Count() > 1)
                        .ForEach(g => g.ForEach(c => c.UncorrectingAddress = true));
                }
            }
        }

        #endregion

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(ListAddressTableVisibility));
            OnPropertyChanged(nameof(ListAddressTable));
            OnPropertyChanged(nameof(ListAddressTypeVisibility));
            OnPropertyChanged(nameof(ListAddressType));
            foreach (var parameter in ParametersAdressing)
                parameter.UpdateVersion();
        }
    }
}

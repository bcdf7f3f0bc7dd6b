using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EnsCommon;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// A channel to the control centre (a socket on the modem or the LAN): its port, protocol,
    /// IEC 104 address, what the centre may do over it and how parameters are addressed on it.
    /// </summary>
    public class Channel : NotifyPropertyChanged
    {
        private readonly EnkmV2ViewModel _viewModel;

        public Channel(EnkmV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            IP = new IpAddress2();
            // Removing is offered while more than one channel is left.
            RemoveChannel = new DelegateCommand(a => Remove(), p => _viewModel.Channels?.ListChannels.Count > 1);
        }

        /// <summary>
        /// Fills the choices with the first entries of their lists; a parameter's number within
        /// its group takes the low 8 bits of an address and the group number the 8 bits above.
        /// </summary>
        public void Init()
        {
            InterfacePort = InterfacePortList.FirstOrDefault();
            Protocol = ProtocolList.FirstOrDefault();
            ParameterAddressBitsCount = 8;
            ParameterGroupBitsCount = 8;
        }

        /// <summary>
        /// Number of the channel in the list, from 1.
        /// </summary>
        public int Index => (_viewModel.Channels?.ListChannels.IndexOf(this) ?? -1) + 1;

        /// <summary>
        /// Every second channel is shaded in the tables.
        /// </summary>
        public bool ChannelEven => Index % 2 == 0;

        private string _interfaceName;
        public string InterfaceName
        {
            get { return _interfaceName; }
            set
            {
                _interfaceName = value;
                OnPropertyChanged(nameof(InterfaceName));
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Name => string.IsNullOrEmpty(InterfaceName) ? string.Format("Socket-{0}", Index) : InterfaceName;

        public List<EnumDescriptor> InterfacePortList => EnkmV2Features.GetListChannelInterfacePort(_viewModel, (byte)Index);

        private EnumDescriptor _interfacePort;
        public EnumDescriptor InterfacePort
        {
            get { return _interfacePort; }
            set
            {
                _interfacePort = value;
                OnPropertyChanged(nameof(InterfacePort));
            }
        }

        public List<EnumDescriptor> ProtocolList => EnkmV2Features.GetListChannelProtocol(_viewModel);

        private EnumDescriptor _protocol;
        public EnumDescriptor Protocol
        {
            get { return _protocol; }
            set
            {
                _protocol = value;
                OnPropertyChanged(nameof(Protocol));
                UpdateChannelVisibility();
            }
        }

        private IpAddress2 _ip;
        public IpAddress2 IP
        {
            get { return _ip; }
            set
            {
                _ip = value;
                OnPropertyChanged(nameof(IP));
            }
        }

        public ushort Port { get; set; }

        public SocketStateEnum SocketState { get; set; }

        public ushort AsduAddress { get; set; }

        public bool EnableTU { get; set; }

        public bool EnableProgramming { get; set; }

        public bool EnableSynhTime { get; set; }

        public bool EnableSverhadaptive { get; set; }

        public bool NT { get; set; }

        public bool IV { get; set; }

        public bool CloseSessionAfte10MinOfSilence { get; set; }

        public bool SendBusy { get; set; }

        private byte _parameterAddressBitsCount;
        /// <summary>
        /// Bits of an address given to the parameter's number within its group; the group number
        /// takes the bits above them.
        /// </summary>
        public byte ParameterAddressBitsCount
        {
            get { return _parameterAddressBitsCount; }
            set
            {
                _parameterAddressBitsCount = value;
                OnPropertyChanged(nameof(ParameterAddressBitsCount));
                UpdateAddressing();
            }
        }

        private byte _parameterGroupBitsCount;
        public byte ParameterGroupBitsCount
        {
            get { return _parameterGroupBitsCount; }
            set
            {
                _parameterGroupBitsCount = value;
                OnPropertyChanged(nameof(ParameterGroupBitsCount));
            }
        }

        private bool _throughAddressing;
        /// <summary>
        /// Parameters numbered straight through instead of by group and position.
        /// </summary>
        public bool ThroughAddressing
        {
            get { return _throughAddressing; }
            set
            {
                _throughAddressing = value;
                OnPropertyChanged(nameof(ThroughAddressing));
                UpdateAddressing();
            }
        }

        public Visibility EnableSynhTimeVisibility => EnkmV2Features.ChannelEnableSynhTimeVisibility(_viewModel, Protocol);

        public Visibility EnableProgrammingVisibility => EnkmV2Features.ChannelEnableProgrammingVisibility(_viewModel, Protocol);

        public Visibility EnableSverhadaptiveVisibility => EnkmV2Features.ChannelEnableSverhadaptiveVisibility(_viewModel, Protocol);

        public Visibility CloseSessionAfte10MinOfSilenceVisibility => EnkmV2Features.ChannelCloseSessionAfte10MinOfSilenceeVisibility(_viewModel, Protocol);

        public Visibility SendBusyVisibility => EnkmV2Features.ChannelSendBusyVisibility(_viewModel, Protocol);

        public DelegateCommand RemoveChannel { get; set; }

        /// <summary>
        /// Takes the channel out of the list and out of every group's sets, then renumbers the rest.
        /// </summary>
        private void Remove()
        {
            _viewModel.Channels.ListChannels.Remove(this);
            _viewModel.Groups?.RemoveChannel(this);
            _viewModel.ChannelsAdressing?.ListChannelName.Clear();
            _viewModel.Devices?.ListDevices.ForEach(d => d.Init());
            _viewModel.Channels.UpdateNewChannels();
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Index));
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(ChannelEven));
        }

        /// <summary>
        /// After the protocol or the channel's place changed: the options it offers and its name.
        /// </summary>
        public void UpdateChannelVisibility()
        {
            UpdateName();
            OnPropertyChanged(nameof(EnableSynhTimeVisibility));
            OnPropertyChanged(nameof(EnableProgrammingVisibility));
            OnPropertyChanged(nameof(EnableSverhadaptiveVisibility));
            OnPropertyChanged(nameof(CloseSessionAfte10MinOfSilenceVisibility));
            OnPropertyChanged(nameof(SendBusyVisibility));
        }

        private void UpdateAddressing()
        {
            _viewModel.ChannelsAdressing?.ParametersAdressing?.ForEach(p =>
                p.ChannelsAddresses.Where(c => c.ParentChannel == this).ForEach(c => c.UpdateAddressing()));
        }

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(InterfacePortList));
            OnPropertyChanged(nameof(ProtocolList));
            UpdateChannelVisibility();
        }
    }
}

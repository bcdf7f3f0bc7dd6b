using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One NAT rule: a client on one interface reaches a server on another through a local port;
    /// the rule lives for LiveTime seconds. TCP rules unless IsUdp is set.
    /// </summary>
    public class NatItemSettings : NotifyPropertyChanged
    {
        private readonly Encs3mV2ViewModel _viewModel;
        private EnumDescriptor _ethClient;
        private EnumDescriptor _ethServer;
        private bool _isUdp;

        public NatItemSettings(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            Init();
        }

        /// <summary>
        /// Default rule: first interface on both sides, empty addresses and ports.
        /// </summary>
        public void Init()
        {
            EthClient = EthPortList.FirstOrDefault();
            EthServer = EthPortList.FirstOrDefault();
            ClientIp = new IpAddress2();
            ServerIp = new IpAddress2();
        }

        public List<EnumDescriptor> EthPortList
        {
            get { return Encs3mV2Features.GetListEthernetPort(_viewModel); }
        }

        public bool IsUdp
        {
            get { return _isUdp; }
            set
            {
                _isUdp = value;
                OnPropertyChanged(nameof(IsUdp));
                OnPropertyChanged(nameof(IsTcp));
            }
        }

        public bool IsTcp
        {
            get { return !IsUdp; }
        }

        public EnumDescriptor EthClient
        {
            get { return _ethClient; }
            set { _ethClient = value; OnPropertyChanged(nameof(EthClient)); }
        }

        public EnumDescriptor EthServer
        {
            get { return _ethServer; }
            set { _ethServer = value; OnPropertyChanged(nameof(EthServer)); }
        }

        public IpAddress2 ClientIp { get; set; }

        public IpAddress2 ServerIp { get; set; }

        public ushort LocalPort { get; set; }

        public ushort RemotePort { get; set; }

        public ushort LiveTime { get; set; }
    }
}

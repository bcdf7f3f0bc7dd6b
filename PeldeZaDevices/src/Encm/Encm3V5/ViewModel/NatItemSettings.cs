using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Правило NAT: клиент (интерфейс, IP, локальный порт) - сервер (интерфейс, IP, удаленный порт),
    /// время жизни; TCP или UDP.
    /// </summary>
    public class NatItemSettings : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public NatItemSettings(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            Init();
        }

        /// <summary>
        /// Начальные значения: первые интерфейсы, пустые адреса
        /// </summary>
        public void Init()
        {
            ClientIp = new IpAddress2();
            ServerIp = new IpAddress2();
            EthClient = EthPortList.Count > 0 ? EthPortList[0] : null;
            EthServer = EthPortList.Count > 0 ? EthPortList[0] : null;
        }

        public List<EnumDescriptor> EthPortList => Encm3V5Features.GetListEthernetPort(_viewModel);

        public bool IsUdp { get; set; }
        public bool IsTcp => !IsUdp;

        public EnumDescriptor EthClient { get; set; }
        public IpAddress2 ClientIp { get; set; }
        public ushort LocalPort { get; set; }

        public EnumDescriptor EthServer { get; set; }
        public IpAddress2 ServerIp { get; set; }
        public ushort RemotePort { get; set; }

        public ushort LiveTime { get; set; }
    }
}

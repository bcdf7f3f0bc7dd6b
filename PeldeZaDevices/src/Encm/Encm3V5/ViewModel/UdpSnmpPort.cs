using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// UDP порт опроса: локальный и удаленный порты, VLAN
    /// </summary>
    public class UdpSnmpPort : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public UdpSnmpPort(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public string Name { get; set; }

        public ushort LocalPort { get; set; }
        public string LocalPortString { get => LocalPort.ToString(); set => LocalPort = InputValueValidator.ConvertToUint16Valid(value, LocalPort); }

        public ushort RemotePort { get; set; }
        public string RemotePortString { get => RemotePort.ToString(); set => RemotePort = InputValueValidator.ConvertToUint16Valid(value, RemotePort); }

        public bool UseVlan { get; set; }

        public ushort Vlan { get; set; }

    }
}

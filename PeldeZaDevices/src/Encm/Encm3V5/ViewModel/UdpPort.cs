using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// UDP порт опроса: локальный и удаленный порты, VLAN и длины полей МЭК 101
    /// </summary>
    public class UdpPort : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public UdpPort(Encm3V5ViewModel viewModel)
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

        public bool LenChannelAddress { get; set; }
        public bool LenAsduAddress { get; set; }
        public bool LenCOT { get; set; }
        public bool LenElementAddress { get; set; }
    }
}

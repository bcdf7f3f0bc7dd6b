using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A serial port (RS-485, RS-232) of the controller: its line settings and whether polled
    /// devices may use it (a port that a channel takes is not theirs).
    /// </summary>
    public class AsyncPort : NotifyPropertyChanged
    {
        private readonly EnmuViewModel _viewModel;

        public AsyncPort(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            BaudraeteArray = new uint[0];
            RS485delayVisibly = Visibility.Collapsed;
            RxTRGVisibly = Visibility.Collapsed;
        }

        public string Name { get; set; }

        /// <summary>
        /// The baud rates offered for the port.
        /// </summary>
        public uint[] BaudraeteArray { get; set; }

        private uint _baudrate = 9600;
        public uint Baudrate { get { return _baudrate; } set { _baudrate = value; OnPropertyChanged(nameof(Baudrate)); } }

        private DeviceParityEnum _parity;
        public DeviceParityEnum Parity { get { return _parity; } set { _parity = value; OnPropertyChanged(nameof(Parity)); } }

        private bool _synch;
        public bool Synch { get { return _synch; } set { _synch = value; OnPropertyChanged(nameof(Synch)); } }

        private bool _enableSendOnSlave;
        public bool EnableSendOnSlave { get { return _enableSendOnSlave; } set { _enableSendOnSlave = value; OnPropertyChanged(nameof(EnableSendOnSlave)); } }

        private byte _rs485Delay;
        public byte Rs485Delay { get { return _rs485Delay; } set { _rs485Delay = value; OnPropertyChanged(nameof(Rs485Delay)); OnPropertyChanged(nameof(Rs485DelayString)); } }

        public string Rs485DelayString
        {
            get { return Rs485Delay.ToString(); }
            set { Rs485Delay = InputValueValidator.ConvertToByteValid(value, Rs485Delay); }
        }

        private byte _rxTrg;
        public byte RxTrg { get { return _rxTrg; } set { _rxTrg = value; OnPropertyChanged(nameof(RxTrg)); OnPropertyChanged(nameof(RxTrgString)); } }

        public string RxTrgString
        {
            get { return RxTrg.ToString(); }
            set { RxTrg = InputValueValidator.ConvertToByteValid(value, RxTrg); }
        }

        public Visibility RS485delayVisibly { get; set; }

        public Visibility RxTRGVisibly { get; set; }

        /// <summary>
        /// 1-based number of the port, as the device ports count them.
        /// </summary>
        public int Number => (_viewModel?.AsyncPorts?.ListAsyncPorts.IndexOf(this) ?? -1) + 1;

        /// <summary>
        /// Polled devices may use the port unless a UART channel is on it.
        /// </summary>
        public bool PortAvailability => _viewModel?.ChannelsSetting?.Channels == null
            || !_viewModel.ChannelsSetting.Channels.Any(c => c.Interface?.EnumIndex == 1 && c.InterfacePort?.Index == Number);

        /// <summary>
        /// A channel took or freed the port: the devices offer their ports again.
        /// </summary>
        public void UpdatePortThroughMode()
        {
            OnPropertyChanged(nameof(PortAvailability));
            if (_viewModel?.Devices != null)
            {
                foreach (var device in _viewModel.Devices.ListDevices)
                    device.UpdatePort();
            }
        }

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(PortAvailability));
        }
    }
}

using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// A serial port (COM-n) of the device: speed, frame format and RS-485 timing.
    /// </summary>
    public class AsyncPort : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public AsyncPort(Encs3mEXViewModel viewModel, EnumDescriptor descriptor)
        {
            _viewModel = viewModel;
            Descriptor = descriptor;
            BaudraeteArray = new uint[0];
            RS485delayVisibly = Visibility.Collapsed;
            RxTRGVisibly = Visibility.Collapsed;
        }

        /// <summary>
        /// The port as the feature tables list it; Index is the COM number.
        /// </summary>
        public EnumDescriptor Descriptor { get; }

        public int Index => Descriptor?.Index ?? 0;

        public string Name { get; set; }

        /// <summary>
        /// A virtual port is a UART carried over IP.
        /// </summary>
        public bool IsVirtual { get; set; }

        public uint[] BaudraeteArray { get; set; }

        private uint _baudrate;
        public uint Baudrate
        {
            get { return _baudrate; }
            set
            {
                _baudrate = value;
                OnPropertyChanged(nameof(Baudrate));
            }
        }

        private DeviceParityEnum _parity;
        public DeviceParityEnum Parity
        {
            get { return _parity; }
            set
            {
                _parity = value;
                OnPropertyChanged(nameof(Parity));
            }
        }

        /// <summary>
        /// 1 means two stop bits.
        /// </summary>
        public byte StopBits { get; set; }

        /// <summary>
        /// 1 means seven data bits.
        /// </summary>
        public byte DataBits { get; set; }

        private byte _rs485Delay;
        public byte Rs485Delay
        {
            get { return _rs485Delay; }
            set
            {
                _rs485Delay = value;
                OnPropertyChanged(nameof(Rs485Delay));
                OnPropertyChanged(nameof(Rs485DelayString));
            }
        }

        public string Rs485DelayString
        {
            get { return Rs485Delay.ToString(); }
            set { Rs485Delay = InputValueValidator.ConvertToByteValid(value, Rs485Delay); }
        }

        private byte _rxTrg;
        public byte RxTrg
        {
            get { return _rxTrg; }
            set
            {
                _rxTrg = value;
                OnPropertyChanged(nameof(RxTrg));
                OnPropertyChanged(nameof(RxTrgString));
            }
        }

        public string RxTrgString
        {
            get { return RxTrg.ToString(); }
            set { RxTrg = InputValueValidator.ConvertToByteValid(value, RxTrg); }
        }

        public Visibility RS485delayVisibly { get; set; }
        public Visibility RxTRGVisibly { get; set; }

        public bool UseIntersymbolTime { get; set; }
        public byte IntersymbolTime { get; set; }
        public byte WaitIntersymbolTime { get; set; }

        public string IntersymbolTimeString
        {
            get { return IntersymbolTime.ToString(); }
            set { IntersymbolTime = InputValueValidator.ConvertToByteValid(value, IntersymbolTime); }
        }

        public string WaitIntersymbolTimeString
        {
            get { return WaitIntersymbolTime.ToString(); }
            set { WaitIntersymbolTime = InputValueValidator.ConvertToByteValid(value, WaitIntersymbolTime); }
        }

        /// <summary>
        /// The virtual port (RS over TCP) that carries this port, if one is on.
        /// </summary>
        private VirtualPort ThroughModePort => _viewModel?.VirtualPorts?.ListVirtualPorts.FirstOrDefault(v => v.Enable && v.asyncPort == this);

        /// <summary>
        /// The TCP port of the through mode, "-" when the port is not carried over TCP.
        /// </summary>
        public string PortThroughMode => ThroughModePort?.PortString ?? "-";

        /// <summary>
        /// The port can poll devices: it is not handed over to the through mode.
        /// </summary>
        public bool PortAvailability => ThroughModePort == null;

        public void UpdatePortThroughMode()
        {
            OnPropertyChanged(nameof(PortThroughMode));
            OnPropertyChanged(nameof(PortAvailability));
        }

        public bool Synch { get; set; }
        public bool EnableSendOnSlave { get; set; }

        public void UpdateVisibility()
        {
            OnPropertyChanged(nameof(RS485delayVisibly));
            OnPropertyChanged(nameof(RxTRGVisibly));
        }

        public void UpdateVersion()
        {
            UpdateVisibility();
        }
    }

    /// <summary>
    /// The serial ports of the device.
    /// </summary>
    public class AsyncPorts : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public AsyncPorts(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ListAsyncPorts = new ObservableCollection<AsyncPort>();
        }

        public ObservableCollection<AsyncPort> ListAsyncPorts { get; set; }

        public void UpdateVersion()
        {
            foreach (var port in ListAsyncPorts)
                port.UpdateVersion();
        }
    }
}

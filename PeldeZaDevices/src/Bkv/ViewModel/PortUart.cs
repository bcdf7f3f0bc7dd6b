using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    /// <summary>
    /// One serial port of the unit: its UART settings, its time-synchronisation outputs and the
    /// devices polled on it.
    /// </summary>
    public class PortUart : NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        public InterfaceTypeEnum Interface { get; set; }
        public string Name { get; set; }
        public Uart Uart { get; set; }
        public SynchUart Synch { get; set; }
        public ObservableCollection<BkvDevice> Devices { get; set; }

        public PortUart(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
            Uart = new Uart();
            Synch = new SynchUart();
            Devices = new ObservableCollection<BkvDevice>();
        }
    }

    /// <summary>
    /// UART settings as shown: the baud rate in bit/s (the image holds hundreds).
    /// </summary>
    public class Uart : NotifyPropertyChanged
    {
        public uint[] BaudraeteArray { get; set; }

        private uint _baudrate;
        public uint Baudrate
        {
            get => _baudrate;
            set { _baudrate = value; OnPropertyChanged(); }
        }

        private DeviceParityEnum _parity;
        public DeviceParityEnum Parity
        {
            get => _parity;
            set { _parity = value; OnPropertyChanged(); }
        }

        private byte _rs485Delay;
        public byte Rs485Delay
        {
            get => _rs485Delay;
            set { _rs485Delay = value; OnPropertyChanged(); }
        }

        public byte RxTrg { get; set; }
    }

    /// <summary>
    /// The time messages a port sends: NMEA, FT3 or IEC 101 broadcast synchronisation.
    /// </summary>
    public class SynchUart : NotifyPropertyChanged
    {
        /// <summary>
        /// False for the port that carries the GPS NMEA stream (V00): it sends no FT3 or IEC 101
        /// synchronisation.
        /// </summary>
        public bool SynchSupport { get; set; }
        public Visibility SynchNmeaVisibility { get; set; } = Visibility.Collapsed;

        private bool _synchNmea;
        public bool SynchNmea
        {
            get => _synchNmea;
            set { _synchNmea = value; OnPropertyChanged(); }
        }
        public NmeaOptions NmeaOptions { get; set; }

        private bool _synchFT3;
        public bool SynchFT3
        {
            get => _synchFT3;
            set { _synchFT3 = value; OnPropertyChanged(); }
        }

        private bool _synhIec101Broadcast;
        public bool SynhIec101Broadcast
        {
            get => _synhIec101Broadcast;
            set { _synhIec101Broadcast = value; OnPropertyChanged(); }
        }
        public Iec101BroadcastOptions Iec101Options { get; set; }

        public SynchUart()
        {
            Iec101Options = new Iec101BroadcastOptions();
        }
    }

    /// <summary>
    /// IEC 101 broadcast time synchronisation: the interval in minutes and the structure of the
    /// address fields.
    /// </summary>
    public class Iec101BroadcastOptions : NotifyPropertyChanged
    {
        public BlockDataStructure BlockDataStructure { get; set; }

        private ushort _interval;
        public ushort Interval
        {
            get => _interval;
            set { _interval = value; OnPropertyChanged(); OnPropertyChanged(nameof(IntervalString)); }
        }
        public string IntervalString
        {
            get => Interval.ToString();
            set { Interval = InputValueValidator.ConvertToUint16Valid(value, Interval); OnPropertyChanged(); }
        }
    }

    /// <summary>
    /// NMEA 0183 output of a port: the sentences sent (RMC, ZDA, GGA), their interval in seconds
    /// and the time format (TimeVer indexes TimeVerItems).
    /// </summary>
    public class NmeaOptions : NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        private ushort _interval;
        public ushort Interval
        {
            get => _interval;
            set { _interval = value; OnPropertyChanged(); OnPropertyChanged(nameof(IntervalString)); }
        }
        public string IntervalString
        {
            get => Interval.ToString();
            set { Interval = InputValueValidator.ConvertToUint16Valid(value, Interval); OnPropertyChanged(); }
        }

        public bool RMC { get; set; }
        public bool ZDA { get; set; }
        public bool GGA { get; set; }

        public List<string> TimeVerItems { get; } = new List<string> { "0", "1" };
        public byte TimeVer { get; set; }

        public NmeaOptions(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }

    /// <summary>
    /// A device polled on a serial port. The post-receive timeout is shown in units of 25 ms.
    /// </summary>
    public class BkvDevice : NotifyPropertyChanged
    {
        private PortUart _port;

        public string Name { get; set; }

        private ushort _address;
        public ushort Address
        {
            get => _address;
            set { _address = value; OnPropertyChanged(); OnPropertyChanged(nameof(AddressString)); }
        }
        public string AddressString
        {
            get => Address.ToString();
            set { Address = InputValueValidator.ConvertToUint16Valid(value, Address); OnPropertyChanged(); }
        }

        public bool DisablePoll { get; set; }
        public bool LocalTime { get; set; }

        private byte _timeoutAfterReceive;
        public byte TimeoutAfterReceive
        {
            get => _timeoutAfterReceive;
            set { _timeoutAfterReceive = value; OnPropertyChanged(); OnPropertyChanged(nameof(TimeoutAfterReceiveString)); }
        }
        public string TimeoutAfterReceiveString
        {
            get => TimeoutAfterReceive.ToString();
            set { TimeoutAfterReceive = InputValueValidator.ConvertToByteValid(value, TimeoutAfterReceive); OnPropertyChanged(); }
        }

        public BlockDataStructure BlockDataStruct { get; set; }

        public BkvDevice(PortUart port)
        {
            _port = port;
        }
    }
}

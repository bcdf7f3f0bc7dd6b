using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Настройки последовательного порта (UART): скорость, четность, стоп-биты, задержка RS-485,
    /// порог FIFO и межсимвольный интервал. Ports without a stored configuration show no settings.
    /// </summary>
    public class AsyncPort : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public AsyncPort(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            BaudraeteArray = new uint[0];
            RS485delayVisibly = Visibility.Collapsed;
            RxTRGVisibly = Visibility.Collapsed;
        }

        /// <summary>
        /// Номер порта в списке (с 0)
        /// </summary>
        public int Index => _viewModel?.AsyncPorts?.ListAsyncPorts.IndexOf(this) ?? -1;

        public string Name { get; set; }

        public bool UartSettingsAvailability { get; set; }

        /// <summary>
        /// Порт можно выбрать для устройства (у него есть настройки)
        /// </summary>
        public bool PortAvailability => UartSettingsAvailability;

        public uint[] BaudraeteArray { get; set; }

        private uint _baudrate;
        public uint Baudrate
        {
            get => _baudrate;
            set
            {
                _baudrate = value;
                OnPropertyChanged(nameof(Baudrate));
            }
        }

        public DeviceParityEnum Parity { get; set; }

        /// <summary>
        /// 1 - два стоп-бита
        /// </summary>
        public byte StopBits { get; set; }

        public byte Rs485Delay { get; set; }
        public Visibility RS485delayVisibly { get; set; }

        public byte RxTrg { get; set; }
        public Visibility RxTRGVisibly { get; set; }

        public bool EnableSendOnSlave { get; set; }

        public bool UseIntersymbolTime { get; set; }

        public byte IntersymbolTime { get; set; }
        public string IntersymbolTimeString
        {
            get => IntersymbolTime.ToString();
            set => IntersymbolTime = InputValueValidator.ConvertToByteValid(value, IntersymbolTime);
        }

        public byte WaitIntersymbolTime { get; set; }
        public string WaitIntersymbolTimeString
        {
            get => WaitIntersymbolTime.ToString();
            set => WaitIntersymbolTime = InputValueValidator.ConvertToByteValid(value, WaitIntersymbolTime);
        }
    }
}

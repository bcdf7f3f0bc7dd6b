using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    /// <summary>
    /// A serial port of the controller (RS-485-n or RS-232-n): speed, parity, synchronisation and
    /// RS-485 timing, as held in the model's uart_roms.
    /// </summary>
    public class AsyncPort : NotifyPropertyChanged
    {
        private uint _baudrate;
        private DeviceParityEnum _parity;
        private bool _synch;
        private byte _rs485Delay;
        private byte _rxTrg;

        public AsyncPort()
        {
            BaudraeteArray = new uint[0];
            RS485delayVisibly = Visibility.Collapsed;
            RxTRGVisibly = Visibility.Collapsed;
            SynchVisibly = Visibility.Collapsed;
        }

        public string Name { get; set; }

        /// <summary>
        /// The speeds the port offers.
        /// </summary>
        public uint[] BaudraeteArray { get; set; }

        public uint Baudrate
        {
            get => _baudrate;
            set
            {
                _baudrate = value;
                OnPropertyChanged();
            }
        }

        public DeviceParityEnum Parity
        {
            get => _parity;
            set
            {
                _parity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sends time synchronisation on the port.
        /// </summary>
        public bool Synch
        {
            get => _synch;
            set
            {
                _synch = value;
                OnPropertyChanged();
            }
        }

        public byte Rs485Delay
        {
            get => _rs485Delay;
            set
            {
                _rs485Delay = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Rs485DelayString));
            }
        }

        public string Rs485DelayString
        {
            get => Rs485Delay.ToString();
            set => Rs485Delay = InputValueValidator.ConvertToByteValid(value, Rs485Delay);
        }

        public byte RxTrg
        {
            get => _rxTrg;
            set
            {
                _rxTrg = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(RxTrgString));
            }
        }

        public string RxTrgString
        {
            get => RxTrg.ToString();
            set => RxTrg = InputValueValidator.ConvertToByteValid(value, RxTrg);
        }

        public Visibility RS485delayVisibly { get; set; }

        public Visibility RxTRGVisibly { get; set; }

        public Visibility SynchVisibly { get; set; }
    }
}

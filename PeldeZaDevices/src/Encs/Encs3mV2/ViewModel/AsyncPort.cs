using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One serial port: speed, frame format, RS-485 timing and intersymbol timeouts.
    /// </summary>
    public class AsyncPort : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public AsyncPort(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            BaudraeteArray = new uint[0];
            RS485delayVisibly = Visibility.Collapsed;
            RxTRGVisibly = Visibility.Collapsed;
        }

        /// <summary>
        /// Position among the device's serial ports.
        /// </summary>
        public int Index
        {
            get { return _viewModel?.AsyncPorts?.ListAsyncPorts.IndexOf(this) ?? -1; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private uint[] _baudraeteArray;
        public uint[] BaudraeteArray
        {
            get { return _baudraeteArray; }
            set
            {
                _baudraeteArray = value;
                OnPropertyChanged(nameof(BaudraeteArray));
            }
        }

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

        private int _dataBits;
        public int DataBits
        {
            get { return _dataBits; }
            set
            {
                _dataBits = value;
                OnPropertyChanged(nameof(DataBits));
            }
        }

        private byte _stopBits;
        public byte StopBits
        {
            get { return _stopBits; }
            set
            {
                _stopBits = value;
                OnPropertyChanged(nameof(StopBits));
            }
        }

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

        private bool _synch;
        public bool Synch
        {
            get { return _synch; }
            set
            {
                _synch = value;
                OnPropertyChanged(nameof(Synch));
            }
        }

        private bool _useIntersymbolTime;
        public bool UseIntersymbolTime
        {
            get { return _useIntersymbolTime; }
            set
            {
                _useIntersymbolTime = value;
                OnPropertyChanged(nameof(UseIntersymbolTime));
            }
        }

        private byte _intersymbolTime;
        public byte IntersymbolTime
        {
            get { return _intersymbolTime; }
            set
            {
                _intersymbolTime = value;
                OnPropertyChanged(nameof(IntersymbolTime));
                OnPropertyChanged(nameof(IntersymbolTimeString));
            }
        }

        private byte _waitIntersymbolTime;
        public byte WaitIntersymbolTime
        {
            get { return _waitIntersymbolTime; }
            set
            {
                _waitIntersymbolTime = value;
                OnPropertyChanged(nameof(WaitIntersymbolTime));
                OnPropertyChanged(nameof(WaitIntersymbolTimeString));
            }
        }

        private bool _enableSendOnSlave;
        public bool EnableSendOnSlave
        {
            get { return _enableSendOnSlave; }
            set
            {
                _enableSendOnSlave = value;
                OnPropertyChanged(nameof(EnableSendOnSlave));
            }
        }

        private bool _isRs485;
        public bool IsRs485
        {
            get { return _isRs485; }
            set
            {
                _isRs485 = value;
                OnPropertyChanged(nameof(IsRs485));
            }
        }

        private bool _isRs232;
        public bool IsRs232
        {
            get { return _isRs232; }
            set
            {
                _isRs232 = value;
                OnPropertyChanged(nameof(IsRs232));
            }
        }

        private bool _isVirtual;
        public bool IsVirtual
        {
            get { return _isVirtual; }
            set
            {
                _isVirtual = value;
                OnPropertyChanged(nameof(IsVirtual));
            }
        }

        private Visibility _rS485delayVisibly;
        public Visibility RS485delayVisibly
        {
            get { return _rS485delayVisibly; }
            set
            {
                _rS485delayVisibly = value;
                OnPropertyChanged(nameof(RS485delayVisibly));
            }
        }

        private Visibility _rxTRGVisibly;
        public Visibility RxTRGVisibly
        {
            get { return _rxTRGVisibly; }
            set
            {
                _rxTRGVisibly = value;
                OnPropertyChanged(nameof(RxTRGVisibly));
            }
        }

        public string Rs485DelayString
        {
            get { return Rs485Delay.ToString(); }
            set { Rs485Delay = InputValueValidator.ConvertToByteValid(value, Rs485Delay); }
        }

        public string RxTrgString
        {
            get { return RxTrg.ToString(); }
            set { RxTrg = InputValueValidator.ConvertToByteValid(value, RxTrg); }
        }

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
        /// A virtual port (RS-485 over Ethernet) changes what the port settings may show.
        /// </summary>
        public void UpdatePortThroughMode()
        {
            OnPropertyChanged(string.Empty);
        }

        public void UpdateVersion()
        {
            OnPropertyChanged(string.Empty);
        }
    }
}

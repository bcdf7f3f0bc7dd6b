/*
 * Holds the modem-level settings of the GPRS link and a small named answer type. Values are stored
 * as given, with no range clamping. Numeric values have text twins that convert input through
 * InputValueValidator and write back through the typed setter, so both forms are announced. Nested
 * objects such as CsdGprs, ResetCommand and NoCarrierAnswer are held by reference and announced
 * only when the reference itself is replaced, not when their contents change.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsModem : NotifyPropertyChanged
    {
        private Encm3V5GprsCsdGprs _csdGprs;
        public Encm3V5GprsCsdGprs CsdGprs
        {
            get { return _csdGprs; }
            set
            {
                _csdGprs = value;
                this.OnPropertyChanged("CsdGprs");
            }
        }

        private byte _repeatAnswer;
        public byte RepeatAnswer
        {
            get { return _repeatAnswer; }
            set
            {
                _repeatAnswer = value;
                this.OnPropertyChanged("RepeatAnswer");
                this.OnPropertyChanged("RepeatAnswerString");
            }
        }
        public string RepeatAnswerString
        {
            get { return RepeatAnswer.ToString(); }
            set
            {
                // Unlike the ping settings, RepeatAnswer has no clamp, so whatever byte the
                // converter returns is stored.
                RepeatAnswer = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, RepeatAnswer);
                this.OnPropertyChanged("RepeatAnswerString");
            }
        }

        private Encm3V5GprsCommand _resetCommand;
        public Encm3V5GprsCommand ResetCommand
        {
            get { return _resetCommand; }
            set
            {
                _resetCommand = value;
                this.OnPropertyChanged("ResetCommand");
            }
        }

        /// <summary>
        /// A plain auto-property without a change notice. BaudRateGsm is not checked against its
        /// contents, so any uint can be stored there.
        /// </summary>
        public uint[] BaudRateGsmArray { get; set; }

        private uint _baudRateGsm;
        public uint BaudRateGsm
        {
            get { return _baudRateGsm; }
            set
            {
                _baudRateGsm = value;
                this.OnPropertyChanged("BaudRateGsm");
            }
        }

        private uint _timeoutTcpModbus;
        public uint TimeoutTcpModbus
        {
            get { return _timeoutTcpModbus; }
            set
            {
                _timeoutTcpModbus = value;
                this.OnPropertyChanged("TimeoutTcpModbus");
                this.OnPropertyChanged("TimeoutTcpModbusString");
            }
        }
        public string TimeoutTcpModbusString
        {
            get { return TimeoutTcpModbus.ToString(); }
            set
            {
                // Uses the 32-bit converter to match the uint type, giving a range of 0 to
                // 4294967295.
                TimeoutTcpModbus = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32Valid(value, TimeoutTcpModbus);
                this.OnPropertyChanged("TimeoutTcpModbusString");
            }
        }

        private byte _ringTimeout;
        public byte RingTimeout
        {
            get { return _ringTimeout; }
            set
            {
                _ringTimeout = value;
                this.OnPropertyChanged("RingTimeout");
                this.OnPropertyChanged("RingTimeoutString");
            }
        }
        public string RingTimeoutString
        {
            get { return RingTimeout.ToString(); }
            set
            {
                // Like RepeatAnswer, this byte is stored without limits beyond the 0 to 255 of its
                // type.
                RingTimeout = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, RingTimeout);
                this.OnPropertyChanged("RingTimeoutString");
            }
        }

        private Encm3V5GprsAnswer _noCarrierAnswer;
        public Encm3V5GprsAnswer NoCarrierAnswer
        {
            get { return _noCarrierAnswer; }
            set
            {
                _noCarrierAnswer = value;
                this.OnPropertyChanged("NoCarrierAnswer");
            }
        }
    }

    /// <summary>
    /// Wraps a name string so it can be bound and changed with notifications. The constructor sets
    /// it through Name, so the notice is raised before any view can have subscribed.
    /// </summary>
    public class Encm3V5GprsAnswer : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public Encm3V5GprsAnswer(string name)
        {
            this.Name = name;
        }
    }
}

/*
 * Groups modem-level values as notifying properties. ResetCommand and NoCarrierAnswer hold
 * references to items of CommandsSettings.Commands and Answers. When those items are removed,
 * CommandsSettings redirects these properties to a remaining item. Byte and uint values have
 * string twins that parse through InputValueValidator and raise change for both forms.
 */
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class ModemSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Null until assigned from outside.
        /// </summary>
        private CsdGprsSettings _csdGprsSettings;
        private byte _repeatAnswer;
        private CommandSettings _resetCommand;
        private uint _baudRateGsm;
        private uint _timeoutTcpModbus;
        private byte _ringTimeout;
        private AnswerSettings _noCarrierAnswer;

        public CsdGprsSettings csdGprsSettings
        {
            get { return _csdGprsSettings; }
            set { _csdGprsSettings = value; OnPropertyChanged("csdGprsSettings"); }
        }

       public byte RepeatAnswer
        {
            get { return _repeatAnswer; }
            set { _repeatAnswer = value; OnPropertyChanged("RepeatAnswer"); OnPropertyChanged("RepeatAnswerString"); }
        }

        public string RepeatAnswerString
        {
            get { return RepeatAnswer.ToString(); }
            // The target type is byte, so any stored repeat count lies between 0 and 255; the
            // current value is passed as the second argument.
            set { RepeatAnswer = InputValueValidator.ConvertToByteValid(value, RepeatAnswer); OnPropertyChanged("RepeatAnswerString"); }
        }

        public CommandSettings ResetCommand
        {
            get { return  _resetCommand; }
            set { _resetCommand = value; OnPropertyChanged("ResetCommand"); }
        }

        /// <summary>
        /// A plain array with no change notification; BaudRateGsm is stored as given and is not
        /// looked up in it.
        /// </summary>
        public uint[] BaudRateGsmArray { get; set; }
        public uint BaudRateGsm
        {
            get { return _baudRateGsm; }
            set { _baudRateGsm = value; OnPropertyChanged("BaudRateGsm"); }
        }

        public uint TimeoutTcpModbus
        {
            get { return _timeoutTcpModbus; }
            set { _timeoutTcpModbus = value; OnPropertyChanged("TimeoutTcpModbus"); OnPropertyChanged("TimeoutTcpModbusString"); }
        }

        public string TimeoutTcpModbusString
        {
            get { return TimeoutTcpModbus.ToString(); }
            set { TimeoutTcpModbus = InputValueValidator.ConvertToUint32Valid(value, TimeoutTcpModbus); OnPropertyChanged("TimeoutTcpModbusString"); }
        }

        public byte RingTimeout
        {
            get { return _ringTimeout; }
            set { _ringTimeout = value; OnPropertyChanged("RingTimeout"); OnPropertyChanged("RingTimeoutString"); }
        }

        public string RingTimeoutString
        {
            get { return RingTimeout.ToString(); }
            set { RingTimeout = InputValueValidator.ConvertToByteValid(value, RingTimeout); OnPropertyChanged("RingTimeoutString"); }
        }

        public AnswerSettings NoCarrierAnswer
        {
            get { return _noCarrierAnswer; }
            set { _noCarrierAnswer = value; OnPropertyChanged("NoCarrierAnswer"); }
        }



    }
}

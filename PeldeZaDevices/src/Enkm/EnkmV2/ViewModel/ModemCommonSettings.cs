/*
 * View model for the GSM modem's modem-wide settings, meant for data binding: a baud rate picked
 * from a fixed list, a TCP Modbus timeout, an answer repeat count and a reset command. The timeout
 * and repeat count each have a typed property and a string twin for text entry. The string setter
 * converts the text with InputValueValidator and assigns the typed property. That setter then
 * raises change notifications for both names, so views bound to either form stay in step. The
 * remaining properties only return localized description and tooltip text.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// Settings that apply to the GSM modem as a whole.
    /// </summary>
    public class ModemCommonSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// This is only the list offered for selection. BaudRateGsm itself is not checked against
        /// it.
        /// </summary>
        List<uint> _baudRateGsmItems = new List<uint>() { 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200 };
        /// <summary>
        /// Returns the same list instance on every call, so a caller that edits it changes the
        /// choices offered everywhere.
        /// </summary>
        public List<uint> BaudRateGsmItems => _baudRateGsmItems;
        
        private uint _baudRateGsm;
        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public uint BaudRateGsm
        {
            get { return _baudRateGsm; }
            set
            {
                _baudRateGsm = value;
                OnPropertyChanged("BaudRateGsm");
            }
        }
        public string BaudRateGsmDescription => Localization.ModemBaudrateGsmPropertyDescription;

        /// <summary>
        /// The tooltip reuses the description text.
        /// </summary>
        public string BaudRateGsmToolTip => BaudRateGsmDescription;

        private uint _timeoutTcpModbus;
        public uint TimeoutTcpModbus
        {
            get { return _timeoutTcpModbus; }
            set
            {
                _timeoutTcpModbus = value;
                OnPropertyChanged("TimeoutTcpModbus");
                // Also notifies the string form, so text-bound controls refresh when the number is
                // set directly.
                OnPropertyChanged("TimeoutTcpModbusString");
            }
        }
        public string TimeoutTcpModbusString
        {
            get { return TimeoutTcpModbus.ToString(); }
            set
            {
                // The value is in milliseconds. Text that does not convert keeps the previous
                // timeout.
                TimeoutTcpModbus = InputValueValidator.ConvertToUint32Valid(value, TimeoutTcpModbus);
                // The typed setter above has already raised this name, so this is a second
                // notification.
                OnPropertyChanged("TimeoutTcpModbusString");
            }
        }
        public string TimeoutTcpModbusDescription => Localization.WaitTimeGsmWithUnitMs;

        /// <summary>
        /// Unlike the other tooltips, this one uses its own localized text rather than repeating
        /// the description.
        /// </summary>
        public string TimeoutTcpModbusToolTip => Localization.ModbusTimeoutCompletePackageComingFromGsmWithUnitMs;

        private byte _repeatAnswer;
        public byte RepeatAnswer
        {
            get { return _repeatAnswer; }
            set
            {
                _repeatAnswer = value;
                OnPropertyChanged("RepeatAnswer");
                // Also notifies the string form, as with the timeout.
                OnPropertyChanged("RepeatAnswerString");
            }
        }
        public string RepeatAnswerString
        {
            get { return RepeatAnswer.ToString(); }
            set
            {
                // The value is limited to a byte, 0 to 255. Text that is not a valid byte keeps
                // the previous count.
                RepeatAnswer = InputValueValidator.ConvertToByteValid(value, RepeatAnswer);
                OnPropertyChanged("RepeatAnswerString");
            }
        }
        public string RepeatAnswerDescription => Localization.ModemRepeatAnswerDescription;

        public string RepeatAnswerToolTip => RepeatAnswerDescription;

        private ViewModel.Command _resetCommand;
        /// <summary>
        /// Starts null and nothing here assigns it, so the owner must supply the command. The
        /// notification lets a bound control pick it up.
        /// </summary>
        public ViewModel.Command ResetCommand
        {
            get { return _resetCommand; }
            set
            {
                _resetCommand = value;
                OnPropertyChanged("ResetCommand");
            }
        }
        public string ResetCommandDescription => Localization.ThenRunTheCommand;

        public string ResetCommandToolTip => ResetCommandDescription;
    }
}

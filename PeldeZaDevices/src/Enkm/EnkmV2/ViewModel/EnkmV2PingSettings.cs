/*
 * Holds the ping-based connection-check settings: the enable flag, the target IP address, the ping
 * and wait times, the number of failed answers before a reset, the reset time and the
 * progressive-reset flag. The byte values are clamped in their numeric setters. Their text twins
 * assign through those setters, so input typed as text is clamped too, and both forms are
 * notified.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2PingSettings : NotifyPropertyChanged
    {
        private bool _enable;
        private IP_adr _ipAddress;
        private byte _time;
        private byte _waitTime;
        private byte _numNegAnswerForReset;
        private byte _resetTime;
        private bool _progressiveReset;

        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                OnPropertyChanged("Enable");
            }
        }
        public string EnableDescription { get { return Localization.ActivateConnectionControlByPing; } }
        public string EnableToolTip { get { return EnableDescription; } }
        public IP_adr IpAddress
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value;
                OnPropertyChanged("IpAddress");
            }
        }      
        public string IpAddressDescription { get { return Localization.IpAddress; } }
        public string IpAddressToolTip { get { return IpAddressDescription; } }
        /// <summary>
        /// Clamped to 0 to 127. For example, 200 is stored as 127.
        /// </summary>
        public byte Time
        {
            get { return _time; }
            set
            {
                _time = (value > 127) ? ((byte)127) : value;
                OnPropertyChanged("Time");
                OnPropertyChanged("TimeString");
            }
        }

        /// <summary>
        /// Text form of the ping time. The converted byte passes through the Time setter, so values
        /// above 127 are capped.
        /// </summary>
        public string TimeString
        {
            get { return Time.ToString(); }
            set
            {
                Time = InputValueValidator.ConvertToByteValid(value, Time);
                OnPropertyChanged("TimeString");
            }
        }
        public string TimeDescription { get { return Localization.PingTimePropertyDescription; } }
        public string TimeToolTip { get { return TimeDescription; } }

        /// <summary>
        /// Clamped to 0 to 31. For example, 40 is stored as 31.
        /// </summary>
        public byte WaitTime
        {
            get { return _waitTime; }
            set
            {
                _waitTime = (value > 31) ? ((byte)31) : value;
                OnPropertyChanged("WaitTime");
                OnPropertyChanged("WaitTimeString");
            }
        }
        public string WaitTimeString
        {
            get { return WaitTime.ToString(); }
            set
            {
                WaitTime = InputValueValidator.ConvertToByteValid(value, WaitTime);
                OnPropertyChanged("WaitTimeString");
            }
        }
        public string WaitTimeDescription { get { return Localization.AnswerWaitTimeWithUnitSec; } }
        public string WaitTimeToolTip { get { return WaitTimeDescription; } }

        /// <summary>
        /// Clamped to 0 to 7. For example, 10 is stored as 7.
        /// </summary>
        public byte NumNegAnswerForReset
        {
            get { return _numNegAnswerForReset; }
            set
            {
                _numNegAnswerForReset = (value > 7) ? ((byte)7) : value;
                OnPropertyChanged("NumNegAnswerForReset");
                OnPropertyChanged("NumNegAnswerForResetString");
            }
        }


        /// <summary>
        /// Text form of the failure count. The converted byte is capped at 7 by
        /// NumNegAnswerForReset.
        /// </summary>
        public string NumNegAnswerForResetString
        {
            
            get { return NumNegAnswerForReset.ToString(); }
            set
            {
                NumNegAnswerForReset = InputValueValidator.ConvertToByteValid(value, NumNegAnswerForReset);
                OnPropertyChanged("NumNegAnswerForResetString");
            }
        }
        public string NumNegAnswerForResetDescription { get { return Localization.NumNegAnswerForResetPropertyDescription; } }
        public string NumNegAnswerForResetToolTip { get { return NumNegAnswerForResetDescription; } }

        /// <summary>
        /// Clamped to 0 to 127, like Time. For example, 255 is stored as 127.
        /// </summary>
        public byte ResetTime
        {
            get { return _resetTime; }
            set
            {
                _resetTime = (value > 127) ? ((byte)127) : value;
                OnPropertyChanged("ResetTime");
                OnPropertyChanged("ResetTimeString");
            }
        }
        /// <summary>
        /// Text form of the reset time. The converted byte is capped at 127 by ResetTime.
        /// </summary>
        public string ResetTimeString
        {
            get { return ResetTime.ToString(); }
            set
            {
                ResetTime = InputValueValidator.ConvertToByteValid(value, ResetTime);
                OnPropertyChanged("ResetTimeString");
            }
        }

        public string ResetTimeDescription { get { return Localization.TimeAllowedForGsmModuleRestart; } }
        public string ResetTimeToolTip { get { return ResetTimeDescription; } }
        public bool ProgressiveReset
        {
            get { return _progressiveReset; }
            set
            {
                _progressiveReset = value;
                OnPropertyChanged("ProgressiveReset");
            }
        }
        public string ProgressiveResetDescription { get { return Localization.ProgressiveResetPropertyDescription; } }
        /// <summary>
        /// The tooltip uses a fuller localized text than ProgressiveResetDescription.
        /// </summary>
        public string ProgressiveResetToolTip { get { return Localization.PingProgressiveResetFullDescription; } }
    }
}

/*
 * Holds the ping link-supervision settings as bindable properties, each with a localized
 * description and tooltip. Every numeric setting is a byte that passes through two stages: its
 * string property converts the typed text with InputValueValidator, falling back to the current
 * value, and then the numeric setter clamps the result to that setting's upper bound. Each numeric
 * setter raises notifications for both the number and its string form, so a bound text box shows
 * the clamped value instead of what was typed. The two flags and the address are stored as given,
 * with no checks and no link to the other settings.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// Settings for link supervision by ping, including how many failed answers lead to a reset and
    /// the reset timing.
    /// </summary>
    public class PingSettings : NotifyPropertyChanged
    {
        #region Модификации настроек протокола Ping

        #region Enable

        private bool _enable;
        /// <summary>
        /// Only raises its own notification; nothing in this class reads the flag, so the other
        /// settings stay editable whether it is on or off.
        /// </summary>
        public bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                _enable = value;
                OnPropertyChanged("Enable");
            }
        }
        /// <summary>
        /// Every Description and ToolTip pair reads a localized resource; most tooltips return
        /// their Description, so changing the description text changes both.
        /// </summary>
        public string EnableDescription
        {
            get { return Localization.ActivateConnectionControlByPing; }
        }
        public string EnableToolTip
        {
            get { return EnableDescription; }
        }

        #endregion

        #region IpAddress

        /// <summary>
        /// Target address for the pings.
        /// </summary>
        private IpAddress2 _ipAddress;
        /// <summary>
        /// Stored exactly as assigned, null included, and only "IpAddress" is raised; any address
        /// checking has to happen in IpAddress2 or the caller.
        /// </summary>
        public IpAddress2 IpAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                _ipAddress = value;
                OnPropertyChanged("IpAddress");
            }
        }
        public string IpAddressDescription
        {
            get { return Localization.IpAddress; }
        }
        public string IpAddressToolTip
        {
            get { return IpAddressDescription; }
        }

        #endregion

        #region Time

        private byte _time;
        /// <summary>
        /// The numeric value is the source of truth; TimeString is computed from it on every read,
        /// so there is no separate text field to keep in step.
        /// </summary>
        public byte Time
        {
            get
            {
                return _time;
            }
            set
            {
                // Clamped to 0..127, so 200 becomes 127; the value may be packed into a 7-bit
                // field.
                _time = (value > 127) ? (byte)127 : value;
                OnPropertyChanged("Time");
                OnPropertyChanged("TimeString");
            }
        }
        public string TimeString
        {
            get
            {
                return Time.ToString();
            }
            set
            {
                // Conversion limits the value to a byte, and the Time setter then clamps it, so
                // "300" keeps the old value and "200" becomes 127.
                Time = InputValueValidator.ConvertToByteValid(value, Time);
                // The Time setter has already raised TimeString, so one text edit raises it twice;
                // removing this line still leaves the text box refreshed.
                OnPropertyChanged("TimeString");
            }
        }
        public string TimeDescription
        {
            get { return Localization.PingTimePropertyDescription; }
        }
        public string TimeToolTip
        {
            get { return TimeDescription; }
        }

        #endregion

        #region WaitTime

        private byte _waitTime;
        /// <summary>
        /// Same clamp-then-notify pattern as Time, with a lower bound of 31; a 0 is accepted as is.
        /// </summary>
        public byte WaitTime
        {
            get
            {
                return _waitTime;
            }
            set
            {
                // Clamped to 0..31, so 40 becomes 31.
                _waitTime = (value > 31) ? (byte)31 : value;
                OnPropertyChanged("WaitTime");
                OnPropertyChanged("WaitTimeString");
            }
        }
        public string WaitTimeString
        {
            get
            {
                return WaitTime.ToString();
            }
            set
            {
                // Text entry is clamped by the same WaitTime setter.
                WaitTime = InputValueValidator.ConvertToByteValid(value, WaitTime);
                OnPropertyChanged("WaitTimeString");
            }
        }
        public string WaitTimeDescription
        {
            get { return Localization.AnswerWaitTimeWithUnitSec; }
        }
        public string WaitTimeToolTip
        {
            get { return WaitTimeDescription; }
        }

        #endregion

        #region NumNegAnswerForReset

        private byte _numNegAnswerForReset;
        /// <summary>
        /// Upper bound is 7 and 0 passes through unchanged, so the count can be set to zero from
        /// code or text.
        /// </summary>
        public byte NumNegAnswerForReset
        {
            get
            {
                return _numNegAnswerForReset;
            }
            set
            {
                // Clamped to 0..7, so 9 becomes 7.
                _numNegAnswerForReset = (value > 7) ? (byte)7 : value;
                OnPropertyChanged("NumNegAnswerForReset");
                OnPropertyChanged("NumNegAnswerForResetString");
            }
        }
        /// <summary>
        /// Traced example: typing "9" converts to 9, the setter stores 7, and the raised
        /// notification makes the box read back "7".
        /// </summary>
        public string NumNegAnswerForResetString
        {
            get
            {
                return NumNegAnswerForReset.ToString();
            }
            set
            {
                // Text goes through byte conversion and then the 0..7 clamp.
                NumNegAnswerForReset = InputValueValidator.ConvertToByteValid(value, NumNegAnswerForReset);
                OnPropertyChanged("NumNegAnswerForResetString");
            }
        }
        public string NumNegAnswerForResetDescription
        {
            get { return Localization.NumNegAnswerForResetPropertyDescription; }
        }
        public string NumNegAnswerForResetToolTip
        {
            get { return NumNegAnswerForResetDescription; }
        }

        #endregion

        #region ResetTime

        private byte _resetTime;
        /// <summary>
        /// Uses the same 127 bound as Time, but the two are stored and notified independently;
        /// changing one never touches the other.
        /// </summary>
        public byte ResetTime
        {
            get
            {
                return _resetTime;
            }
            set
            {
                // Clamped to 0..127, like Time.
                _resetTime = (value > 127) ? (byte)127 : value;
                OnPropertyChanged("ResetTime");
                OnPropertyChanged("ResetTimeString");
            }
        }
        public string ResetTimeString
        {
            get
            {
                return ResetTime.ToString();
            }
            set
            {
                // Same path as TimeString: "150" converts to 150 and is stored as 127, while "abc"
                // or "300" leaves ResetTime as it was and re-raises it unchanged.
                ResetTime = InputValueValidator.ConvertToByteValid(value, ResetTime);
                OnPropertyChanged("ResetTimeString");
            }
        }
        public string ResetTimeDescription
        {
            get { return Localization.TimeAllowedForGsmModuleRestart; }
        }
        public string ResetTimeToolTip
        {
            get { return ResetTimeDescription; }
        }

        #endregion

        #region ProgressiveReset

        /// <summary>
        /// Plain flag with a single notification; like Enable, it is not checked against
        /// NumNegAnswerForReset or ResetTime here.
        /// </summary>
        private bool _progressiveReset;
        /// <summary>
        /// The tooltip uses a fuller text than the short description.
        /// </summary>
        public bool ProgressiveReset
        {
            get
            {
                return _progressiveReset;
            }
            set
            {
                _progressiveReset = value;
                OnPropertyChanged("ProgressiveReset");
            }
        }
        public string ProgressiveResetDescription
        {
            get { return Localization.ProgressiveResetPropertyDescription; }
        }
        /// <summary>
        /// Unlike the other tooltips, this one does not reuse its Description, so the two texts
        /// must be edited separately.
        /// </summary>
        public string ProgressiveResetToolTip
        {
            get { return Localization.PingProgressiveResetFullDescription; }
        }

        #endregion
        #endregion
    }
}

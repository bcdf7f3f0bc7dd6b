/*
 * Holds the ping-based link check settings. These cover whether the check is on, the pause between
 * pings, the reply wait, the failed-ping count before a modem restart, progressive reset, restart
 * time and the address to ping. Each numeric value has a text twin parsed through
 * InputValueValidator that writes through the typed setter, so the setter's limits also apply to
 * typed text. Some setters clamp their value, and one stores an encoded step rather than the value
 * itself.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GprsPing : NotifyPropertyChanged
    {
        // Ping
        private bool _enablePing;
        private byte _pingTime;
        private byte _pingWaitTime;
        private byte _unanswerPing;
        private bool _progressiveReset;
        private byte _resetTime;

        public string EnablePingDescription => Localization.ActivateConnectionControlByPing;
        public string EnablePingToolTip => Localization.ActivateConnectionControlByPing;

        /// <summary>
        /// 1.1.6 -> бит логич. канала, обеспечивающего контроль связи по ping и прогрессивный ресет
        /// </summary>
        public bool EnablePing
        {
            get { return _enablePing; }
            set
            {
                _enablePing = value;
                OnPropertyChanged("EnablePing");
            }
        }

        public string PingTimeDescription => Localization.PingTimePropertyDescription;
        public string PingTimeToolTip => PingTimeDescription;
        /// <summary>
        /// 1.1.6 -> пауза, перед посылкой следующего ping
        /// </summary>
        public byte PingTime
        {
            get { return _pingTime; }
            set
            {
                // A zero pause is raised to 1, so the pause is always at least 1.
                _pingTime = value < 1 ? (byte) 1 : value;
                OnPropertyChanged("PingTime");
                OnPropertyChanged("PingTimeString");
            }
        }
        public string PingTimeString
        {
            get { return PingTime.ToString(); }
            set
            {
                PingTime = InputValueValidator.ConvertToByteValid(value, PingTime);
                OnPropertyChanged("PingTimeString");
            }
        }

        public string PingWaitTimeDescription => Localization.AnswerWaitTimeWithUnitSec;
        public string PingWaitTimeToolTip => string.Format(
            Localization.PingWaitTimeoutPropertyFullDescription,
            Localization.AnswerWaitTimeWithUnitSec);
        /// <summary>
        /// 1.1.6 -> время ожидания ответа по ping
        /// </summary>
        public byte PingWaitTime
        {
            get { return _pingWaitTime; }
            set
            {
                // Clamped to 5..36: for example, 2 becomes 5, 50 becomes 36 and 20 stays 20.
                _pingWaitTime = value < 5 ? (byte)5 : value > 36 ? (byte)36 : value;
                OnPropertyChanged("PingWaitTime");
                OnPropertyChanged("PingWaitTimeString");
            }
        }
        public string PingWaitTimeString
        {
            get { return PingWaitTime.ToString(); }
            set
            {
                PingWaitTime = InputValueValidator.ConvertToByteValid(value, PingWaitTime);
                OnPropertyChanged("PingWaitTimeString");
            }
        }

        public string UnanswerPingDescription => Localization.NumNegAnswerForResetPropertyDescription;
        public string UnanswerPingToolTip => Localization.NumNegAnswerForResetPropertyFullDescription;
        /// <summary>
        /// 1.1.6 -> количество неверных ответов на пинг для перезагрузки модуля связи
        /// </summary>
        public byte UnanswerPing
        {
            // The field holds a step from 0 to 7, and the count is 5×step+3. So only 3, 8, 13 and
            // so on up to 38 can be read back.
            get { return (byte)(_unanswerPing * 5 + 3); }
            set
            {
                // Reverses the encoding with integer division. 20 gives (20-3)/5 = 3 and reads
                // back as 18. 0 gives -3/5, which truncates to 0 and reads back as 3. 255 gives
                // 50, which is clamped to 7 and reads back as 38.
                int val = (value - 3) / 5;
                _unanswerPing = (byte)(val < 0 ? 0 : val > 7 ? 7 : val);
                OnPropertyChanged("UnanswerPing");
                OnPropertyChanged("UnanswerPingString");
            }
        }
        public string UnanswerPingString
        {
            get { return UnanswerPing.ToString(); }
            set
            {
                // Typed text also passes through the step encoding, so an entry of 10 shows as 8
                // afterwards.
                UnanswerPing = InputValueValidator.ConvertToByteValid(value, UnanswerPing);
                OnPropertyChanged("UnanswerPingString");
            }
        }

        public string ProgressiveResetDescription => Localization.ProgressiveResetPropertyDescription;
        public string ProgressiveResetToolTip => Localization.ProgressiveResetPropertyFullDescription;
        /// <summary>
        /// 1.1.6 -> использовать прогрессивный ресет
        /// </summary>
        public bool ProgressiveReset
        {
            get { return _progressiveReset; }
            set
            {
                _progressiveReset = value;
                OnPropertyChanged("ProgressiveReset");
            }
        }

        public string ResetTimeDescription => Localization.TimeAllowedForGsmModuleRestart;
        public string ResetTimeToolTip => ResetTimeDescription;
        /// <summary>
        /// 1.1.6 время, отведенное для перезагрузки gsm модуля
        /// { 0.5, 1, 5, 7.5, 10, 25, 30, 60 [мин] }
        /// </summary>
        public byte ResetTime
        {
            get { return _resetTime; }
            set
            {
                // Zero is raised to 1; otherwise the byte is stored exactly as given.
                _resetTime = value < 1 ? (byte)1 : value;
                OnPropertyChanged("ResetTime");
                OnPropertyChanged("ResetTimeString");
            }
        }
        public string ResetTimeString
        {
            get { return ResetTime.ToString(); }
            set
            {
                ResetTime = InputValueValidator.ConvertToByteValid(value, ResetTime);
                OnPropertyChanged("ResetTimeString");
            }
        }

        public string IpPingDescription => PeldeZa.Properties.Localization.IpAddress;
        public string IpPingToolTip => IpPingDescription;
        /// <summary>
        /// A public auto-property: writing it directly skips the change notice that IpPing raises.
        /// </summary>
        public IpAddress2 _ipPing { get; set; }
        public IpAddress2 IpPing
        {
            get { return _ipPing; }
            set
            {
                _ipPing = value;
                OnPropertyChanged("IpPing");
            }
        }
    }
}

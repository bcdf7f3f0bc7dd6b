/*
 * Models the settings for checking the GPRS connection by ping, together with a container that
 * groups the GPRS settings parts. Each ping value has a typed property whose setter clamps it into
 * a fixed range before storing it and raising notices. A text property converts input and routes
 * it through that typed setter, so typed and text edits share the same limits. Labels and tooltips
 * are read-only lookups into the localization resources.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsPing : NotifyPropertyChanged
    {
        private bool _enablePing;
        public string EnablePingDescription { get { return Properties.Localization.ActivateConnectionControlByPing; } }
        public string EnablePingToolTip { get { return Properties.Localization.ActivateConnectionControlByPing; } }
        public bool EnablePing
        {
            get { return _enablePing; }
            set
            {
                _enablePing = value;
                this.OnPropertyChanged("EnablePing");
            }
        }

        private byte _pingTime;
        public string PingTimeDescription { get { return Properties.Localization.PingTimePropertyDescription; } }
        public string PingTimeToolTip { get { return PingTimeDescription; } }
        public byte PingTime
        {
            get { return _pingTime; }
            set
            {
                // Zero is the only value below the minimum and is raised to 1; any value from 1 to
                // 255 is kept, so PingTime is never 0.
                _pingTime = value < 1 ? ((byte)((byte)1)) : value;
                this.OnPropertyChanged("PingTime");
                // The text twin is derived from PingTime, so it is announced too; after clamping,
                // a bound text box then re-reads the stored value.
                this.OnPropertyChanged("PingTimeString");
            }
        }
        public string PingTimeString
        {
            get { return PingTime.ToString(); }
            set
            {
                // Assigning through PingTime applies the minimum of 1. If the converter yields 0,
                // the stored value, and the text shown after the notice, is 1.
                PingTime = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, PingTime);
                this.OnPropertyChanged("PingTimeString");
            }
        }

        private byte _pingWaitTime;
        public string PingWaitTimeDescription { get { return Properties.Localization.AnswerWaitTimeWithUnitSec; } }
        /// <summary>
        /// The full tooltip is built by inserting the short wait-time label into the localized
        /// format string.
        /// </summary>
        public string PingWaitTimeToolTip { get { return string.Format(Properties.Localization.PingWaitTimeoutPropertyFullDescription, Properties.Localization.AnswerWaitTimeWithUnitSec); } }
        public byte PingWaitTime
        {
            get { return _pingWaitTime; }
            set
            {
                // Clamps to the range 5 to 36: 2 becomes 5, 40 becomes 36 and 20 stays 20.
                _pingWaitTime = value < 5 ? ((byte)((byte)5)) : (value > 36 ? ((byte)((byte)36)) : value);
                this.OnPropertyChanged("PingWaitTime");
                this.OnPropertyChanged("PingWaitTimeString");
            }
        }
        public string PingWaitTimeString
        {
            get { return PingWaitTime.ToString(); }
            set
            {
                // Text input passes through the PingWaitTime setter, so it gets the same 5 to 36
                // clamp as a direct assignment.
                PingWaitTime = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, PingWaitTime);
                this.OnPropertyChanged("PingWaitTimeString");
            }
        }

        private byte _unanswerPing;
        public string UnanswerPingDescription { get { return Properties.Localization.NumNegAnswerForResetPropertyDescription; } }
        public string UnanswerPingToolTip { get { return Properties.Localization.NumNegAnswerForResetPropertyFullDescription; } }
        public byte UnanswerPing
        {
            get { return _unanswerPing; }
            set
            {
                // Clamps to the range 3 to 10: 0 becomes 3, 12 becomes 10 and 7 stays 7.
                _unanswerPing = value < 3 ? ((byte)((byte)3)) : (value > 10 ? ((byte)((byte)10)) : value);
                this.OnPropertyChanged("UnanswerPing");
                this.OnPropertyChanged("UnanswerPingString");
            }
        }
        public string UnanswerPingString
        {
            get { return UnanswerPing.ToString(); }
            set
            {
                UnanswerPing = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, UnanswerPing);
                this.OnPropertyChanged("UnanswerPingString");
            }
        }

        private bool _progressiveReset;
        public string ProgressiveResetDescription { get { return Properties.Localization.ProgressiveResetPropertyDescription; } }
        public string ProgressiveResetToolTip { get { return Properties.Localization.ProgressiveResetPropertyFullDescription; } }
        public bool ProgressiveReset
        {
            get { return _progressiveReset; }
            set
            {
                _progressiveReset = value;
                this.OnPropertyChanged("ProgressiveReset");
            }
        }

        private byte _resetTime;
        public string ResetTimeDescription { get { return Properties.Localization.TimeAllowedForGsmModuleRestart; } } 
        public string ResetTimeToolTip { get { return ResetTimeDescription; } }
        public byte ResetTime
        {
            get { return _resetTime; }
            set
            {
                // Uses the same lower bound of 1 as PingTime, so 0 is stored as 1.
                _resetTime = value < 1 ? ((byte)((byte)1)) : value;
                this.OnPropertyChanged("ResetTime");
                this.OnPropertyChanged("ResetTimeString");
            }
        }
        public string ResetTimeString
        {
            get { return ResetTime.ToString(); }
            set
            {
                ResetTime = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, ResetTime);
                this.OnPropertyChanged("ResetTimeString");
            }
        }

        public string IpPingDescription { get { return Properties.Localization.IpAddress; } }
        public string IpPingToolTip { get { return IpPingDescription; } }
        /// <summary>
        /// Backing storage for IpPing. Assigning it directly skips the IpPing change notice, so
        /// bound views refresh only when IpPing itself is set.
        /// </summary>
        public IP_adr _ipPing { get; set; }
        public IP_adr IpPing
        {
            get { return _ipPing; }
            set
            {
                _ipPing = value;
                this.OnPropertyChanged("IpPing");
            }
        }
    }

    /// <summary>
    /// A plain grouping of the four GPRS parts. It raises no notifications, so replacing a whole
    /// part is not announced to bound views.
    /// </summary>
    public class Encm3V5Gprs
    {
        public Encm3V5GprsCommon common { get; set; }
        public Encm3V5GprsPing ping { get; set; }
        public Encm3V5GprsModem modem { get; set; }
        public Encm3V5GprsCommands commands { get; set; }
    }
}

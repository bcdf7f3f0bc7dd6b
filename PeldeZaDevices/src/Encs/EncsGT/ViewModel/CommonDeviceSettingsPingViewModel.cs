/*
 * Holds the ping-based connection check settings for the EncsGT device. Each numeric value is
 * clamped in its setter and has a string twin that passes typed text back through that setter.
 * Every setting also has localized description and tooltip text for the UI. A static helper
 * decides from the device's reported version whether ping is available and maps that answer to a
 * WPF visibility.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Windows;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class PingSettings: NotifyPropertyChanged
    {
        #region Ping

        private bool _enablePing;
        /// <summary>
        /// Each Description and ToolTip pair gives the localized label and hint for the setting
        /// next to it.
        /// </summary>
        public string EnablePingDescription => Localization.ActivateConnectionControlByPing;
        public string EnablePingToolTip => Localization.ActivateConnectionControlByPing;
        public bool EnablePing
        {
            get { return _enablePing; }
            set
            {
                _enablePing = value;
                OnPropertyChanged("EnablePing");
            }
        }

        private byte _pingTime;
        public string PingTimeDescription => Localization.PingTimePropertyDescription;
        public string PingTimeToolTip => PingTimeDescription;
        public byte PingTime
        {
            get { return _pingTime; }
            set
            {
                // Zero is raised to 1; above that, only the byte range of 255 limits the value.
                _pingTime = Math.Max(value, (byte)1);
                OnPropertyChanged("PingTime");
                OnPropertyChanged("PingTimeString");
            }
        }
        public string PingTimeString
        {
            get { return PingTime.ToString(); }
            set
            {
                // Whatever byte the validator returns still passes through the PingTime setter, so
                // the minimum of 1 holds for typed text too.
                PingTime = InputValueValidator.ConvertToByteValid(value, PingTime);
                OnPropertyChanged("PingTimeString");
            }
        }

        private byte _pingWaitTime;
        public string PingWaitTimeDescription => Localization.AnswerWaitTimeWithUnitSec;
        public string PingWaitTimeToolTip => string.Format(Localization.PingWaitTimeoutPropertyFullDescription, Localization.AnswerWaitTimeWithUnitSec);
        public byte PingWaitTime
        {
            get { return _pingWaitTime; }
            set
            {
                // Clamped to 5–36: 2 becomes 5, 40 becomes 36, and 20 is kept.
                _pingWaitTime = Math.Min(Math.Max(value, (byte)5), (byte)36);
                OnPropertyChanged("PingWaitTime");
                OnPropertyChanged("PingWaitTimeString");
            }
        }
        public string PingWaitTimeString
        {
            get { return PingWaitTime.ToString(); }
            set
            {
                // The validator's result is clamped again by the PingWaitTime setter, so typed
                // text can never leave the 5–36 range.
                PingWaitTime = InputValueValidator.ConvertToByteValid(value, PingWaitTime);
                OnPropertyChanged("PingWaitTimeString");
            }
        }

        private byte _unanswerPing;
        public string UnanswerPingDescription => Localization.NumNegAnswerForResetPropertyDescription;
        public string UnanswerPingToolTip => Localization.NumNegAnswerForResetPropertyFullDescription;
        public byte UnanswerPing
        {
            get { return _unanswerPing; }
            set
            {
                // Clamped to 3–10: 1 becomes 3, 12 becomes 10, and 5 is kept.
                _unanswerPing = Math.Min(Math.Max(value, (byte)3), (byte)10);
                OnPropertyChanged("UnanswerPing");
                OnPropertyChanged("UnanswerPingString");
            }
        }
        public string UnanswerPingString
        {
            get { return UnanswerPing.ToString(); }
            set
            {
                // The parsed text goes through the UnanswerPing setter, so the 3–10 clamp applies
                // to typed values as well.
                UnanswerPing = InputValueValidator.ConvertToByteValid(value, UnanswerPing);
                OnPropertyChanged("UnanswerPingString");
            }
        }

        private bool _progressiveReset;
        public string ProgressiveResetDescription => Localization.ProgressiveResetPropertyDescription;
        public string ProgressiveResetToolTip => Localization.ProgressiveResetPropertyFullDescription;
        public bool ProgressiveReset
        {
            get { return _progressiveReset; }
            set
            {
                _progressiveReset = value;
                OnPropertyChanged("ProgressiveReset");
            }
        }

        private byte _resetTime;
        public string ResetTimeDescription => Localization.TimeAllowedForGsmModuleRestart;
        public string ResetTimeToolTip => ResetTimeDescription;
        public byte ResetTime
        {
            get { return _resetTime; }
            set
            {
                // It has the same lower bound of 1 as PingTime, so 0 is stored as 1.
                _resetTime = Math.Max(value, (byte)1);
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

        public string IpPingDescription => Localization.IpAddress;
        public string IpPingToolTip => IpPingDescription;
        /// <summary>
        /// This backing property is public, and setting it directly raises no change notification;
        /// bound controls are refreshed only through IpPing.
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
        #endregion
    }

    public static class EncsGTFeatures
    {
        /// <summary>
        /// The version is read from the view model's deviceInfo, and both conditions must hold. For
        /// example, ver_proshivka 0 fails whatever the program version is, and a program version of
        /// 1.0 fails with any ver_proshivka because its minor part is below 1.
        /// </summary>
        public static bool PingAvailabilityForDevice(EncsGTViewModel viewModel)
        {
            DeviceVersion version = viewModel.deviceInfo.version;
            // The ping section is in the image from firmware part 1 on (the V1 layout), and the
            // program version is compared in order against 1.1. For example, version 2.0.1 passes
            // because its major version is higher, and 2.0.0 fails, as its V0 image has no ping.
            if (version.ver_proshivka >= 1 &&
                (version.ver_microprogramms > 1 ||
                 (version.ver_microprogramms == 1 && version.subver_microprogramms >= 1)))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Maps availability to Visible or Collapsed; Collapsed also gives up the layout space, so
        /// hidden ping controls leave no gap.
        /// </summary>
        public static Visibility PingVisibility(EncsGTViewModel viewModel)
        {
            if (PingAvailabilityForDevice(viewModel))
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }
    }
}

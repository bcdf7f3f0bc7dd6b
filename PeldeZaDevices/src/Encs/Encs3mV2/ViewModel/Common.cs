/*
 * Holds the general settings of an Encs3mV2 device as bindable properties: info text, time source,
 * password, GI timing interval, UTC shift, holdover durations, reservation roles and hold-over
 * timeout. Each numeric setting has a typed property and a String twin. The twin parses text
 * through InputValueValidator, passing the current value as the fallback, and raises change
 * notifications for both forms. Availability and visibility are decided by Encs3mV2Features checks
 * against the owning view model, which the Info setter also calls back into. UpdateVersion
 * re-raises ReservingVisibility so the view reads it again.
 */
using System;
using System.Windows;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Common : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, shared by every feature check in this class and called through
        /// RefreshName whenever Info is set.
        /// </summary>
        private Encs3mV2ViewModel _viewModel;

        public Common(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #region Информация

        public string InfoDescription => Localization.Description;

        public string InfoToolTip => InfoDescription;

        private string _info = string.Empty;
        public string Info
        {
            get => _info;
            set
            {
                _info = value;
                OnPropertyChanged(nameof(Info));
                // Runs after each assignment, even when the text is unchanged, so the owning view
                // model is told about every edit of Info.
                _viewModel.RefreshName();
            }
        }

        #endregion

        #region Источник точного времени

        public string TimeSourceDescription => Localization.SyncTimeSource;

        public string TimeSourceToolTip => TimeSourceDescription;

        private TimeSourceEnum _timeSource;
        public TimeSourceEnum TimeSource
        {
            get => _timeSource;
            set
            {
                _timeSource = value;
                OnPropertyChanged(nameof(TimeSource));
            }
        }

        #endregion

        #region Пароль

        public string PasswordDescription => Localization.Password;

        public string PasswordToolTip => PasswordDescription;

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        #endregion

        #region Время между таймингами ГИ

        public string CommonAskTimeDescription => Localization.TimeBetweenIedsGi;

        public string CommonAskTimeToolTip => CommonAskTimeDescription;

        private ushort _common_ask_time;
        public ushort CommonAskTime
        {
            get => _common_ask_time;
            set
            {
                _common_ask_time = value;
                OnPropertyChanged(nameof(CommonAskTime));
                // The text form is derived from CommonAskTime, so it must be announced too or a
                // bound text box would keep showing the old number.
                OnPropertyChanged(nameof(CommonAskTimeString));
            }
        }

        public string CommonAskTimeString
        {
            get => CommonAskTime.ToString();
            set
            {
                // The current value is passed as the fallback for the conversion.
                CommonAskTime = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value,
                    CommonAskTime);
                // Raised again after the typed setter so the text box reads back the stored number
                // rather than what was typed.
                OnPropertyChanged(nameof(CommonAskTimeString));
            }
        }

        #endregion

        #region Часовой пояс

        public string ShiftFromUtcDescription => Localization.TimeZone;

        public string ShiftFromUtcToolTip => ShiftFromUtcDescription;

        private sbyte _shiftFromUtc;
        public sbyte ShiftFromUtc
        {
            get => _shiftFromUtc;
            set
            {
                // Keeps the shift within -23..23 hours: 30 is stored as 23 and -40 as -23.
                _shiftFromUtc = value > 23 ? (sbyte)23 : value < -23 ? (sbyte)-23 : value;
                OnPropertyChanged(nameof(ShiftFromUtc));
                OnPropertyChanged(nameof(ShiftFromUtcString));
            }
        }

        public string ShiftFromUtcString
        {
            get => ShiftFromUtc.ToString();
            set
            {
                // Goes through the ShiftFromUtc setter, so typed text gets the same ±23 clamp as a
                // direct assignment.
                ShiftFromUtc = PeldeZa.Encs.Common.InputValueValidator.ConvertToInt8Valid(value,
                    ShiftFromUtc);
                OnPropertyChanged(nameof(ShiftFromUtcString));
            }
        }

        #endregion

        #region Время хода в hold-over режиме в минутах

        public bool HoldoverIsAvailable =>
            Encs3mV2Features.Synchronization_HoldoverIsSupport(_viewModel);

        /// <summary>
        /// Turns a raw stored duration into displayed minutes, treating each unit as 0.262144 s and
        /// adding a fixed 5. For example, 2289 units give 600.05 s, which rounds to 10 minutes and
        /// is displayed as 15.
        /// </summary>
        private uint GetHoldoverDuration(uint duration)
        {
            var min = (uint)Math.Round(duration * 0.262144 / 60);
            // 18764998 is what the largest uint duration rounds to, so no uint input can produce
            // more than this.
            if (min > 18764998)
            {
                min = 18764998;
            }

            return min + 5;
        }

        /// <summary>
        /// Inverse of GetHoldoverDuration: removes the 5-minute offset, caps the result and
        /// converts minutes back to units. For example, 15 becomes 10 minutes, which is 600 /
        /// 0.262144 ≈ 2288.8 and rounds to 2289, giving back 15 on display. Any input below 5 maps
        /// to 0 units, which is then displayed as 5.
        /// </summary>
        private uint SetHoldoverDuration(uint min)
        {
            if (min < 5)
            {
                min = 0;
            }
            else
            {
                min -= 5;
            }

            if(min > 18764998)
            {
                min = 18764998;
            }

            // Computed in double; with min capped at 18764998 the result is about 4294967193,
            // which still fits the uint cast.
            var duration = Math.Round(min * 60.0 / 0.262144);

            return (uint)duration;
        }

        public string HoldoverDurationIec101Description => Localization.Iec101Iec104;

        public string HoldoverDurationIec101ToolTip => Localization.HoldoverDurationDescription;

        private uint _holdoverDurationIec101;
        public uint HoldoverDurationIec101
        {
            get => _holdoverDurationIec101;
            set
            {
                _holdoverDurationIec101 = value;
                OnPropertyChanged(nameof(HoldoverDurationIec101));
                OnPropertyChanged(nameof(HoldoverDurationIec101String));
            }
        }

        public string HoldoverDurationIec101String
        {
            // Shows minutes, not the stored raw units.
            get => GetHoldoverDuration(HoldoverDurationIec101).ToString();
            set
            {
                // The fallback passed here is the displayed minutes, so input that cannot be
                // converted is run through SetHoldoverDuration as the current minutes.
                HoldoverDurationIec101 = SetHoldoverDuration(PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32Valid(value,
                    GetHoldoverDuration(HoldoverDurationIec101)));
                OnPropertyChanged(nameof(HoldoverDurationIec101String));
            }
        }

        public string HoldoverDurationSntpDescription => "SNTP";
        
        public string HoldoverDurationSntpToolTip => Localization.HoldoverDurationDescription;

        private uint _holdoverDurationSntp;
        public uint HoldoverDurationSntp
        {
            get => _holdoverDurationSntp;
            set
            {
                _holdoverDurationSntp = value;
                OnPropertyChanged(nameof(HoldoverDurationSntp));
                OnPropertyChanged(nameof(HoldoverDurationSntpString));
            }
        }

        public string HoldoverDurationSntpString
        {
            get => GetHoldoverDuration(HoldoverDurationSntp).ToString();
            set
            {
                // Uses the same minutes-to-units conversion as the IEC 101 setter, with the
                // current displayed minutes as the fallback.
                HoldoverDurationSntp = SetHoldoverDuration(PeldeZa.Encs.Common.InputValueValidator.ConvertToUint32Valid(value,
                    GetHoldoverDuration(HoldoverDurationSntp)));
                OnPropertyChanged(nameof(HoldoverDurationSntpString));
            }
        }

        #endregion

        #region Параметры резервирования

        public string ReservingDescription => Localization.ReservingPriority;

        public string ReservingToolTip => Localization.PrimaryRoleInTheReservation;

        /// <summary>
        /// Evaluated on every read. The view only re-reads it when ReservingVisibility is raised,
        /// which UpdateVersion does.
        /// </summary>
        public Visibility ReservingVisibility
        {
            get
            {
                return Encs3mV2Features.MainReservingAvailability(_viewModel) ?
                    Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string MainReservingDescription => "Primary";

        public string ReservReservingDescription => "Secondary";

        private bool _mainReserving;
        public bool MainReserving
        {
            get => _mainReserving;
            set
            {
                _mainReserving = value;
                OnPropertyChanged(nameof(MainReserving));
                // ReservReserving is the negation of MainReserving, so both are announced whenever
                // the role flag changes.
                OnPropertyChanged(nameof(ReservReserving));
            }
        }

        public bool ReservReserving
        {
            get => !MainReserving;
        }

        public Visibility EnableSlaveReservingSettingVisibility
        {
            get
            {
                return Encs3mV2Features.EnableSlaveReservingSettingAvailability(_viewModel) ?
                    Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string EnableSlaveReservingEthernet1Description
            => Localization.EnableSlaveReserving + " LAN-1";

        public string EnableSlaveReservingEthernet1ToolTip => EnableSlaveReservingEthernet1Description;

        private bool _enableSlaveEthernet1Reserving;
        public bool EnableSlaveReservingEthernet1
        {
            get => _enableSlaveEthernet1Reserving;
            set
            {
                _enableSlaveEthernet1Reserving = value;
                OnPropertyChanged(nameof(EnableSlaveReservingEthernet1));
            }
        }

        public string EnableSlaveReservingEthernet2Description
            => Localization.EnableSlaveReserving + " LAN-2";

        public string EnableSlaveReservingEthernet2ToolTip => EnableSlaveReservingEthernet2Description;

        private bool _enableSlaveReservingEthernet2;
        public bool EnableSlaveReservingEthernet2
        {
            get => _enableSlaveReservingEthernet2;
            set
            {
                _enableSlaveReservingEthernet2 = value;
                OnPropertyChanged(nameof(EnableSlaveReservingEthernet2));
            }
        }

        public string EnableSlaveReservingGPRSDescription
            => Localization.EnableSlaveReserving +  " GPRS";

        public string EnableSlaveReservingGPRSToolTip => EnableSlaveReservingGPRSDescription;

        private bool _enableSlaveReservingGPRS;
        public bool EnableSlaveReservingGPRS
        {
            get => _enableSlaveReservingGPRS;
            set
            {
                _enableSlaveReservingGPRS = value;
                OnPropertyChanged(nameof(EnableSlaveReservingGPRS));
            }
        }

        #endregion

        #region Времени сохранения данных

        public bool HoldOverTimeoutAvailable =>
            Encs3mV2Features.Redundancy_HoldOverTimeoutAvailable(_viewModel);

        public string HoldOverTimeoutDescription
            => Localization.HoldOverTimeout + ", " + Localization.UnitSec;

        public string HoldOverTimeoutToolTip => HoldOverTimeoutDescription;

        /// <summary>
        /// Read from the feature table on each access, so the scale follows the owning view model's
        /// current state.
        /// </summary>
        private byte _holdOverTimeoutScale => Encs3mV2Features.Redundancy_HoldOverTimeout_GetScale(_viewModel);

        private byte _holdOverTimeout;
        public byte HoldOverTimeout
        {
            get => _holdOverTimeout;
            set
            {
                // Stored raw value is limited to 0..15, before the scale is applied for display.
                _holdOverTimeout = value > 15 ? (byte)15 : value;
                OnPropertyChanged(nameof(HoldOverTimeout));
                OnPropertyChanged(nameof(HoldOverTimeoutString));
            }
        }

        public string HoldOverTimeoutString
        {
            // Displayed seconds are the raw value times the scale: a raw 3 with a scale of 10
            // shows "30".
            get => (HoldOverTimeout * this._holdOverTimeoutScale).ToString();
            set
            {
                // Entered seconds are divided by the scale using integer division, so with a scale
                // of 10, "35" stores 3 and reads back as "30". The HoldOverTimeout setter then
                // caps the result at 15.
                HoldOverTimeout = Convert.ToByte(PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value,
                    (byte)(HoldOverTimeout * this._holdOverTimeoutScale)) / this._holdOverTimeoutScale);
                OnPropertyChanged(nameof(HoldOverTimeoutString));
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Only ReservingVisibility is re-raised here. The other feature-driven properties are
        /// re-read only when their own notifications fire.
        /// </summary>
        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(ReservingVisibility));
        }

        #endregion
    }
}

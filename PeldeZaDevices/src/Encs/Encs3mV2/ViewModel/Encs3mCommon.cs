/*
 * Holds the shared device settings for data binding: info text, time source, password, the
 * interval between IED general interrogations, and the master or slave reservation role. Every
 * setter stores the value and raises change notifications, including for properties computed from
 * it, so bound controls stay in step. CommonAskTimeString exposes the numeric interval as editable
 * text and routes input through the shared converter. Whether the reservation controls are shown
 * depends on the parent view model, and UpdateVersion makes the view read that again.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class Encs3mCommon : NotifyPropertyChanged
	{
		public string InfoDescription => Properties.Localization.Description;

		public string InfoToolTip => InfoDescription;

		public string Info
		{
			get => _info;
			set
			{
				_info = value;
				OnPropertyChanged(nameof(Info));
			}
		}

		private string _info = string.Empty;

        public string TimeSourceDescription => Properties.Localization.SyncTimeSource;
		public string TimeSourceToolTip => TimeSourceDescription;

		public TimeSource TimeSource
		{
			get => _timeSource;
			set
			{
				_timeSource = value;
				OnPropertyChanged(nameof(TimeSource));
			}
		}

        public string PasswordDescription => Properties.Localization.Password;
		public string PasswordToolTip => PasswordDescription;

		public string Password
		{
			get => _password;
			set
			{
				_password = value;
				OnPropertyChanged(nameof(Password));
			}
		}

        public string CommonAskTimeDescription => Properties.Localization.TimeBetweenIedsGi;
		public string CommonAskTimeToolTip => CommonAskTimeDescription;

		public ushort CommonAskTime
		{
			get => _common_ask_time;
			set
			{
				_common_ask_time = value;
				OnPropertyChanged(nameof(CommonAskTime));
				// CommonAskTimeString is computed from this value, so it is notified too, or text
				// bound to it would show the old number.
				OnPropertyChanged(nameof(CommonAskTimeString));
			}
		}

		public string CommonAskTimeString
		{
			get => CommonAskTime.ToString();
			set
			{
				// The converter gets the current interval as its second argument along with the
				// text, and assigning CommonAskTime raises both notifications.
				CommonAskTime = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, CommonAskTime);
				OnPropertyChanged(nameof(CommonAskTimeString));
			}
		}

        public string ReservingDescription => Properties.Localization.Reservation;
        public string ReservingToolTip => Properties.Localization.PrimaryRoleInTheReservation;
        public Visibility ReservingVisibility
		{
			get
			{
                // Worked out again on every read from the parent view model and never cached, so
                // the view only refreshes it when UpdateVersion raises the notification.
                if(!Encs3mV2Features.MainReservingAvailability(_parentViewModel))
                {
					return Visibility.Collapsed;
                }

				return Visibility.Visible;

			}
		}

		public string MainReservingDescription => "Master";
		public string ReservReservingDescription => "Slave";

		public bool MainReserving
		{
			get => _mainReserving;
			set
			{
				_mainReserving = value;
				OnPropertyChanged(nameof(MainReserving));
				// ReservReserving is always the negation, so both are notified; setting
				// MainReserving to true makes ReservReserving false.
				OnPropertyChanged(nameof(ReservReserving));
			}
		}

		public bool ReservReserving => !MainReserving;

        
        private Encs3mV2ViewModel _parentViewModel;
        private TimeSource _timeSource;
		private string _password;
		private ushort _common_ask_time;
		private bool _mainReserving;

		/// <summary>
		/// The parent is kept only for the ReservingVisibility check.
		/// </summary>
		public Encs3mCommon(Encs3mV2ViewModel viewModel)
        {
            _parentViewModel = viewModel;
        }

		/// <summary>
		/// Call this after the parent's version data changes so the reservation controls are shown
		/// or hidden to match.
		/// </summary>
		public void UpdateVersion()
		{
			OnPropertyChanged(nameof(ReservingVisibility));
		}

    }
}

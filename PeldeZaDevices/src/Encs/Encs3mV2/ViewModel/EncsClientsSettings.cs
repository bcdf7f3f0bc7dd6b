/*
 * Holds the port range used for client connections as two ushort bounds, each with a string twin
 * for text input. Setting either bound notifies both its numeric and text forms. Text input goes
 * through the shared ushort converter, which gets the current bound as its second argument.
 * UpdateVersion does nothing here, so a version change leaves this range as it is.
 */
using PeldeZa.Encs.Common;
using Microsoft.Win32;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class EncsClientsSettings : NotifyPropertyChanged
	{
		private ushort _ephemeralPortStart;

		private ushort _ephemeralPortEnd;

		public string EphemeralPortDescription => Properties.Localization.RangeOfPortsForClients;

		public ushort EphemeralPortStart
		{
			get => _ephemeralPortStart;
			set
			{
				_ephemeralPortStart = value;
				OnPropertyChanged(nameof(EphemeralPortStart));
				// Text-bound controls read EphemeralPortStartString, so they need this
				// notification to see the new start.
				OnPropertyChanged(nameof(EphemeralPortStartString));
			}
		}

		public string EphemeralPortStartString
		{
			get => EphemeralPortStart.ToString();
			set
			{
				// Assigning through EphemeralPortStart raises notifications for both the number
				// and the text.
				EphemeralPortStart = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart);
				OnPropertyChanged(nameof(EphemeralPortStartString));
			}
		}

        public string EphemeralPortStartDescription => Properties.Localization.StartPortRangeForClients;
		public string EphemeralPortStartToolTip => EphemeralPortStartDescription;

		public ushort EphemeralPortEnd
		{
			get => _ephemeralPortEnd;
			set
			{
				_ephemeralPortEnd = value;
				OnPropertyChanged(nameof(EphemeralPortEnd));
				OnPropertyChanged(nameof(EphemeralPortEndString));
			}
		}

		public string EphemeralPortEndString
		{
			get => EphemeralPortEnd.ToString();
			set
			{
				// Works like the start bound: the current end goes to the converter along with the
				// text.
				EphemeralPortEnd = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
				OnPropertyChanged(nameof(EphemeralPortEndString));
			}
		}

        public string EphemeralPortМDescription => Properties.Localization.EndPortRangeForClients;
		public string EphemeralPortМToolTip => EphemeralPortМDescription;

		public void UpdateVersion()
		{
		}
	}
}

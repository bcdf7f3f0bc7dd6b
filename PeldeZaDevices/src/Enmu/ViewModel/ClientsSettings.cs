/*
 * Holds the client port range as two 16-bit port numbers, each also exposed as text for editing.
 * Writing either form updates the stored value and raises change notifications for both forms, so
 * every binding refreshes.
 */
using System;
using EnsCommon;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
	public class ClientsSettings : NotifyPropertyChanged
	{
		public string EphemeralPortDescription => Properties.Localization.RangeOfPortsForClients;

		private UInt16 _ephemeralPortStart;
		public UInt16 EphemeralPortStart
		{
			get
			{
				return _ephemeralPortStart;
			}
			set
			{
				// Notifies both the numeric and the text property, because the text form is
				// computed from this field.
				_ephemeralPortStart = value;
				OnPropertyChanged( "EphemeralPortStart" );
				OnPropertyChanged( "EphemeralPortStartString" );
			}
		}
		public string EphemeralPortStartString
		{
			get
			{
				return EphemeralPortStart.ToString();
			}
			set
			{
				// The text goes through InputValueValidator together with the current port, and
				// the result is written through the numeric setter.
				EphemeralPortStart = InputValueValidator.ConvertToUint16Valid( value, EphemeralPortStart );
				OnPropertyChanged( "EphemeralPortStartString" );
			}
		}
		public string EphemeralPortStartDescription => Properties.Localization.StartPortRangeForClients;
		public string EphemeralPortStartToolTip => EphemeralPortStartDescription;

		private UInt16 _ephemeralPortEnd;
		public UInt16 EphemeralPortEnd
		{
			get
			{
				return _ephemeralPortEnd;
			}
			set
			{
				_ephemeralPortEnd = value;
				OnPropertyChanged( "EphemeralPortEnd" );
				OnPropertyChanged( "EphemeralPortEndString" );
			}
		}
		public string EphemeralPortEndString
		{
			get
			{
				return EphemeralPortEnd.ToString();
			}
			set
			{
				EphemeralPortEnd = InputValueValidator.ConvertToUint16Valid( value, EphemeralPortEnd );
				OnPropertyChanged( "EphemeralPortEndString" );
			}
		}
		public string EphemeralPortМDescription => Properties.Localization.EndPortRangeForClients;
		public string EphemeralPortМToolTip => EphemeralPortМDescription;

		/// <summary>
		/// Called from the device's version refresh; its body is empty.
		/// </summary>
		public void UpdateVersion()
		{
		}
	}
}

/*
 * Unpacks a 32-bit hardware configuration word into eight flag and selector properties for a WPF
 * view, and packs them back into a word. Parse writes each bit field straight into its backing
 * field and only then raises the change notifications. GetValue rebuilds the same bit layout from
 * those fields, so a word with bits above 8 clear comes back unchanged when nothing was edited in
 * between. Each byte property is an index into the matching List* of captions built by the
 * constructor. The two *TypeVisibility properties hide a type selector when its feature is set to
 * the second entry.
 */
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Enkm.Encm3V5.Production
{
	/// <summary>
	/// Starts collapsed, and the first Parse call makes it visible.
	/// </summary>
	public class HardwareVM : NotifyPropertyChanged
	{
		#region Видимость модели "Железо"
		private Visibility _isVisibility;
		public Visibility IsVisibility
		{
			get { return _isVisibility; }
			set
			{
				_isVisibility = value;
				UpdateIsVisibility();
			}
		}
		private void UpdateIsVisibility()
		{
			OnPropertyChanged("IsVisibility");
		}
		#endregion

		#region Редактирование
		private bool _isEditing;
		public bool IsEditing
		{
			get { return _isEditing; }
			set
			{
				_isEditing = value;
				UpdateIsEditing();
			}
		}
		private void UpdateIsEditing()
		{
			OnPropertyChanged("IsEditing");
		}
		#endregion

		#region GpsState
		public string GpsStateDescription
		{
			get
			{
				return "GPS";
			}
		}
		public List<string> ListGpsState { get; set; }
		private byte _gpsState;
		public byte GpsState
		{
			get { return _gpsState; }
			set
			{
				_gpsState = value;
				UpdateGpsState();
			}
		}
		private void UpdateGpsState()
		{
			OnPropertyChanged("GpsState");
		}
		#endregion GpsState

		#region GsmState
		public string GsmStateDescription
		{
			get
			{
				return Localization.GPRS_modem;
			}
		}
		public List<string> ListGsmState { get; set; }
		private byte _gsmState;
		public byte GsmState
		{
			get { return _gsmState; }
			set
			{
				_gsmState = value;
				UpdateGsmState();
			}
		}
		private void UpdateGsmState()
		{
			OnPropertyChanged("GsmState");
		}
		#endregion GsmState

		#region DiState
		public string DiStateDescription
		{
			get
			{
				return Localization.Ts;
			}
		}
		public List<string> ListDiState { get; set; }
		private byte _diState;
		public byte DiState
		{
			get { return _diState; }
			set
			{
				_diState = value;
				UpdateDiState();
			}
		}
		private void UpdateDiState()
		{
			OnPropertyChanged("DiState");
		}
		#endregion DiState

		#region CurrentState
		public string CurrentStateDescription
		{
			get
			{
				return Localization.Current;
			}
		}
		public List<string> ListCurrentState { get; set; }
		private byte _currentState;
		public byte CurrentState
		{
			get { return _currentState; }
			set
			{
				_currentState = value;
				UpdateCurrentState();
			}
		}
		private void UpdateCurrentState()
		{
			OnPropertyChanged("CurrentState");
			OnPropertyChanged("CurrentTypeVisibility");
		}
		/// <summary>
		/// CurrentState indexes ListCurrentState, whose entry 1 is Localization.No, so the
		/// current-type selector is collapsed for 1 and visible for 0 or any other value.
		/// </summary>
		public Visibility CurrentTypeVisibility
		{
			get
			{
				return CurrentState != 1 ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		#endregion
		#region CurrentType
		public string CurrentTypeDescription
		{
			get
			{
				return Localization.Type;
			}
		}
		public List<string> ListCurrentType { get; set; }
		private byte _currentType;
		public byte CurrentType
		{
			get { return _currentType; }
			set
			{
				_currentType = value;
				UpdateCurrentType();
			}
		}
		private void UpdateCurrentType()
		{
			OnPropertyChanged("CurrentType");
		}
		#endregion Type

		#region DoState
		public string DoStateDescription
		{
			get
			{
				return Localization.Tu;
			}
		}
		public List<string> ListDoState { get; set; }
		private byte _doState;
		public byte DoState
		{
			get { return _doState; }
			set
			{
				_doState = value;
				UpdateDoState();
			}
		}
		private void UpdateDoState()
		{
			OnPropertyChanged("DoState");
			OnPropertyChanged("RelayTypeVisibility");
		}
		/// <summary>
		/// Same rule as CurrentTypeVisibility: DoState 1 selects Localization.No in ListDoState and
		/// hides the relay-type selector.
		/// </summary>
		public Visibility RelayTypeVisibility
		{
			get
			{
				return DoState != 1 ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		#endregion
		#region RelayType
		public string RelayTypeDescription
		{
			get
			{
				return Localization.Relay;
			}
		}
		public List<string> ListRelayType { get; set; }
		private byte _relayType;
		public byte RelayType
		{
			get { return _relayType; }
			set
			{
				_relayType = value;
				UpdateRelayType();
			}
		}
		private void UpdateRelayType()
		{
			OnPropertyChanged("RelayType");
		}
		#endregion RelayType

		#region Power
		public string PowerTypeDescription
		{
			get
			{
				return Localization.PowerWithValue;
			}
		}
		public List<string> ListPowerType { get; set; }
		private byte _powerType;
		public byte PowerType
		{
			// The field holds the raw two-bit value from Parse, and the property shifts it down by
			// one to index ListPowerType: raw 1, 2 and 3 read as 0, 1 and 2 ("24 V", "12 V", "220
			// V"), and raw 0 also reads as 0.
			get { return (byte)(_powerType==0?0:_powerType - 1); }
			set
			{
				// Adds the offset back, so choosing index 1 stores raw 2, which GetValue writes as
				// 2 << 7 = 256; the byte cast wraps 255 to 0.
				_powerType = (byte)(value + 1);
				UpdatePowerType();
			}
		}
		private void UpdatePowerType()
		{
			OnPropertyChanged("PowerType");
		}
		#endregion Power
		#region Конструктор
		public HardwareVM()
		{
			IsVisibility = Visibility.Collapsed;

			ListGpsState = new List<string>() { Localization.Yes, Localization.No};
			ListGsmState = new List<string>() { Localization.Yes, Localization.No };
			ListDiState = new List<string>() { "4 " + Localization.Ts, Localization.No };
			ListCurrentState = new List<string>() { Localization.Yes, Localization.No};
			ListCurrentType = new List<string>() { "1 канал тока", Localization.TwoPolarCurrentChannel };
			ListDoState = new List<string>() { Localization.Yes, Localization.No };
			ListRelayType = new List<string>() { Localization.ThreeRelay, Localization.TwoRelay };
			ListPowerType = new List<string>() { "24 V", "12 V", "220 V" };
		}
		#endregion
		#region Methods
		/// <summary>
		/// Example: hw = 0x105 sets GPS bit 0 and DI bit 2, and (0x105 &gt;&gt; 7) &amp; 3 = 2
		/// gives raw power 2, shown as PowerType 1; bits above 8 are ignored.
		/// </summary>
		public void Parse(uint hw)
		{
			IsVisibility = Visibility.Visible;
			// With an all-ones word every flag also parses as 1, and raw power 3 reads as
			// PowerType 2.
			if(hw == 0xFFFFFFFF)
			{
				IsEditing = true;
			}
			else
			{
				IsEditing = false;
			}
			// The backing fields are set directly instead of through the setters, so the power
			// field keeps its raw value without the +1 offset, and no notification fires until all
			// eight fields are set.
			_gpsState = (byte)((hw >> 0) & 0x01);
			_gsmState = (byte)((hw >> 1) & 0x01);
			_diState = (byte)((hw >> 2) & 0x01);
			_currentState = (byte)((hw >> 3) & 0x01);
			_currentType = (byte)((hw >> 4) & 0x01);
			_doState = (byte)((hw >> 5) & 0x01);
			_relayType = (byte)((hw >> 6) & 0x01);
			_powerType = (byte)((hw >> 7) & 0x03);

			UpdateGpsState();
			UpdateGsmState();
			UpdateDiState();
			// UpdateCurrentState and UpdateDoState also refresh the visibility properties, which
			// read the fields set above.
			UpdateCurrentState();
			UpdateCurrentType();
			UpdateDoState();
			UpdateRelayType();
			UpdatePowerType();
		}

		/// <summary>
		/// Uses the raw backing fields, so PowerType's offset never reaches the word; 0x105 from
		/// the Parse example packs back to 1 + 4 + 256 = 261. Adding works like a bitwise OR here
		/// while each field stays within its own bit width.
		/// </summary>
		public uint GetValue()
		{
			uint data = 0;
			data += _gpsState;
			data += (uint)_gsmState << 1;
			data += (uint)_diState << 2;
			data += (uint)_currentState << 3;
			data += (uint)_currentType << 4;
			data += (uint)_doState << 5;
			data += (uint)_relayType << 6;
			data += (uint)_powerType << 7;
			return data;
		}
		#endregion
	}
}

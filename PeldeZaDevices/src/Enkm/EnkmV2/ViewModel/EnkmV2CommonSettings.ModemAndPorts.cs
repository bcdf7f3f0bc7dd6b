/*
 * View-model objects hold the editable modem and serial port settings, and EnkmV2ModemSettings
 * groups them into common, ring mode, through mode and logging sections. Every setter stores its
 * value and raises a change notification by property name. Numeric values also have a string twin
 * for text boxes, which passes the typed text to InputValueValidator together with the current
 * value. Description and ToolTip properties return localized captions, and most tooltips repeat
 * their description. EnkmV2PortsSettings keeps a collection of ports and forwards UpdateVersion to
 * each.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
	#region Модем
	/// <summary>
	/// Common modem options: GSM baud rate, Modbus over TCP wait time, a repeat-answer count and a
	/// command reference.
	/// </summary>
	public class EnkmV2ModemCommonSettings : NotifyPropertyChanged
	{
		#region Скорость
		public string BaudRateGsmDescription
		{
			get
			{
				return Localization.ModemBaudrateGsmPropertyDescription;
			}
		}

		public string BaudRateGsmToolTip
		{
			get
			{
				return BaudRateGsmDescription;
			}
		}

		public List<uint> BaudRateGsmItems
		{
			get { return _baudRateGsmItems; }
		}

		/// <summary>
		/// Each instance builds its own list of the twelve rates from 300 to 115200; BaudRateGsm is
		/// not checked against this list, so a value outside it can still be stored.
		/// </summary>
		private List<uint> _baudRateGsmItems = new List<uint>() { 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200 };

		private uint _baudRateGsm;
		public uint BaudRateGsm
		{
			get { return _baudRateGsm; }
			set
			{
				_baudRateGsm = value;
				OnPropertyChanged("BaudRateGsm");
			}
		}
		#endregion
		#region Timeout
		public uint TimeoutTcpModbus
		{
			get { return _timeoutTcpModbus; }
			set
			{
				_timeoutTcpModbus = value;
				OnPropertyChanged("TimeoutTcpModbus");
				// The string twin is announced too, so a text box bound to TimeoutTcpModbusString
				// shows a value set from code.
				OnPropertyChanged("TimeoutTcpModbusString");
			}
		}
		private uint _timeoutTcpModbus;

		public string TimeoutTcpModbusString
		{
			get
			{
				return TimeoutTcpModbus.ToString();
			}
			set
			{
				// The current TimeoutTcpModbus goes to the converter together with the typed text,
				// and the string change is raised again after the assignment so the box reads the
				// stored value back.
				TimeoutTcpModbus = InputValueValidator.ConvertToUint32Valid(value, TimeoutTcpModbus);
				OnPropertyChanged("TimeoutTcpModbusString");
			}
		}

		public string TimeoutTcpModbusDescription
		{
			get
			{
				return Localization.WaitTimeGsmWithUnitMs;
			}
		}

		public string TimeoutTcpModbusToolTip
		{
			get
			{
				return Localization.ModbusTimeoutCompletePackageComingFromGsmWithUnitMs;
			}
		}
		#endregion


		#region RepeatAnswer
		public byte RepeatAnswer
		{
			get { return _repeatAnswer; }
			set
			{
				_repeatAnswer = value;
				OnPropertyChanged("RepeatAnswer");
				OnPropertyChanged("RepeatAnswerString");
			}
		}
		private byte _repeatAnswer;

		public string RepeatAnswerString
		{
			get
			{
				return RepeatAnswer.ToString();
			}
			set
			{
				// Same pattern as TimeoutTcpModbusString with a byte converter, so the stored
				// count is always within 0 to 255.
				RepeatAnswer = InputValueValidator.ConvertToByteValid(value, RepeatAnswer);
				OnPropertyChanged("RepeatAnswerString");
			}
		}

		public string RepeatAnswerDescription
		{
			get
			{
				return Localization.ModemRepeatAnswerDescription;
			}
		}

		public string RepeatAnswerToolTip
		{
			get
			{
				return RepeatAnswerDescription;
			}
		}
		#endregion

		#region ResetCommand
		/// <summary>
		/// Holds a reference to one EnkmV2Command; the setter swaps the reference and notifies.
		/// </summary>
		public EnkmV2Command ResetCommand
		{
			get { return _resetCommand; }
			set
			{
				_resetCommand = value;
				OnPropertyChanged("ResetCommand");
			}
		}
		private EnkmV2Command _resetCommand;


		public string ResetCommandDescription
		{
			get
			{
				return Localization.ThenRunTheCommand;
			}
		}

		public string ResetCommandToolTip
		{
			get
			{
				return ResetCommandDescription;
			}
		}
		#endregion
	}
	#endregion
	#region Сквозной режим
	/// <summary>
	/// Two boolean switches with localized captions, used as the through-mode section of
	/// EnkmV2ModemSettings.
	/// </summary>
	public class EnkmV2ThroughModeSettings : NotifyPropertyChanged
	{
		#region EnableDirectGsmTo485
		public bool EnableDirectGsmTo485
		{
			get { return _enableDirectGsmTo485; }
			set
			{
				_enableDirectGsmTo485 = value;
				OnPropertyChanged("EnableDirectGsmTo485");
			}
		}

		private bool _enableDirectGsmTo485;

		public string EnableDirectGsmTo485Description
		{
			get
			{
				return Localization.EnableDirectGsmTo485PropertyDescription;
			}
		}
		public string EnableDirectGsmTo485ToolTip
		{
			get
			{
				return EnableDirectGsmTo485Description;
			}
		}
		#endregion
		#region DirectGsmTo485With0506
		public bool DirectGsmTo485With0506
		{
			get { return _directGsmTo485With0506; }
			set
			{
				_directGsmTo485With0506 = value;
				OnPropertyChanged("DirectGsmTo485With0506");
			}
		}
		private bool _directGsmTo485With0506;
		public string DirectGsmTo485With0506Description
		{
			get
			{
				return Localization.ModemDirectGsmTo486With0503PropertyDescription;
			}
		}

		public string DirectGsmTo485With0506ToolTip
		{
			get
			{
				return DirectGsmTo485With0506Description;
			}
		}
		#endregion
	}
	#endregion
	#region LogSettings
	/// <summary>
	/// Two logging switches; EnableLogPppPackets has a separate full-text tooltip, while
	/// EnableLogIpPppPackets reuses its description.
	/// </summary>
	public class EnkmV2LogSettings : NotifyPropertyChanged
	{
		#region EnableLogPppPackets
		public bool EnableLogPppPackets
		{
			get { return _enableLogPppPackets; }
			set
			{
				_enableLogPppPackets = value;
				OnPropertyChanged("EnableLogPppPackets");
			}
		}
		private bool _enableLogPppPackets;

		public string EnableLogPppPacketsDescription
		{
			get
			{
				return Localization.EnableLogPppPacketsPropertyDescription;
			}
		}

		public string EnableLogPppPacketsToolTip
		{
			get
			{
				return Localization.EnableLogPppPacketsPropertyFullDescription;
			}
		}
		#endregion
		#region EnableLogIpPppPackets
		public bool EnableLogIpPppPackets
		{
			get { return _enableLogIpPppPackets; }
			set
			{
				_enableLogIpPppPackets = value;
				OnPropertyChanged("EnableLogIpPppPackets");
			}
		}

		private bool _enableLogIpPppPackets;
		public string EnableLogIpPppPacketsDescription
		{
			get
			{
				return Localization.EnableLogIpPppPacketsPropertyDescription;
			}
		}

		public string EnableLogIpPppPacketsToolTip
		{
			get
			{
				return EnableLogIpPppPacketsDescription;
			}
		}
		#endregion
	}
	#endregion
	#region ModemSettings
	/// <summary>
	/// Aggregates the four modem sections as plain auto-properties without notification; none is
	/// created here, so each stays null until assigned.
	/// </summary>
	public class EnkmV2ModemSettings : NotifyPropertyChanged
	{
		public EnkmV2ModemCommonSettings Common { get; set; }
		public EnkmV2ModemRingModeSettings RingMode { get; set; }
		public EnkmV2ThroughModeSettings ThroughMode { get; set; }
		public EnkmV2LogSettings Log { get; set; }
	}
	#endregion
	#region Ports
	/// <summary>
	/// One serial port entry with a name and a baud rate offered from the same twelve-rate list as
	/// the modem.
	/// </summary>
	public class EnkmV2PortSettings : NotifyPropertyChanged
	{
		#region Name
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}
		private string _name;

		public string NameDescription
		{
			get
			{
				return Localization.PortName;
			}
		}

		public string NameToolTip
		{
			get
			{
				return NameDescription;
			}
		}
		#endregion
		#region Baudrate 
		public string BaudrateDescription
		{
			get
			{
				return Localization.PortBaudratePropertyDescription;
			}
		}
		public string BaudrateToolTip
		{
			get
			{
				return BaudrateDescription;
			}
		}
		public List<uint> BaudRateItems
		{
			get { return _baudRateItems; }
		}
		public uint Baudrate
		{
			get { return _baudrate; }
			set
			{
				_baudrate = value;
				OnPropertyChanged("Baudrate");
			}
		}

		private List<uint> _baudRateItems = new List<uint>() { 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200 };
		private uint _baudrate;
		#endregion
		/// <summary>
		/// Called for each port by EnkmV2PortsSettings.UpdateVersion.
		/// </summary>
		public void UpdateVersion()
		{

		}
	}

	public class EnkmV2PortsSettings : NotifyPropertyChanged
	{
		/// <summary>
		/// Replacing the collection is not announced; adds and removals are announced by the
		/// ObservableCollection itself.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<EnkmV2PortSettings> ListPorts { get; set; }

		public EnkmV2PortsSettings()
		{
			ListPorts = new System.Collections.ObjectModel.ObservableCollection<EnkmV2PortSettings>();
		}

		public void UpdateVersion()
		{
			// Visits ports in collection order; a null entry would throw here.
			foreach(var i in ListPorts)
			{
				i.UpdateVersion();
			}
		}
	}
	#endregion
}

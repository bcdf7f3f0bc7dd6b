/*
 * Models the device's network interfaces. NetWorkLan holds one interface's addresses, DHCP,
 * NetBIOS and reserving settings. NetWorkLans holds the list of interfaces, the LAN mode and the
 * descriptor lists that other sections offer as port choices. Each NetWorkLan finds its own
 * position with IndexOf in the parent list and uses it for its name, visibility and reserving
 * options, so these depend on list order. Changing LanMode refreshes reserving and renames every
 * descriptor list, then walks the view model's other sections so everything tied to an interface
 * picks up the new names and availability.
 */
using System;
using System.Collections.Generic;
using EnsCommon;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
	public class NetWorkLan : NotifyPropertyChanged
	{
		/// <summary>
		/// Back reference to the owning view model; the position and mode lookups below go through
		/// its NetWorkLans.
		/// </summary>
		public EnmuViewModel _viewModel { get; set; }
		public NetWorkLan( EnmuViewModel viewModel )
		{
			_viewModel = viewModel;
		}

		/// <summary>
		/// доступность параметров LAN(2-3)
		/// </summary>
		public Visibility Visibility
		{
			get
			{
				// Hidden only for the second interface in mode 0: with LanMode 0, index 1
				// collapses while indexes 0 and 2 stay visible. Any other mode shows all
				// interfaces.
				if( ( _viewModel.NetWorkLans.LanMode != 0 ) || ( _viewModel.NetWorkLans.ListNetWorkLans.IndexOf( this ) != 1 ) )
					return Visibility.Visible;
				else
					return Visibility.Collapsed;
			}
		}
		public void UpdateVisibility()
		{
			OnPropertyChanged("Visibility");
		}

		/// <summary>
		/// Computed on each read from the current position, so after a reorder or a mode change
		/// UpdateName must be called for bindings to refresh.
		/// </summary>
		public String Name => EnmuFeatures.NetWork_Lan_Name( _viewModel, _viewModel.NetWorkLans.ListNetWorkLans.IndexOf( this ) );
		public void UpdateName()
		{
			OnPropertyChanged( "Name" );
		}

		public string MyIpDescription => Properties.Localization.IpAddress;
		public string MyIpToolTip => MyIpDescription;

		private IpAddress2 _myIP;
		public IpAddress2 MyIP
		{
			get
			{
				return _myIP;
			}
			set
			{
				_myIP = value;
				UpdateIp();
			}
		}
		public string MyIpText
		{
			get
			{
				return MyIP.IPstring;
			}
			set
			{
				// Edits the existing address object in place, so MyIP must already be assigned
				// before this text is set.
				MyIP.IPstring = value;
				UpdateIp();
			}
		}
		/// <summary>
		/// Raises both address notifications, then refreshes the polling channels. This needs
		/// ChannelsAdressing to be assigned on the view model.
		/// </summary>
		private void UpdateIp()
		{
			OnPropertyChanged( "MyIP" );
			OnPropertyChanged( "MyIpText" );
			_viewModel.ChannelsAdressing.UpdatePollingChannels();//т.к. там есть IpSrc, который надо обновить при изменении MyIP
		}

		public string SubnetDescription => Properties.Localization.SubnetMask;
		public string SubnetToolTip => SubnetDescription;
		private IpAddress2 _subnet;
		public IpAddress2 Subnet
		{
			get
			{
				return _subnet;
			}
			set
			{
				_subnet = value;
				OnPropertyChanged( "Subnet" );
			}
		}

		public string GatewayDescription => "Gateway";
		public string GatewayToolTip => GatewayDescription;
		private IpAddress2 _gateway;
		public IpAddress2 Gateway
		{
			get
			{
				return _gateway;
			}
			set
			{
				_gateway = value;
				OnPropertyChanged( "Gateway" );
			}
		}

		public string EnableDhcpDescription => Properties.Localization.EnableDhcp;
		public string EnableDhcpToolTip => EnableDhcpDescription;
		private bool _enableDHCP;
		public bool EnableDHCP
		{
			get
			{
				return _enableDHCP;
			}
			set
			{
				_enableDHCP = value;
				OnPropertyChanged( "EnableDHCP" );
			}
		}

		public string EnableNetBiosNameDescription => Properties.Localization.EnableNetBiosName;
		public string EnableNetBiosNameToolTip => EnableNetBiosNameDescription;
		private bool _enableNetBiosName;
		public bool EnableNetBiosName
		{
			get
			{
				return _enableNetBiosName;
			}
			set
			{
				_enableNetBiosName = value;
				OnPropertyChanged( "EnableNetBiosName" );
				// The two enable flags below derive from this value, so they are notified here as
				// well.
				OnPropertyChanged( "DefaultNetBiosNameEnable" );
				OnPropertyChanged( "NetBiosNameEnable" );
			}
		}

		public string DefaultNetBiosNameDescription => Properties.Localization.Default;
		public string DefaultNetBiosNameToolTip => Properties.Localization.DefaultNetBiosNamePropertyFullDescription;
		public bool DefaultNetBiosNameEnable => EnableNetBiosName;
		private bool _defaultNetBiosName;
		public bool DefaultNetBiosName
		{
			get
			{
				return _defaultNetBiosName;
			}
			set
			{
				_defaultNetBiosName = value;
				OnPropertyChanged( "DefaultNetBiosName" );
				OnPropertyChanged( "NetBiosNameEnable" );
			}
		}

		public string NetBiosNameDescription => Properties.Localization.NetBiosName;
		public string NetBiosNameToolTip => NetBiosNameDescription;
		/// <summary>
		/// Editable only when NetBIOS is on and the default name is off: EnableNetBiosName true
		/// with DefaultNetBiosName true gives false.
		/// </summary>
		public bool NetBiosNameEnable => ( EnableNetBiosName && !DefaultNetBiosName );
		private string _netBiosName;
		public string NetBiosName
		{
			get
			{
				return _netBiosName;
			}
			set
			{
				_netBiosName = value;
				OnPropertyChanged( "NetBiosName" );
			}
		}


		/// <summary>
		/// Availability and the list of options both come from EnmuFeatures, looked up by this
		/// interface's position.
		/// </summary>
		public bool ReservingAvailability => EnmuFeatures.NetWork_Reserving_IsAvailable( _viewModel, _viewModel.NetWorkLans.ListNetWorkLans.IndexOf( this ) );
		public string ReservingDescription => Properties.Localization.Reserving;
		public string ReservingToolTip => ReservingDescription;
		public List<string> ListReserving => EnmuFeatures.NetWork_Reserving_List( _viewModel, _viewModel.NetWorkLans.ListNetWorkLans.IndexOf( this ) );
		private Byte _reserving;
		public Byte Reserving
		{
			get
			{
				return _reserving;
			}
			set
			{
				_reserving = value;
				UpdateReserving();
			}
		}

		/// <summary>
		/// Refreshes the derived reserving properties and then the parent's RSTP flag, so the RSTP
		/// flag is re-read after every reserving or mode change.
		/// </summary>
		public void UpdateReserving()
		{
			OnPropertyChanged( "ReservingAvailability" );
			OnPropertyChanged( "ListReserving" );
			OnPropertyChanged( "Reserving" );
			_viewModel.NetWorkLans.UpdateIsRstpAvailable();
		}

		public void UpdateReservingVisibility()
		{
			OnPropertyChanged( "ReservingAvailability" );
			_viewModel.NetWorkLans.UpdateIsRstpAvailable();
		}
		public void UpdateVersion()
		{
		}
	}

	public class NetWorkLans : NotifyPropertyChanged
	{
		private EnmuViewModel _viewModel { get; set; }

		/// <summary>
		/// Renames each descriptor by its list position i, overwriting the initial LAN labels with
		/// the names EnmuFeatures gives for the current configuration.
		/// </summary>
		public void UpdateListEthernetPortNames( EnmuViewModel viewModel )
		{
			for( int i = 0; i < ListEthernetPort.Count; i++ )
			{
				ListEthernetPort[i].ShortDescription = EnmuFeatures.NetWork_Lan_Name( viewModel, i );
				ListEthernetPort[i].Description = EnmuFeatures.NetWork_Lan_Name( viewModel, i );
				ListEthernetPort[i].UpdateDescription();
			}
		}
		public void UpdateListGoosePortNames( EnmuViewModel viewModel )
		{
			for( int i = 0; i < ListGoosePort.Count; i++ )
			{
				ListGoosePort[i].ShortDescription = EnmuFeatures.NetWork_Lan_Name( viewModel, i );
				ListGoosePort[i].Description = EnmuFeatures.NetWork_Lan_Name( viewModel, i );
				ListGoosePort[i].UpdateDescription();
			}
		}
		public void UpdateListTcpPortNames( EnmuViewModel viewModel )
		{
			for( int i = 0; i < ListTcpPort.Count; i++ )
			{
				// TCP and UDP entries get the same interface name with a suffix, such as " (TCP)".
				ListTcpPort[i].ShortDescription = EnmuFeatures.NetWork_Lan_Name( viewModel, i ) + " (TCP)";
				ListTcpPort[i].Description = EnmuFeatures.NetWork_Lan_Name( viewModel, i ) + " (TCP)";
				ListTcpPort[i].UpdateDescription();
			}
		}
		public void UpdateListUdpPortNames( EnmuViewModel viewModel )
		{
			for( int i = 0; i < ListUdpPort.Count; i++ )
			{
				ListUdpPort[i].ShortDescription = EnmuFeatures.NetWork_Lan_Name( viewModel, i ) + " (UDP)";
				ListUdpPort[i].Description = EnmuFeatures.NetWork_Lan_Name( viewModel, i ) + " (UDP)";
				ListUdpPort[i].UpdateDescription();
			}
		}


		public string ModeDescription => Properties.Localization.Mode;
		public string ModeToolTip => ModeDescription;
		public List<string> ListLanModes { get; set; }
		private int _lanMode = 0;
		public int LanMode
		{
			get
			{
				return _lanMode;
			}
			set
			{
				// Storing the mode triggers the full refresh chain; setting the same value again
				// still runs it.
				_lanMode = value;
				UpdateLanMode();
			}
		}
		/// <summary>
		/// Reserving is refreshed for each interface before the interface names and the dependent
		/// sections are updated.
		/// </summary>
		private void UpdateLanMode()
		{
			OnPropertyChanged( "LanMode" );
			OnPropertyChanged( "IsRstpAvailable" );
			foreach( var lan in this.ListNetWorkLans )
			{
				lan.UpdateReserving();
			}
			UpdateLanInterfaces();
		}
		/// <summary>
		/// The descriptor lists are renamed first, then each interface, then every section that
		/// refers to an interface. Each section is checked for null, so the refresh can run while
		/// parts of the view model are still unassigned.
		/// </summary>
		private void UpdateLanInterfaces()
		{
			UpdateListEthernetPortNames( _viewModel );
			UpdateListGoosePortNames( _viewModel );
			UpdateListUdpPortNames( _viewModel );
			UpdateListTcpPortNames( _viewModel );

			foreach( NetWorkLan lan in this.ListNetWorkLans )
			{
				lan.UpdateName();
				lan.UpdateVisibility();
				lan.UpdateReservingVisibility();//анализ количества портов в ListLans требуется
			}
			if( this._viewModel.UdpPorts != null )
			{
				foreach( UdpPort port in this._viewModel.UdpPorts?.ListUdpPorts )
				{
					port.UpdateName();
					port.UpdateVisibility();
				}
			}
			if( this._viewModel.AsyncPorts != null )
			{
				foreach( AsyncPort port in this._viewModel.AsyncPorts?.ListAsyncPorts )
				{
					port.UpdatePortThroughMode();
				}
			}
			if( this._viewModel.ChannelsAdressing != null )
			{
				foreach( Channel ch in this._viewModel.ChannelsAdressing?.Channels )
				{
					// Assigning the property to itself runs its setter again with the unchanged
					// value, so the setter's side effects repeat.
					ch.Interface = ch.Interface;
					ch.UpdateInterfacePort();
				}
			}
			if( this._viewModel.RoutingSettings != null )
			{
				foreach( RoutingItem item in this._viewModel.RoutingSettings.ListRoutingItems )
				{
					item.UpdateInterface();
				}
			}
			
			if( this._viewModel.NtpSettings != null )
			{
				foreach( Ntp ntp in this._viewModel.NtpSettings )
				{
					ntp.UpdateEthPort();
				}
			}
			if( this._viewModel.RstpSettings != null )
			{
				foreach( RstpPort rstpPort in this._viewModel.RstpSettings.RstpPorts )
				{
					rstpPort.UpdateName();
				}
			}
			// Both the main and the reserve device lists are refreshed.
			if( this._viewModel.Devices != null )
			{
				foreach( Device ied in this._viewModel.Devices.ListDevices )
				{
					ied.UpdatePort();
				}
				foreach( Device ied in this._viewModel.Devices.ListReserveDevices )
				{
					ied.UpdatePort();
				}
			}
			if( this._viewModel.Iec61850Model?.GoosePublishers != null )
			{
				foreach( var goosePublisher in this._viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers )
				{
					goosePublisher.UpdateEthernetPorts();
				}
			}
		}

		/// <summary>
		/// кол-во поддерживаемых сетевых портов
		/// </summary>
		public int LanCount => EnmuFeatures.NetWork_Lan_Count( _viewModel );

		/// <summary>
		/// Evaluated through EnmuFeatures on each read; UpdateIsRstpAvailable only raises the
		/// notification.
		/// </summary>
		public bool IsRstpAvailable => EnmuFeatures.NetWork_IsRstpAvailable( _viewModel );
		public void UpdateIsRstpAvailable()
		{
			OnPropertyChanged( "IsRstpAvailable" );
		}

		public ObservableCollection<NetWorkLan> ListNetWorkLans { get; set; }

		/// <summary>
		/// Each entry's first argument is its SeqIndex and its second is its Index. The labels here
		/// are only initial values, replaced by the rename methods above.
		/// </summary>
		public List<EnumDescriptor> ListEthernetPort = new List<EnumDescriptor>() { new EnumDescriptor( 0, 0, 0, "LAN-1", "LAN-1" ), new EnumDescriptor( 1, 1, 0, "LAN-2", "LAN-2" ), new EnumDescriptor( 2, 2, 0, "LAN-3", "LAN-3" ) };
		public List<EnumDescriptor> ListGoosePort = new List<EnumDescriptor>() { new EnumDescriptor( 0, 11, 0, "LAN-1", "LAN-1" ), new EnumDescriptor( 1, 12, 0, "LAN-2", "LAN-2" ), new EnumDescriptor( 2, 13, 0, "LAN-3", "LAN-3" ) };
		public List<EnumDescriptor> ListTcpPort = new List<EnumDescriptor>() { new EnumDescriptor( 0, 13, 0, "LAN-1 (TCP)", "LAN-1 (TCP)" ), new EnumDescriptor( 1, 14, 0, "LAN-2 (TCP)", "LAN-2 (TCP)" ), new EnumDescriptor( 2, 16, 0, "LAN-3 (TCP)", "LAN-3 (TCP)" ) };
		/// <summary>
		/// UDP entries start SeqIndex at 3, while their positions in the list still run from 0 to
		/// 2; the rename loop goes by position.
		/// </summary>
		public List<EnumDescriptor> ListUdpPort = new List<EnumDescriptor>() { new EnumDescriptor( 3, 11, 0, "LAN-1 (UDP)", "LAN-1 (UDP)" ), new EnumDescriptor( 4, 12, 0, "LAN-2 (UDP)", "LAN-2 (UDP)" ), new EnumDescriptor( 5, 13, 0, "LAN-3 (UDP)", "LAN-3 (UDP)" ) };



		public NetWorkLans( EnmuViewModel viewModel )
		{
			this._viewModel = viewModel;
			ListNetWorkLans = new ObservableCollection<NetWorkLan>();
			ListLanModes = new List<string>();
			// Adds one mode label per interface count, from 2 up to the maximum. A maximum of 3
			// gives "2 LAN" and "3 LAN", and a maximum of 1 or less gives an empty list.
			for( int i = 1; i < EnmuFeatures.NetWork_Lan_MaxCount( this._viewModel ); i++ )
			{
				ListLanModes.Add( string.Format( "{0} LAN", i + 1 ) );
			}
		}
		/// <summary>
		/// Forwards the version refresh to each interface, whose own handler is empty.
		/// </summary>
		public void UpdateVersion()
		{
			foreach( var lan in this.ListNetWorkLans )
			{
				lan.UpdateVersion();
			}
		}
	}
}

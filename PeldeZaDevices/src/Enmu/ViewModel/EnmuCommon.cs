/*
 * Defines small descriptor types that pair codes with display texts for selection lists, and the
 * view model for one device that owns every settings section and builds its navigation nodes. The
 * constructor creates each section with a reference back to the view model, so sections reach
 * their sibling sections through it. Conversion, reporting, checking and serialization first look
 * up a driver from the firmware version. They then parse the view model into a model with that
 * driver's parser and initializer, or hand the view model straight to the driver's report or
 * checker.
 */
using System;
using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel {
	public class EnumDescriptor : NotifyPropertyChanged
	{
		public Byte SeqIndex { get; set; }
		public Int32 Index { get; set; }
		public Byte EnumIndex { get; set; }
		public string ShortDescription { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Argument order differs from property order: the first argument becomes SeqIndex, the
		/// second Index and the third EnumIndex. For example, (2, 13, 0, ...) gives SeqIndex 2,
		/// Index 13 and EnumIndex 0.
		/// </summary>
		public EnumDescriptor( byte iEnumIndex, int iIndex, byte eCode, string sShortDescription, string sDescription )
		{
			SeqIndex = iEnumIndex;
			EnumIndex = eCode;
			Index = iIndex;
			ShortDescription = sShortDescription;
			Description = sDescription;
		}

		/// <summary>
		/// For the IEC 61850 value lists, filled through Index, Value, EnumIndex, Name and Text.
		/// </summary>
		public EnumDescriptor()
		{
		}

		/// <summary>
		/// The value an IEC 61850 list entry stands for.
		/// </summary>
		public Int32 Value { get; set; }

		/// <summary>
		/// ShortDescription under the name the IEC 61850 value lists use.
		/// </summary>
		public string Name { get => ShortDescription; set => ShortDescription = value; }

		/// <summary>
		/// Description under the name the IEC 61850 value lists use.
		/// </summary>
		public string Text { get => Description; set => Description = value; }

		/// <summary>
		/// The description properties are plain auto-properties that raise nothing, so callers that
		/// change them call this afterwards to refresh bindings.
		/// </summary>
		public void UpdateDescription()
		{
			OnPropertyChanged( "ShortDescription" );
			OnPropertyChanged( "Description" );
		}
	}

	/// <summary>
	/// Pairs a polling device type with its byte index and its display text.
	/// </summary>
	public class PollingDeviceDescriptor
	{
		public Byte TypeIndex { get; set; }
		public TypePollingDeviceEnum Type { get; set; }
		public string Description { get; set; }
		public PollingDeviceDescriptor( byte iTypeIndex, TypePollingDeviceEnum eType, string sDescription )
		{
			TypeIndex = iTypeIndex;
			Type = eType;
			Description = sDescription;
		}
	}

	public class KadrTypeDescriptor
	{
		public KadrType Type { get; set; }
		public GroupTypeEnum GroupType { get; set; }
		/// <summary>
		/// This holds the byte code passed as the third constructor argument.
		/// </summary>
		public Byte ShortDescription { get; set; }
		public string Description { get; set; }
		public KadrTypeDescriptor( KadrType iType, GroupTypeEnum gType, byte iCode, string sDescription )
		{
			Type = iType;
			GroupType = gType;
			ShortDescription = iCode;
			Description = sDescription;
		}
	}

	public class EnmuViewModel : DeviceViewModel
	{
		/// <summary>
		/// Reads the settings version, while the driver lookups below use the firmware version.
		/// </summary>
		public PeldeZa.Devices.Enmu.Model.EnmuVersion SettingsVersion => ( PeldeZa.Devices.Enmu.Model.EnmuVersion ) deviceInformation?.settingsVersion?.ver_proshivka;
		public EnmuInformation devInfo => ( EnmuInformation ) deviceInformation;

		public override string DeviceName { get; set; }
		public override string DeviceDescriptionString => Common?.Info;

		public Common Common { get; set; }

		public NetWorkLans NetWorkLans { get; set; }
		public RoutingSettings RoutingSettings { get; set; }
		/// <summary>
		/// Re-evaluated through EnmuFeatures on every read; nothing here raises a change
		/// notification for it.
		/// </summary>
		public bool Rstp_IsAvailable => EnmuFeatures.NetWork_Rstp_IsSupport( this );
		public RstpSettings RstpSettings { get; set; }

		public ObservableCollection<Ntp> NtpSettings { get; set; }
		public AvrSettings AvrSettings { get; set; }
		public AsyncPorts AsyncPorts { get; set; }
		public UdpPorts UdpPorts { get; set; }
		public ChannelsSetting ChannelsSetting { get; set; }
		public Enmu.View.ChannelsSettingsView ChannelsSettingView { get; set; }
		public Devices Devices { get; set; }

		public ObservableCollection<Iec104Settings> Channels104Settings { get; set; }

		public ClientsSettings ClientsSettings { get; set; }
		public ChannelsAdressing ChannelsAdressing { get; set; }
		public GroupsSettings GroupsSettings { get; set; }

		public PeldeZa.Devices.Enmu.ViewModel.Iec61850.Iec61850Model Iec61850Model { get; set; }

		/// <summary>
		/// Delegates to the main constructor with a fixed default version.
		/// </summary>
		public EnmuViewModel() 
			: this( new DeviceVersion( 1, 1, 1, 6 ) )
		{
		}

		public EnmuViewModel( DeviceVersion version )
		{
			ParentDevice = this;//подчиненное устройство, для которого требуется доступ к свойствам родительского устройства
			CurrentDevice = this;

			// Device information is created before any section, so it is already set when the
			// sections receive this view model.
			deviceInfo = new DeviceInfo( version, new DeviceDate( DateTime.Now ) );
			deviceInformation = new EnmuInformation( deviceInfo.version );

			Common = new Common( this );
			NetWorkLans = new NetWorkLans( this );
			RoutingSettings = new RoutingSettings();
			RstpSettings = new RstpSettings();
			NtpSettings = new ObservableCollection<Ntp>();
			AvrSettings = new AvrSettings( this );
			AsyncPorts = new AsyncPorts( this );
			UdpPorts = new UdpPorts( this );
			Devices = new Devices( this );
			GroupsSettings = new GroupsSettings( this );
			ChannelsAdressing = new ChannelsAdressing( this );
			ChannelsSetting = new ChannelsSetting( this );
			Channels104Settings = new ObservableCollection<Iec104Settings>();
			ClientsSettings = new ClientsSettings();


			// The IEC 61850 model is created last, after every other section exists.
			Iec61850Model = new PeldeZa.Devices.Enmu.ViewModel.Iec61850.Iec61850Model( this );
		}

		/// <summary>
		/// Each section is reached through a null-conditional call, so a section left unassigned is
		/// skipped. The NTP and IEC 104 collections are walked entry by entry.
		/// </summary>
		public override void UpdateDeviceVersion()
		{
			Common?.UpdateVersion();
			NetWorkLans?.UpdateVersion();
			RoutingSettings?.UpdateVersion();
			if( NtpSettings != null )
				foreach( Ntp ntp in NtpSettings ) ntp.UpdateVersion();
			AvrSettings?.UpdateVersion();
			AsyncPorts?.UpdateVersion();
			UdpPorts?.UpdateVersion();
			ChannelsSetting?.UpdateVersion();
			Devices?.UpdateVersion();
			if( Channels104Settings != null )
				foreach( Iec104Settings iec104 in Channels104Settings ) iec104?.UpdateVersion();
			ClientsSettings?.UpdateVersion();
			ChannelsAdressing?.UpdateVersion();
			GroupsSettings?.UpdateVersion();
		}

		public override byte[] GetBytes()
		{
			// Builds the model through GetModel and turns it into the byte image with the
			// serializer of the driver for the current firmware version.
			var driver = PeldeZa.Devices.Enmu.Model.EnmuDriver.GetDriver( ( PeldeZa.Devices.Enmu.Model.EnmuVersion ) deviceInformation.firmwareVersion.ver_proshivka );
			var model = ( Model.EnmuModel ) GetModel();
			var serializer = driver.CreateSettingsSerializer();
			return serializer.Serialize( model );
		}

		public override System.IO.MemoryStream GetJsonStream()
		{
			System.IO.MemoryStream stream = new System.IO.MemoryStream();

			var model = ( Model.EnmuModel ) GetModel();
			System.Runtime.Serialization.Json.DataContractJsonSerializer jsonSer;
			jsonSer = new System.Runtime.Serialization.Json.DataContractJsonSerializer( typeof( Model.EnmuModel ) );

			// After WriteObject the stream is returned positioned at its end, so a reader must
			// rewind it first.
			jsonSer.WriteObject( stream, model );
			return stream;
		}

		public override DeviceModel GetModel()
		{
			// The parser reads this view model and uses the initializer supplied by the same
			// driver. GetBytes and GetJsonStream get their model from here.
			var driver = PeldeZa.Devices.Enmu.Model.EnmuDriver.GetDriver( ( PeldeZa.Devices.Enmu.Model.EnmuVersion ) deviceInformation.firmwareVersion.ver_proshivka );
			var parser = driver.CreateSettingsParser();
			var initializer = driver.CreateSettingsInitializer();
			return parser.Parse( this, initializer );
		}

		public override PeldeZa.Devices.Common.DeviceReport GetReport()
		{
			var driver = PeldeZa.Devices.Enmu.Model.EnmuDriver.GetDriver( ( PeldeZa.Devices.Enmu.Model.EnmuVersion ) deviceInformation.firmwareVersion.ver_proshivka );
			var report = driver.CreateSettingsReport();
			report.Init( this );
			return report;
		}

		public override string CheckViewModel()
		{
			var driver = PeldeZa.Devices.Enmu.Model.EnmuDriver.GetDriver( ( PeldeZa.Devices.Enmu.Model.EnmuVersion ) deviceInformation.firmwareVersion.ver_proshivka );
			var checker = driver.CreateSettingsChecker();
			return checker.CheckViewModel( this );
		}

		public override string CheckModel()
		{
			var driver = PeldeZa.Devices.Enmu.Model.EnmuDriver.GetDriver( ( PeldeZa.Devices.Enmu.Model.EnmuVersion ) deviceInformation.firmwareVersion.ver_proshivka );
			var parser = driver.CreateSettingsParser();
			var initializer = driver.CreateSettingsInitializer();
			// Parses the model directly rather than through GetModel, using the same driver for
			// both parsing and checking.
			var model = parser.Parse( this, initializer );
			var checker = driver.CreateSettingsChecker();
			return checker.CheckModel( model );
		}

		public override void EndPolling()
		{
			// Has an effect only after CreateNodes_Channels has built the channels view.
			ChannelsSettingView?.EndPolling();
		}

		public override void SaveToHex( string name )
		{
			SaveDeviceToHex( name, GetBytes() );
		}

		public void CreateNodes_Common()
		{
			// Sets the device's own panel instead of adding a child node.
			Panel = new PeldeZa.Devices.Enmu.View.CommonView();
			Panel.DataContext = this;
		}
		public void CreateNodes_Network()
		{
			var node = new NodeViewModel( Properties.Localization.Network, this, this );
			node.Panel = new PeldeZa.Devices.Enmu.View.EthernetView();
			node.Panel.DataContext = this;
			Nodes.Add( node );
		}
		public void CreateNodes_Devices()
		{
			var node = new NodeViewModel( Properties.Localization.Ieds, this, this );
			node.Panel = new Enmu.View.DevicesView( this );
			Nodes.Add( node );
		}
		public void CreateNodes_RS485()
		{
			// The ports node is added only when at least one asynchronous or UDP port exists.
			if( AsyncPorts.ListAsyncPorts.Count > 0 || UdpPorts.ListUdpPorts.Count > 0 )
			{
				var node = new NodeViewModel( Properties.Localization.Ports, this, this );
				node.Panel = new Enmu.View.PortsView();
				node.Panel.DataContext = this;
				Nodes.Add( node );
			}
		}
		public void CreateNodes_Groups()
		{
			// Groups, like channels below, appear only when the channel list is non-empty.
			if( ChannelsSetting.Channels.Count > 0 )
			{
				var node = new NodeViewModel( PeldeZa.Properties.Localization.Groups, this, this );
				node.Panel = new Enmu.View.GroupsView( this );
				node.Panel.DataContext = this;
				Nodes.Add( node );
			}
		}
		public void CreateNodes_Channels()
		{
			if( ChannelsSetting.Channels.Count > 0 )
			{
				var node = new NodeViewModel( PeldeZa.Properties.Localization.Channels, this, this );
				// The view is kept in ChannelsSettingView so that EndPolling can reach it.
				ChannelsSettingView = new Enmu.View.ChannelsSettingsView( this );
				node.Panel = ChannelsSettingView;
				Nodes.Add( node );
			}
		}

		public void CreateNodes_Iec61850()
		{
			var node = new Iec61850NodeViewModel( "IEC 61850", this, this );
			node.Panel = new PeldeZa.Devices.Enmu.View.Iec61850View( this );
			node.Panel.DataContext = this;
			Nodes.Add( node );
		}
	}
}

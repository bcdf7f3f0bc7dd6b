namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Runtime.Serialization.Json;

	using PeldeZa.Devices.Common;
	using PeldeZa.Devices.Encs.Encs3mEX.Model;
	using PeldeZa.Devices.Encs.Encs3mEX.View;
	using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
	using PeldeZa.Properties;


	public class Encs3mEXViewModel : DeviceViewModel
	{
		#region Свойства
		/// <summary>
		/// If deviceInformation or settingsVersion is null, the conditional chain yields null and
		/// .Value throws InvalidOperationException instead of returning a default version.
		/// </summary>
		public Encs3mEXVersion SettingsVersion => (Encs3mEXVersion)(this.deviceInformation?.settingsVersion?.ver_proshivka).Value;
		public Encs3mEXInformation devInfo => (Encs3mEXInformation)this.deviceInformation;

		/// <summary>
		/// Имя устройства
		/// </summary>
		public override string DeviceName { get; set; }

		/// <summary>
		/// Описание устройства
		/// </summary>
		public override string DeviceDescriptionString => Common?.Info;
		/// <summary>
		/// Общие настройки
		/// </summary>
		public Common Common { get; set; }

		/// <summary>
		/// Настройки сетевых интерфейсов
		/// </summary>
		public NetWorkLans NetWorkLans { get; set; }

		/// <summary>
		/// Статическая маршрутизация
		/// </summary>
		public RoutingSettings RoutingSettings { get; set; }

		/// <summary>
		/// Nat доступен в текущей версии прошивки
		/// </summary>
		public bool NatAvailable => Encs3mEXFeatures.NetWork_Nat_IsSupport(this);
		/// <summary>
		/// Настройки NAT
		/// </summary>
		public NatSettings Nat { get; set; }

		/// <summary>
		/// Настройки rstp
		/// </summary>
		public RstpSettings RstpSettings { get; set; }

		/// <summary>
		/// Настройки ntp
		/// </summary>
		public ObservableCollection<Ntp> NtpSettings { get; set; }

		/// <summary>
		/// Настройки подключения к avr
		/// </summary>
		public AvrSettings AvrSettings { get; set; }

		/// <summary>
		/// Настройки асинхронных портов
		/// </summary>
		public AsyncPorts AsyncPorts { get; set; }

		public bool VirtualPortsIsAvailable => Encs3mEXFeatures.VirtualUarts_IsSupport(this);
		public VirtualPorts VirtualPorts { get; set; }

		/// <summary>
		/// Настройки udp портов
		/// </summary>
		public UdpPorts UdpPorts { get; set; }

		/// <summary>
		/// Настройки snmp udp портов
		/// </summary>
		public UdpSnmpPorts UdpSnmpPorts { get; set; }

		/// <summary>
		/// Список каналов
		/// </summary>
		public ChannelsSetting ChannelsSetting { get; set; }

		/// <summary>
		/// Представление списка каналов
		/// </summary>
		public ChannelsSettingsView ChannelsSettingView { get; set; }

		/// <summary>
		/// Устройства
		/// </summary>
		public Devices Devices { get; set; }

		/// <summary>
		/// Настройки для 104 протокола
		/// </summary>
		public ObservableCollection<Iec104Settings> Channels104Settings { get; set; }

		/// <summary>
		/// Настройки клиентов для 104 протокола
		/// </summary>
		public ClientsSettings ClientsSettings { get; set; }

		/// <summary>
		/// Адресация каналов для 104 протокола
		/// </summary>
		public ChannelsAdressing ChannelsAdressing { get; set; }

		/// <summary>
		/// Группы
		/// </summary>
		public GroupsSettings GroupsSettings { get; set; }

		public Iec61850Model Iec61850Model { get; set; }

		#endregion

		#region Конструкторы
		public Encs3mEXViewModel() : this(new DeviceVersion(1, 1, 1, 16)) { }
		public Encs3mEXViewModel(DeviceVersion version)
		{
			// The view model is both its own parent and current device, making it the root of the
			// node tree. Sections below receive this same instance.
			this.ParentDevice = this;
			this.CurrentDevice = this;

			// deviceInformation is built from deviceInfo.version, so deviceInfo must be assigned
			// first.
			this.deviceInfo = new DeviceInfo(version, new DeviceDate(System.DateTime.Now));
			this.deviceInformation = new Encs3mEXInformation(deviceInfo.version);
			//Общие настройки
			this.Common = new Common(this);
			//Настройки сетевых интерфейсов
			this.NetWorkLans = new NetWorkLans(this);
			this.RoutingSettings = new RoutingSettings();

			// Nat is always created. NatAvailable is recomputed on each read from the current
			// firmware features.
			this.Nat = new NatSettings(this);
			//Настройки rstp
			this.RstpSettings = new RstpSettings();
			//Настройки ntp
			this.NtpSettings = new ObservableCollection<Ntp>();
			//Настройки подключения к avr
			this.AvrSettings = new AvrSettings(this);
			//Настройки асинхронных портов
			this.AsyncPorts = new AsyncPorts(this);
			//Настройки udp портов
			this.UdpPorts = new UdpPorts(this);
			this.VirtualPorts = new VirtualPorts(this);

			//Настройки snmp udp портов
			this.UdpSnmpPorts = new UdpSnmpPorts(this);
			this.Devices = new Devices(this);
			this.GroupsSettings = new GroupsSettings(this);

			this.ChannelsAdressing = new ChannelsAdressing(this);
			//Список каналов
			this.ChannelsSetting = new ChannelsSetting(this);
			this.Channels104Settings = new ObservableCollection<Iec104Settings>();
			this.ClientsSettings = new ClientsSettings();

			Iec61850Model = new Iec61850Model(this);
		}
		#endregion

		#region Методы

		#region Переопределенные методы
		public override void UpdateDeviceVersion()
		{
			//Общие настройки
			this.Common?.UpdateVersion();
			//Настройки сетевых интерфейсов
			this.NetWorkLans?.UpdateVersion();
			this.RoutingSettings?.UpdateVersion();
			//Настройки ntp
			if (this.NtpSettings != null)
				foreach (Ntp onentp in this.NtpSettings)
					onentp.UpdateVersion();
			//Настройки подключения к avr
			this.AvrSettings?.UpdateVersion();
			//Настройки асинхронных портов
			this.AsyncPorts?.UpdateVersion();
			//Настройки udp портов
			this.UdpPorts?.UpdateVersion();
			//Список каналов
			this.ChannelsSetting?.UpdateVersion();
			this.Devices?.UpdateVersion();
			//Настройки для 104 протокола
			if (this.Channels104Settings != null)
				foreach (Iec104Settings onechannel104 in this.Channels104Settings)
					onechannel104?.UpdateVersion();
			//Настройки клиентов для 104 протокола
			this.ClientsSettings?.UpdateVersion();
			this.ChannelsAdressing?.UpdateVersion();
			this.GroupsSettings?.UpdateVersion();
		}
		/// <summary>
		/// Пересчитывает массив байт устройства
		/// </summary>
		public override byte[] GetBytes()
		{
			// The driver, and so the byte layout, is chosen by the firmware version, not by
			// SettingsVersion. The model is parsed anew on every call, so the bytes always reflect
			// the current view-model state.
			Encs3mEXDriver driver = Encs3mEXDriver.GetDriver((Encs3mEXVersion)this.devInfo.firmwareVersion.ver_proshivka);
			Encs3mEXModel model = (Encs3mEXModel)this.GetModel();
			Encs3mEXSerializer serializer = driver.CreateSettingsSerializer();
			return serializer.Serialize(model);
		}
		public override MemoryStream GetJsonStream()
		{
			MemoryStream ms = new MemoryStream();
			var model = (Encs3mEXModel)GetModel();
			DataContractJsonSerializer jsonFormatter = new DataContractJsonSerializer(typeof(Encs3mEXModel));
			// WriteObject leaves the stream positioned at its end, so the caller must rewind it
			// before reading. The caller owns and disposes the stream.
			jsonFormatter.WriteObject(ms, model);
			return ms;
		}

		/// <summary>
		/// Возвразает модель устройства
		/// </summary>
		public override DeviceModel GetModel()
		{
			Encs3mEXDriver driver = Encs3mEXDriver.GetDriver((Encs3mEXVersion)this.devInfo.firmwareVersion.ver_proshivka);
			// Parser and initializer come from the same version driver, so the model matches that
			// firmware's layout. Each call returns a new model.
			Encs3mEXParser parser = driver.CreateSettingsParser();
			Encs3mEXInitializer initializer = driver.CreateSettingsInitializer();
			Encs3mEXModel	decsModel = parser.Parse(this, initializer);
			return decsModel;
		}

		public override DeviceReport GetReport()
		{
			Encs3mEXDriver driver = Encs3mEXDriver.GetDriver((Encs3mEXVersion)this.deviceInformation.firmwareVersion.ver_proshivka);
			Encs3mEXReport report = driver.CreateSettingsReport();
			// Init must run before the report is returned. It reads this view model at the time of
			// the call.
			report.Init(this);
			return report;
		}
		/// <summary>
		/// Проверка модели
		/// </summary>
		public override string CheckViewModel()
		{
			Encs3mEXDriver driver = Encs3mEXDriver.GetDriver((Encs3mEXVersion)this.deviceInformation.firmwareVersion.ver_proshivka);
			Encs3mEXChecker checker = driver.CreateSettingsChecker();
			return checker.CheckViewModel(this);
		}
		public override string CheckModel()
		{
			Encs3mEXDriver driver = Encs3mEXDriver.GetDriver((Encs3mEXVersion)this.deviceInformation.firmwareVersion.ver_proshivka);
			Encs3mEXParser parser = driver.CreateSettingsParser();
			Encs3mEXInitializer initializer = driver.CreateSettingsInitializer();
			// The parsed model, not the view model, is checked here. CheckViewModel covers the
			// view model.
			Encs3mEXModel model = parser.Parse(this, initializer);

			Encs3mEXChecker checker = driver.CreateSettingsChecker();
			return checker.CheckModel(model);
		}
		public override void EndPolling()
		{
			// ChannelsSettingView stays null until CreateNodes_Channels runs with at least one
			// channel.
			this.ChannelsSettingView?.EndPolling();
		}

		public override void SaveToHex(string name)
		{
			// The bytes are regenerated from the current settings on every save.
			this.SaveDeviceToHex(name, this.GetBytes());
		}
		#endregion


		#region СоздатьУзелУстройства
		/// <summary>
		/// This throws InvalidCastException if deviceInformation is not an Encs3mEXInformation. The
		/// constructor always sets one.
		/// </summary>
		public bool IsActivateIec61850 => ((Encs3mEXInformation)deviceInformation).isActivateIec61850;

		/// <summary>
		/// Создает узел для отображения общих настроек
		/// </summary>
		public void CreateNodes_Common()
		{
			// Common settings use the device node's own panel, and no child node is added.
			this.Panel = new CommonView();
			this.Panel.DataContext = this;
		}
		//Создает узел для отображения информации о сетевом интерфейсе
		public void CreateNodes_Network()
		{
			NodeViewModel ntwrknd = new NodeViewModel(PeldeZa.Properties.Localization.Network, this, this);
			ntwrknd.Panel = new EthernetView();
			ntwrknd.Panel.DataContext = this;
			this.Nodes.Add(ntwrknd);
		}
		//Создает узер для отображения устройств
		public void CreateNodes_Devices()
		{
			NodeViewModel typedevicenode = new NodeViewModel(Localization.Ieds, this, this);

			// DevicesView gets the view model through its constructor, so no DataContext is set
			// here.
			typedevicenode.Panel = new DevicesView(this);
			this.Nodes.Add(typedevicenode);
		}
		//Создает узел для отображения списка устройств (RS485)
		public void CreateNodes_RS485()
		{
			// The ports node is added only when at least one serial or UDP port exists. Both lists
			// must be non-null.
			if (this.AsyncPorts.ListAsyncPorts.Count > 0 || this.UdpPorts.ListUdpPorts.Count > 0)
			{
				NodeViewModel rs485node = new NodeViewModel(Localization.Ports, this, this);
				rs485node.Panel = new PortsView();
				rs485node.Panel.DataContext = this;
				this.Nodes.Add(rs485node);
			}
		}
		/// <summary>
		/// Создает узел для отображения групп
		/// </summary>		
		public void CreateNodes_Groups()
		{
			// Groups refer to channels, so the node is shown only when at least one channel
			// exists.
			if (this.ChannelsSetting.Channels.Count > 0)
			{
				NodeViewModel groupnode = new NodeViewModel(Localization.Groups, this, this);
				groupnode.Panel = new GroupsView(this);
				groupnode.Panel.DataContext = this;
				this.Nodes.Add(groupnode);
			}
		}
		//Создает узел для отображения настроек каналов
		public void CreateNodes_Channels()
		{
			if (this.ChannelsSetting.Channels.Count > 0)
			{
				NodeViewModel channelsnode = new NodeViewModel(Localization.Channels, this, this);
				// Each call replaces ChannelsSettingView, so EndPolling reaches only the view from
				// the latest call.
				ChannelsSettingView = new ChannelsSettingsView(this);
				channelsnode.Panel = ChannelsSettingView;
				this.Nodes.Add(channelsnode);
			}
		}

		public void CreateNodes_Iec61850()
		{
			if(IsActivateIec61850)
			{
				// IEC 61850 uses its own node type, and the node is added only when activated in
				// the device information.
				NodeViewModel iec61850Node = new Iec61850NodeViewModel("IEC 61850", this, this);
				iec61850Node.Panel = new Iec61850View(this);
				iec61850Node.Panel.DataContext = this;
				Nodes.Add(iec61850Node);
			}
		}
		#endregion

		#endregion
	}
}

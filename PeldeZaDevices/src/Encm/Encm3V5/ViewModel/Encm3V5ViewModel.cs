using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Json;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.View;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Модель представления ЭНКМ-3 v5: все разделы настроек и узлы дерева устройства.
    /// The byte layout, parser, checker and report come from the driver of the firmware version.
    /// </summary>
    public class Encm3V5ViewModel : DeviceViewModel
    {
        #region Свойства

        /// <summary>
        /// Версия настроек (номер прошивки). Until a device reports its settings version (a new or
        /// loaded configuration), the settings are those of the firmware version.
        /// </summary>
        public Encm3V5Version SettingsVersion
        {
            get
            {
                uint settings = this.deviceInformation?.settingsVersion?.ver_proshivka ?? 0;
                return (Encm3V5Version)(settings > 0 ? settings : this.deviceInformation.firmwareVersion.ver_proshivka);
            }
        }

        /// <summary>
        /// Версия настроек под коротким именем
        /// </summary>
        public Encm3V5Version Version => SettingsVersion;

        public Encm3V5Information devInfo => (Encm3V5Information)this.deviceInformation;

        /// <summary>
        /// Аппаратные опции
        /// </summary>
        public Encm3V5Hardware Hardware { get; set; }

        public override string DeviceName { get; set; }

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
        /// Настройки NAT
        /// </summary>
        public NatSettings Nat { get; set; }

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

        /// <summary>
        /// Настройки udp портов
        /// </summary>
        public UdpPorts UdpPorts { get; set; }

        /// <summary>
        /// Настройки snmp udp портов
        /// </summary>
        public UdpSnmpPorts UdpSnmpPorts { get; set; }

        /// <summary>
        /// Snmp трапы
        /// </summary>
        public SnmpTrapsSettings SnmpTrapsSettings { get; set; }

        /// <summary>
        /// Параметры, передаваемые по SMS
        /// </summary>
        public SmsSettings SmsSettings { get; set; }

        /// <summary>
        /// Настройки GPRS (по одной на SIM)
        /// </summary>
        public ObservableCollection<Gprs> GprsSettings { get; set; }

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
        /// Адресация каналов
        /// </summary>
        public ChannelsAdressing ChannelsAdressing { get; set; }

        /// <summary>
        /// Группы
        /// </summary>
        public GroupsSettings GroupsSettings { get; set; }

        public Iec61850Model Iec61850Model { get; set; }

        public bool IsActivateIec61850 => devInfo != null && devInfo.isActivateIec61850;

        #endregion

        #region Конструкторы

        public Encm3V5ViewModel(DeviceVersion version)
        {
            this.ParentDevice = this;
            this.CurrentDevice = this;

            // deviceInformation is built from deviceInfo.version, so deviceInfo comes first.
            this.deviceInfo = new DeviceInfo(version, new DeviceDate(System.DateTime.Now));
            this.deviceInformation = new Encm3V5Information(deviceInfo.version);
            this.Hardware = new Encm3V5Hardware();

            this.Common = new Common(this);
            this.NetWorkLans = new NetWorkLans(this);
            this.RoutingSettings = new RoutingSettings();
            this.Nat = new NatSettings(this);
            this.NtpSettings = new ObservableCollection<Ntp>();
            this.AvrSettings = new AvrSettings(this);
            this.AsyncPorts = new AsyncPorts(this);
            this.UdpPorts = new UdpPorts(this);
            this.UdpSnmpPorts = new UdpSnmpPorts(this);
            this.SnmpTrapsSettings = new SnmpTrapsSettings();
            this.GprsSettings = new ObservableCollection<Gprs>();
            this.Devices = new Devices(this);
            this.GroupsSettings = new GroupsSettings(this);
            this.ChannelsAdressing = new ChannelsAdressing(this);
            this.ChannelsSetting = new ChannelsSetting(this);
            this.SmsSettings = new SmsSettings(this);
            this.Channels104Settings = new ObservableCollection<Iec104Settings>();
            this.ClientsSettings = new ClientsSettings();
            this.Iec61850Model = new Iec61850Model(this);
        }

        #endregion

        #region Переопределенные методы

        public override void UpdateDeviceVersion()
        {
            this.Devices?.UpdateVersion();
            this.ChannelsAdressing?.UpdateVersion();
        }

        /// <summary>
        /// Пересчитывает массив байт устройства (раскладка по версии прошивки)
        /// </summary>
        public override byte[] GetBytes()
        {
            Encm3V5Driver driver = Encm3V5Driver.GetDriver((Encm3V5Version)this.devInfo.firmwareVersion.ver_proshivka);
            Encm3V5Model model = (Encm3V5Model)this.GetModel();
            Encm3V5BinarySerializer serializer = driver.CreateSettingsSerializer();
            return serializer.Serialize(model);
        }

        public override MemoryStream GetJsonStream()
        {
            MemoryStream ms = new MemoryStream();
            var model = (Encm3V5Model)GetModel();
            DataContractJsonSerializer jsonFormatter = new DataContractJsonSerializer(typeof(Encm3V5Model));
            jsonFormatter.WriteObject(ms, model);
            return ms;
        }

        /// <summary>
        /// Возвращает модель устройства
        /// </summary>
        public override DeviceModel GetModel()
        {
            Encm3V5Driver driver = Encm3V5Driver.GetDriver((Encm3V5Version)this.devInfo.firmwareVersion.ver_proshivka);
            Encm3V5Parser parser = driver.CreateSettingsParser();
            Encm3V5Initializer initializer = driver.CreateSettingsInitializer();
            return parser.Parse(this, initializer);
        }

        public override DeviceReport GetReport()
        {
            Encm3V5Driver driver = Encm3V5Driver.GetDriver((Encm3V5Version)this.deviceInformation.firmwareVersion.ver_proshivka);
            Encm3V5Report report = driver.CreateSettingsReport();
            report.Init(this);
            return report;
        }

        public override string CheckViewModel()
        {
            Encm3V5Driver driver = Encm3V5Driver.GetDriver((Encm3V5Version)this.deviceInformation.firmwareVersion.ver_proshivka);
            Encm3V5Checker checker = driver.CreateSettingsChecker();
            return checker.CheckViewModel(this);
        }

        public override string CheckModel()
        {
            Encm3V5Driver driver = Encm3V5Driver.GetDriver((Encm3V5Version)this.deviceInformation.firmwareVersion.ver_proshivka);
            Encm3V5Parser parser = driver.CreateSettingsParser();
            Encm3V5Initializer initializer = driver.CreateSettingsInitializer();
            Encm3V5Model model = parser.Parse(this, initializer);
            Encm3V5Checker checker = driver.CreateSettingsChecker();
            return checker.CheckModel(model);
        }

        public override void EndPolling()
        {
            this.ChannelsSettingView?.EndPolling();
        }

        public override void SaveToHex(string name)
        {
            this.SaveDeviceToHex(name, this.GetBytes());
        }

        #endregion

        #region Узлы дерева

        /// <summary>
        /// Общие настройки показывает узел самого устройства
        /// </summary>
        public void CreateNodes_Common()
        {
            this.Panel = new CommonView();
            this.Panel.DataContext = this;
        }

        public void CreateNodes_Network()
        {
            NodeViewModel node = new NodeViewModel(Localization.Network, this, this);
            node.Panel = new EthernetView();
            node.Panel.DataContext = this;
            this.Nodes.Add(node);
        }

        public void CreateNodes_Devices()
        {
            NodeViewModel node = new NodeViewModel(Localization.Ieds, this, this);
            node.Panel = new DevicesView();
            node.Panel.DataContext = this;
            this.Nodes.Add(node);
        }

        /// <summary>
        /// Узел портов есть, когда есть хотя бы один последовательный или udp порт
        /// </summary>
        public void CreateNodes_RS485()
        {
            if (this.AsyncPorts.ListAsyncPorts.Count > 0 || this.UdpPorts.ListUdpPorts.Count > 0)
            {
                NodeViewModel node = new NodeViewModel(Localization.Ports, this, this);
                node.Panel = new PortsView();
                node.Panel.DataContext = this;
                this.Nodes.Add(node);
            }
        }

        public void CreateNodes_Groups()
        {
            if (this.ChannelsSetting.Channels.Count > 0)
            {
                NodeViewModel node = new NodeViewModel(Localization.Groups, this, this);
                node.Panel = new GroupsView(this);
                node.Panel.DataContext = this;
                this.Nodes.Add(node);
            }
        }

        public void CreateNodes_Channels()
        {
            if (this.ChannelsSetting.Channels.Count > 0)
            {
                NodeViewModel node = new NodeViewModel(Localization.Channels, this, this);
                ChannelsSettingView = new ChannelsSettingsView(this);
                node.Panel = ChannelsSettingView;
                this.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Узел GPRS есть, когда в настройках есть хотя бы одна SIM
        /// </summary>
        public void CreateNodes_Gprs()
        {
            if (this.GprsSettings != null && this.GprsSettings.Count > 0)
            {
                NodeViewModel node = new NodeViewModel("GPRS", this, this);
                node.Panel = new GprsView();
                node.Panel.DataContext = this;
                this.Nodes.Add(node);
            }
        }

        public void CreateNodes_Iec61850()
        {
            if (IsActivateIec61850)
            {
                NodeViewModel node = new NodeViewModel("IEC 61850", this, this);
                node.Panel = new Iec61850View(this);
                node.Panel.DataContext = this;
                Nodes.Add(node);
            }
        }

        #endregion
    }
}

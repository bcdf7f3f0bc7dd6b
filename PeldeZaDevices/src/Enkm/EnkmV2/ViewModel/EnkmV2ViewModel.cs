/*
 * Exposes one device family's settings to the configuration UI as setting groups plus a tree of
 * navigation nodes, each pairing a caption with a view. Conversion to bytes, to a model and
 * validation each pick a driver by casting the firmware version read from deviceInformation to
 * EnkmV2Version. GetBytes and GetJsonStream both build the model through GetModel, which parses
 * this view model with a parser and initializer from that driver. The CreateNodes methods add
 * children to Nodes; CreateNodes_Modem reads States and its sub-collections, so States must be
 * assigned before it runs.
 */
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Enkm.EnkmV2.View;
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Json;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2ViewModel : DeviceViewModel
    {
        public EnkmV2Version Version { get; set; }
        public EnkmV2Version SettingsVersion
        {
            get
            {
                // Taken from the settings version, whereas the driver lookups below use the
                // firmware version.
                return (EnkmV2Version)deviceInformation?.settingsVersion?.ver_proshivka;
            }
        }
        public override string DeviceName { get; set; }
        public override string DeviceDescriptionString
        {
            get
            {
                // Yields null while Common is not assigned.
                return Common?.StringOfLocation;
            }
        }

        public CommonSettings Common { get; set; }
        public PingSettings Ping { get; set; }
        public EthernetSettings Ethernet { get; set; }
        public ModemSettings Modem { get; set; }
        public GroupsSettings Groups { get; set; }
        public PortsSettings Ports { get; set; }
        public DevicesSettings Devices { get; set; }
        public ChannelsSettings Channels { get; set; }
        public ChannelsView ChannelsView { get; set; }
        public ChannelsAdressing ChannelsAdressing { get; set; }
        public StatesSettings States { get; set; }

        /// <summary>
        /// The parameterless constructor delegates with a fixed device version.
        /// </summary>
        public EnkmV2ViewModel() : this(new DeviceVersion(25, 2, 3, 3)) { }
        public EnkmV2ViewModel(DeviceVersion version)
        {
            // The instance is both its own parent and current device, so it is the root of its
            // node tree.
            ParentDevice = this;
            CurrentDevice = this;
            // The device time is stamped with the local time at construction.
            deviceInfo = new DeviceInfo(version: version, time: new DeviceDate(DateTime.Now));
        }

        /// <summary>
        /// Left empty, so an update request does not change the device version here.
        /// </summary>
        public override void UpdateDeviceVersion()
        {
        }

        public override byte[] GetBytes()
        {
            // Serialization goes through the model, so the bytes reflect whatever GetModel parses
            // from the current settings.
            var driver = EnkmV2Driver.GetDriver((EnkmV2Version)deviceInformation.firmwareVersion.ver_proshivka);
            var model = (EnkmV2Model)GetModel();
            var serializer = driver.CreateSettingsSerializer();
            return serializer.Serialize(model);
        }

        public override MemoryStream GetJsonStream()
        {
            // After WriteObject the stream is positioned at its end, so a reader must reset
            // Position to zero first.
            var stream = new MemoryStream();
            var model = (EnkmV2Model)GetModel();
            // The model, not this view model, is what gets written as JSON.
            var serializer = new DataContractJsonSerializer(typeof(EnkmV2Model));
            serializer.WriteObject(stream, model);
            return stream;
        }

        public override DeviceModel GetModel()
        {
            var driver = EnkmV2Driver.GetDriver((EnkmV2Version)deviceInformation.firmwareVersion.ver_proshivka);
            var parser = driver.CreateSettingsParser();
            var initer = driver.CreateSettingsInitializer();
            // The parser receives this view model together with the initializer created by the
            // same driver.
            var model = parser.Parse(this, initer);
            return model;
        }

        public override string CheckViewModel()
        {
            var driver = EnkmV2Driver.GetDriver((EnkmV2Version)deviceInformation.firmwareVersion.ver_proshivka);
            var checker = driver.CreateSettingsChecker();
            // The meaning of the returned string is set by the driver's checker.
            return checker.CheckViewModel(this);
        }

        public void CreateNodes_Common()
        {
            // Unlike the other CreateNodes methods, this sets this object's own panel instead of
            // adding a node.
            Panel = new MainView();
            Panel.DataContext = this;
        }
        public void CreateNodes_Network()
        {
            var node = new NodeViewModel(Localization.Network, this, this);
            node.Panel = new EthernetView();
            node.Panel.DataContext = this;
            Nodes.Add(node);
        }
        public void CreateNodes_Modem()
        {
            var modem = new NodeViewModel(Localization.Modem, this, this);
            modem.Panel = new ModemView();
            modem.Panel.DataContext = this;
            // Builds three levels: modem, then states, then commands, answers and messages beneath
            // states.
            modem.Nodes = new ObservableCollection<NodeViewModel>();
            var mcu = new NodeViewModel(Localization.States, this, this);
            mcu.Panel = new StatesView(States);
            mcu.Nodes = new ObservableCollection<NodeViewModel>();
            var node = new NodeViewModel(Localization.Commands, this, this);
            node.Panel = new CommandsView(States.Commands);
            mcu.Nodes.Add(node);
            node = new NodeViewModel(Localization.Answers, this, this);
            node.Panel = new AnswersView(States.Answers);
            mcu.Nodes.Add(node);
            node = new NodeViewModel(Localization.Messages, this, this);
            node.Panel = new MessagesView(States.Messages);
            mcu.Nodes.Add(node);
            modem.Nodes.Add(mcu);
            Nodes.Add(modem);
        }
        public void CreateNodes_Ports()
        {
            var node1 = new NodeViewModel(Localization.Ports, this, this);
            node1.Panel = new PortsView();
            node1.Panel.DataContext = this;
            Nodes.Add(node1);
        }

        public void CreateNodes_Devices()
        {
            NodeViewModel node1 = new NodeViewModel(Localization.Ieds, this, this);
            // DevicesView receives the view model through its constructor; no DataContext is set
            // here, unlike the ports and network nodes.
            node1.Panel = new DevicesView(this);
            Nodes.Add(node1);
        }

        public void CreateNodes_Groups()
        {
            var node1 = new NodeViewModel(Localization.Groups, this, this);
            node1.Panel = new GroupsView(this);
            node1.Panel.DataContext = this;
            Nodes.Add(node1);
        }

        public void CreateNodes_Channels()
        {
            var node1 = new NodeViewModel(Localization.Channels, this, this);
            // Kept in a property so other code can reach the channels view; calling this again
            // replaces it.
            ChannelsView = new ChannelsView(this);
            node1.Panel = ChannelsView;
            Nodes.Add(node1);
        }
    }
}

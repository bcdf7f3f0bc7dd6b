/*
 * Holds one device's configuration for editing, builds its tree nodes and panels, and converts
 * that state into a settings model, bytes, JSON or a report. GetModel is the central step: it
 * picks an Encs3mDriver from the firmware ver_proshivka, parses this view model into an
 * Encs3mModel, and attaches an EncsGTModel when a GT module is attached. GetBytes, CheckModel and
 * GetJsonStream all start from GetModel, and SaveToHex writes the main bytes plus a second file
 * for the GT module. The CreateNodes_* methods append to Nodes in the order they are called, so
 * that call order sets the tree order.
 */
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.Encs3m.Report;
using PeldeZa.Devices.Encs.Encs3m.View;
using PeldeZa.Devices.Encs.EncsGT;
using PeldeZa.Devices.Encs.EncsGT.Model;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Windows;
using CommonView = PeldeZa.Devices.Encs.Encs3mV2.View.CommonView;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class Encs3mViewModel : DeviceViewModel
    {
        public Encs3mVersion SettingsVersion => (Encs3mVersion)(int)deviceInformation?.settingsVersion?.ver_proshivka;
        EncsGTViewModel _encsGTViewModel;
        /// <summary>
        /// The setter also raises a change for Nodes because the GT view model appears in Nodes as
        /// a child node, but the setter itself does not add it there.
        /// </summary>
        public EncsGTViewModel encsGTViewModel
        {
            get => _encsGTViewModel;
            set
            {
                _encsGTViewModel = value;
                OnPropertyChanged(nameof(encsGTViewModel));
                OnPropertyChanged(nameof(Nodes));
            }
        }
        public override string DeviceName { get; set; }
        public override string DeviceDescriptionString => Common?.Info;
        public Common Common { get; set; }
        public NetWorkLans NetWorkLans { get; set; }
        public ObservableCollection<AsyncPort> AsyncPorts { get; set; }
        public ObservableCollection<UdpPort> UdpPorts { get; set; }
        public ObservableCollection<AsyncPort> AsyncChannels { get; set; }
        public ObservableCollection<Channel> Channels { get; set; }
        public Devices Devices { get; set; }
        public ObservableCollection<Iec104Settings> Channels104Settings { get; set; }
        public Visibility ClientsSettingsVisibility { get; set; }
        public ClientsSettings ClientsSettings { get; set; }
        public ChannelsAdressing ChannelsAdressing { get; set; }
        public void Encs3mViewModelAllVisibilityCollapced() // Все toolbar в collaps
        {
            ClientsSettingsVisibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Without arguments, the device is created as version 3.9.4.1.
        /// </summary>
        public Encs3mViewModel() : this(new DeviceVersion(3, 9, 4, 1)) { }
        public Encs3mViewModel(DeviceVersion version)
        {
            // The device acts as both its own parent and the current device, whereas an attached
            // GT module takes this as parent and itself as current.
            ParentDevice = this;
            CurrentDevice = this;
            deviceInfo = new DeviceInfo(version, new DeviceDate(DateTime.Now));
            AsyncPorts = new ObservableCollection<AsyncPort>();
            AsyncChannels = new ObservableCollection<AsyncPort>();
            Channels = new ObservableCollection<Channel>();
            Channels104Settings = new ObservableCollection<Iec104Settings>();
            // Client settings start hidden until something sets ClientsSettingsVisibility.
            Encs3mViewModelAllVisibilityCollapced();
        }
        public override byte[] GetBytes()
        {
            // The driver comes from the firmware ver_proshivka cast to Encs3mVersion, the same
            // lookup GetModel makes, so the serializer and the parser belong to one version.
            var driver = Encs3mDriver.GetDriver((Encs3mVersion)(int)deviceInformation.firmwareVersion.ver_proshivka);
            var model = (Encs3mModel)GetModel();
            var serializer = driver.CreateSettingsSerializer();
            return serializer.Serialize(model);
        }
        public override string CheckModel()
        {
            var driver = Encs3mDriver.GetDriver((Encs3mVersion)(int)deviceInformation.firmwareVersion.ver_proshivka);
            var model = (Encs3mModel)GetModel();
            var checker = driver.CreateSettingsChecker();
            return checker.CheckModel(model);
        }
        /// <summary>
        /// Builds a default GT module from the V1 driver, with the initializer producing default
        /// settings and the parser turning them into a view model, and does not select it in the
        /// tree.
        /// </summary>
        public void AddModuleGT()
        {
            EncsGTDriver driver = EncsGTDriver.GetDriver(EncsGTVersion.V1);
            EncsGTParser parser = driver.CreateSettingsParser();
            EncsGTInitializer initializer = driver.CreateSettingsInitializer();
            AddModuleGTWithoutSelect(parser.Parse(initializer.Init()));
        }
        public void AddModuleGT(EncsGTViewModel encsViewModel)
        {
            AddModuleGTWithoutSelect(encsViewModel);
            // Selection happens only after the node is already in Nodes.
            ConfiguratorSettings.SelectedNodeViewModel = encsGTViewModel;
        }
        public void AddModuleGTWithoutSelect(EncsGTViewModel encsViewModel)
        {
            // The index is looked up before the field is replaced, so it finds the old GT node. If
            // there is none, ind is -1 and the new module is appended. Otherwise it takes the same
            // slot; for example, with Nodes [Network, Ieds, GT] it gives ind 2 and Nodes[2] is
            // replaced, keeping the tree order.
            var ind = Nodes.IndexOf(encsGTViewModel);
            encsGTViewModel = encsViewModel;
            encsGTViewModel.ParentDevice = this;
            encsGTViewModel.CurrentDevice = encsGTViewModel;
            // The module shares the parent's configurator settings, which AddModuleGT relies on to
            // select it.
            encsGTViewModel.ConfiguratorSettings = ConfiguratorSettings;
            if (ind < 0)
            {
                Nodes.Add(encsGTViewModel);
            }
            else
            {
                Nodes[ind] = encsGTViewModel;
            }
            // Raised again once Nodes has been updated, since the setter's notification fired
            // before the node was placed.
            OnPropertyChanged(nameof(encsGTViewModel));
            RefreshName();
        }
        public override void SaveToHex(string name)
        {
            // The GT module goes to a separate file whose name has "(GT)" added, so "cfg" also
            // produces "cfg(GT)".
            SaveDeviceToHex(name, GetBytes());
            if (encsGTViewModel != null)
            {
                SaveDeviceToHex($"{name}(GT)", encsGTViewModel.GetBytes());
            }
        }
        public override MemoryStream GetJsonStream()
        {
            var model = (Encs3mModel)GetModel();
            var memoryStream = new MemoryStream();
            DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(Encs3mModel));
            // After WriteObject the stream position is at the end of the data, so a caller must
            // rewind before reading.
            json.WriteObject(memoryStream, model);
            return memoryStream;
        }
        public override DeviceModel GetModel()
        {
            var driver = Encs3mDriver.GetDriver((Encs3mVersion)(int)deviceInformation.firmwareVersion.ver_proshivka);
            var parser = driver.CreateSettingsParser();
            var initializer = driver.CreateSettingsInitializer();
            var model = parser.Parse(this, initializer);
            if (encsGTViewModel != null)
            {
                // The GT driver is chosen from the GT view model's own firmware version,
                // independent of the main device's version.
                EncsGTDriver verDriver = EncsGTDriver.GetDriver((EncsGTVersion)(int)encsGTViewModel.deviceInformation.firmwareVersion.ver_proshivka);
                EncsGTParser deserializer = verDriver.CreateSettingsParser();
                EncsGTInitializer initer = verDriver.CreateSettingsInitializer();
                EncsGTModel encsGTModel = deserializer.Parse(encsGTViewModel, initer);
                model.EncsGTModel = encsGTModel;
            }
            else
            {
                // Cleared explicitly so that a model without a GT module carries no GT settings.
                model.EncsGTModel = null;
            }
            return model;
        }
        public override DeviceReport GetReport()
        {
            return new Encs3mReport(this);
        }
        public void CreateNodes_Common()
        {
            // The common panel belongs to this device node itself rather than to a child node.
            Panel = new CommonView();
            Panel.DataContext = this;
        }
        public void CreateNodes_Network()
        {
            var networkNode = new NodeViewModel(string.Format(Localization.Network), this, this);
            networkNode.Panel = new EthernetView();
            networkNode.Panel.DataContext = this;
            Nodes.Add(networkNode);
        }
        public void CreateNodes_Devices()
        {
            var networkNode = new NodeViewModel(string.Format(Localization.Ieds), this, this);
            networkNode.Panel = new DevicesTableView(this);
            Nodes.Add(networkNode);
        }
        public void CreateNodes_RS485()
        {
            // The ports node is added only when at least one asynchronous port exists.
            if (AsyncPorts.Count > 0)
            {
                var portsNode = new NodeViewModel(string.Format(Localization.Ports), this, this);
                portsNode.Panel = new PortsView();
                portsNode.Panel.DataContext = AsyncPorts;
                Nodes.Add(portsNode);
            }
        }
        public void CreateNodes_Channels()
        {
            // The channels node is likewise skipped when there are no channels.
            if (Channels.Count > 0)
            {
                var portsNode = new NodeViewModel(string.Format(Localization.Channels), this, this);
                portsNode.Panel = new ChannelsSettingsView(this);
                Nodes.Add(portsNode);
            }
        }
        public void CreateNodes_GTModule()
        {
            // The GT node is appended after any nodes already created, so it appears wherever this
            // call falls in the creation sequence.
            if(encsGTViewModel != null)
            {
                Nodes.Add(encsGTViewModel);
            }
        }
    }
}

/*
 * Holds a Bkv device's settings (common, network, UART ports, channels, 104 and client settings)
 * and turns them into a model, binary data, JSON or a report. GetBytes, GetModel and GetReport
 * each pick a BkvDriver from the firmware version in deviceInformation and use that driver's
 * factories. GetBytes and GetJsonStream both build the model through GetModel first. CreateNodes
 * rebuilds the navigation tree in a fixed order: a common panel, then network, then the UART
 * ports, then RS-485-2.
 */
using System;
using System.Collections.ObjectModel;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.Report;
using PeldeZa.Devices.Bkv.View;
using PeldeZa.Devices.Common;
using PeldeZa.Properties;
using Microsoft.Win32;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class BkvViewModel : DeviceViewModel
    {
        #region Properties


        /// <summary>
        /// Reads the settings version, not the firmware version that the driver lookups below use.
        /// </summary>
        public BkvVersion SettingsVersion => (BkvVersion) deviceInformation?.settingsVersion?.ver_proshivka;
        public BkvInformation devInfo => (BkvInformation) deviceInformation;
        /// <summary>
        /// Null when Common has not been set.
        /// </summary>
        public override string DeviceDescriptionString => Common?.Info;

        public CommonSettings Common { get; set; }
        public NetworkSettings Network { get; set; }
        public ObservableCollection<PortUart> UartPorts { get; set; }

        public ObservableCollection<BkvChannel> Channels { get; set; }

        public Bkv104Settings Channels104Settings { get; set; }
        public BkvClientsSettings ClientsSettings { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Delegates to the versioned constructor with a fixed default DeviceVersion.
        /// </summary>
        public BkvViewModel()
            : this(new DeviceVersion(0x1C, 0, 0, 0))
        {
        }

        private OpenFileDialog openFileDialog = new OpenFileDialog();

        public BkvViewModel(DeviceVersion version)
        {
            // The device is its own parent and current device, so it acts as the root of the node
            // tree.
            ParentDevice = this;
            CurrentDevice = this;
            deviceInfo = new DeviceInfo(version, new DeviceDate(DateTime.Now));
            // Both collections start empty, so CreateNodes_UartPorts can iterate before any
            // settings are loaded.
            UartPorts = new ObservableCollection<PortUart>();
            Channels = new ObservableCollection<BkvChannel>();
        }

        #endregion Constructors

        /// <summary>
        /// The model is parsed from this view model first, then written with the serializer of the
        /// same driver.
        /// </summary>
        public override byte[] GetBytes()
        {
            BkvDriver driver = BkvDriver.GetDriver((BkvVersion) deviceInformation.firmwareVersion.ver_proshivka);
            var model = (BkvModel) GetModel();
            BkvBinarySerializer serializer = driver.CreateSettingsSerializer();
            return serializer.Serialize(model);
        }
        /// <summary>
        /// The stream is not rewound, so its Position is left at the end of the JSON. A reader must
        /// seek to 0 first.
        /// </summary>
        public override System.IO.MemoryStream GetJsonStream()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            var model = (BkvModel)GetModel();
            var jsonSerializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(BkvModel));
            jsonSerializer.WriteObject(stream, model);
            return stream;
        }
        /// <summary>
        /// The driver's parser fills a BkvModel from this view model's properties, using the
        /// driver's initializer.
        /// </summary>
        public override DeviceModel GetModel()
        {
            BkvDriver driver = BkvDriver.GetDriver((BkvVersion) deviceInformation.firmwareVersion.ver_proshivka);
            BkvParser parser = driver.CreateSettingsParser();
            BkvInitializer initializer = driver.CreateSettingsInitializer();
            return parser.Parse(this, initializer);
        }
        public override DeviceReport GetReport()
        {
            BkvDriver driver = BkvDriver.GetDriver((BkvVersion) deviceInformation.firmwareVersion.ver_proshivka);
            BkvReport report = driver.CreateSettingsReport();
            report.Init(this);

            return report;
        }

        public void CreateNodes()
        {
            // Clearing first keeps repeated calls from duplicating nodes.
            Nodes.Clear();
            CreateNodes_Bkv();
        }

        public void CreateNodes_Bkv()
        {
            Panel = new CommonView();
            Panel.DataContext = this;

            CreateNodes_Network();
            CreateNodes_UartPorts();
        }
        public void CreateNodes_Network()
        {
            // The network node is added only when there is at least one LAN. Network must be
            // non-null here.
            if (Network.NetWorkLans.Count > 0)
            {
                var node = new NodeViewModel(string.Format(Localization.Network), this, this);
                node.Panel = new EthernetView();
                node.Panel.DataContext = this;
                Nodes.Add(node);


            }
        }
        public void CreateNodes_UartPorts()
        {
            foreach (PortUart port in UartPorts)
            {
                // On hardware version 3 or higher, RS232_2 ports get no node. For example,
                // hardware 2 shows that port and hardware 3 skips it.
                if (devInfo.hardwareVersion >= 3 && port.Interface == InterfaceTypeEnum.RS232_2)
                    continue;
                NodeViewModel node = new NodeViewModel(String.Format(port.Name), this, this);
                node.Panel = new PortsView();
                node.Panel.DataContext = port;
                Nodes.Add(node);
            }

            // The RS-485-2 node is always added after the per-port nodes. It is bound to Common,
            // not to a PortUart.
            CreateNodes_UartPortRs485_2();
        }
        public void CreateNodes_UartPortRs485_2()
        {
            NodeViewModel node = new NodeViewModel("RS-485-2", this, this);
            node.Panel = new PortRs485_2View();
            node.Panel.DataContext = Common;
            Nodes.Add(node);
        }
    }
}

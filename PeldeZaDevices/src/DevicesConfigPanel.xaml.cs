/*
 * Builds a WPF panel that shows configured protection devices in a tree and adds new devices to
 * the shared ConfiguratorSettings model. Devices come from three sources: default models picked
 * from a generated context menu of device families and versions, HEX or JSON configuration files
 * chosen in a file dialog, and files dropped onto the tree. Each path resolves a device driver,
 * builds a device model, turns it into a DeviceViewModel and hands it to
 * ConfiguratorSettings.AddDevice. Tree selection changes are written back to ConfiguratorSettings
 * as the selected device and node. ConfiguratorSettings must be assigned before
 * InitConfiguratorSettings is called, because menu building and tree binding both use it.
 */
using PeldeZa.Devices.Bkv;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.EncsGT.Model;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.HexFormat;
using EnsCommon;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using ToolTip = System.Windows.Controls.ToolTip;
using UserControl = System.Windows.Controls.UserControl;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Логика взаимодействия для DevicesConfigPanel.xaml
    /// </summary>
    /// 
    public partial class DevicesConfigPanel : UserControl
    {
        public DevicesConfigPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set from outside; every method below dereferences it, so it must be non-null before
        /// InitConfiguratorSettings or any add method runs.
        /// </summary>
        public ConfiguratorModel ConfiguratorSettings { get; set; }

        /// <summary>
        /// One dialog is shared by the HEX and JSON open paths; each path resets Filter before
        /// showing it, and FileName keeps the last choice, which the error message in AddDevice()
        /// relies on.
        /// </summary>
        OpenFileDialog openFileDialog = new OpenFileDialog();

        /// <summary>
        /// Call once, after ConfiguratorSettings is assigned; calling it again appends a second
        /// "create" menu to MainContextMenuItems.
        /// </summary>
        public void InitConfiguratorSettings()
        {
            ConfiguratorSettings.MainTreeView = treeView;
            CreateContextMenuItems();
        }

        /// <summary>
        /// Mirrors the tree selection into ConfiguratorSettings: it first refreshes the node, then
        /// resolves its owning device by position in ListDeviceViewModel, then the node by position
        /// inside that device's Nodes.
        /// </summary>
        private void treeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (treeView.SelectedItem == null)
            {
                ConfiguratorSettings.SelectedDeviceViewModel = null;
                return;
            }
            if (treeView.SelectedItem is NodeViewModel nodeViewModel)
            {
                nodeViewModel.Update();
            }
            var deviceViewModel = (treeView.SelectedItem as NodeViewModel).ParentDevice;
            // Devices with id_device 26 are selected directly from ParentDevice without the list
            // lookup, and SelectedNodeViewModel is left as it was.
            if (deviceViewModel != null && deviceViewModel.deviceInfo.version.id_device == 26u)
            {
                    ConfiguratorSettings.SelectedDeviceViewModel = deviceViewModel;
                return;
            }

            // IndexOf uses the device object itself, so a node whose ParentDevice is not in the
            // list (or is null) gives -1 and clears the selection.
            int selectedDeviceIndex = ConfiguratorSettings.ListDeviceViewModel.IndexOf((treeView.SelectedItem as NodeViewModel).ParentDevice);
            if (selectedDeviceIndex < 0)
            {
                ConfiguratorSettings.SelectedDeviceViewModel = null;
                return;
            }
            // The setter is only invoked when the device actually changes, so reselecting another
            // node of the same device leaves SelectedDeviceViewModel untouched.
            if (ConfiguratorSettings.SelectedDeviceViewModel != ConfiguratorSettings.ListDeviceViewModel[selectedDeviceIndex])
            {
                ConfiguratorSettings.SelectedDeviceViewModel = ConfiguratorSettings.ListDeviceViewModel[selectedDeviceIndex];
            }

            // A selected item that is a device-level item rather than one of its Nodes gives -1
            // here, which clears the selected node while keeping the selected device.
            int selectedNodeIndex = ConfiguratorSettings.ListDeviceViewModel[selectedDeviceIndex].Nodes.IndexOf(treeView.SelectedItem as NodeViewModel);
            if (selectedNodeIndex < 0)
            {
                ConfiguratorSettings.SelectedNodeViewModel = null;
                return;
            }
            ConfiguratorSettings.SelectedNodeViewModel = ConfiguratorSettings.ListDeviceViewModel[selectedDeviceIndex].Nodes[selectedNodeIndex];
        }

        /// <summary>
        /// Flattens single-item groups: a group with two or more entries becomes a submenu, a group
        /// with exactly one is replaced by that entry, and an empty group is dropped. For example
        /// encm3Main holds only encm3V5, so the Encm3 version menu appears directly under devices.
        /// </summary>
        private void CreateContextMenuItem(ContextMenuItem devices, ContextMenuItem devicesGroup)
        {
            if (devicesGroup.Items.Count > 1)
            {
                devices.Items.Add(devicesGroup);
            }
            else if(devicesGroup.Items.Count == 1)
            {
                devices.Items.Add(devicesGroup.Items[0]);
            }
        }
        /// <summary>
        /// Builds the "create device" menu; only the family builders called here appear in it.
        /// </summary>
        private void CreateContextMenuItems()
        {
            var devices = new ContextMenuItem(Properties.Localization.CreateIed);
            var encs3mMain = new ContextMenuItem(Properties.OEM.Encs3m);
            var encs3mV3 = AddEncs3mV3();
            encs3mMain.Items.Add(encs3mV3);
            var encs3mEX = AddEncs3mEX();
            encs3mMain.Items.Add(encs3mEX);
            // encs3mMain holds two entries (V3 and EX), so it stays a submenu.
            CreateContextMenuItem(devices, encs3mMain);

            var encm3Main = new ContextMenuItem(Properties.OEM.Encm3);
            var encm3V5 = AddEncm3V5();
            encm3Main.Items.Add(encm3V5);
            CreateContextMenuItem(devices, encm3Main);

            var encs2Main = new ContextMenuItem(Properties.OEM.Encs2);
            var bkv = AddBkv();
            encs2Main.Items.Add(bkv);
            CreateContextMenuItem(devices, encs2Main);

            var enmuDMain = new ContextMenuItem(Properties.OEM.EnmuD);
            var enmuD = AddEnmuD();
            enmuDMain.Items.Add(enmuD);
            CreateContextMenuItem(devices, enmuDMain);

            var addDevice = new ContextMenuItem(Properties.Localization.OpenTheConfigurationFile, new DelegateCommand((p) => { AddDevice(); }));
            var addDeviceHex = new ContextMenuItem(Properties.Localization.OpenHexFile, new DelegateCommand((p) => { AddDeviceHex(); }));

            ConfiguratorSettings.MainContextMenuItems.Add(devices);
        }

        /// <summary>
        /// Pads to two digits from the enum's numeric value, not its name: 5 gives "V05", 17 gives
        /// "V17", and 123 stays "V123".
        /// </summary>
        private string GetVersionString(int version)
        {
            return "V" + version.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Builds the Encs3m V1 model and attaches a freshly initialised EncsGT V1 model before
        /// parsing, so the parser sees both when it builds the view model.
        /// </summary>
        public void AddEncs3m()
        {
            var driver = Encs3mDriver.GetDriver(Encs3mVersion.V1);
            var deviceParser = driver.CreateSettingsParser();
            var deviceInitializer = driver.CreateSettingsInitializer();
            var deviceModel = deviceInitializer.Init();

            var driverGT = EncsGTDriver.GetDriver(EncsGTVersion.V1);
            var deviceParserGT = driverGT.CreateSettingsParser();
            var deviceInitializerGT = driverGT.CreateSettingsInitializer();
            var deviceModelGT = deviceInitializerGT.Init();

            deviceModel.EncsGTModel = deviceModelGT;

            var deviceViewModel = deviceParser.Parse(deviceModel);
            AddDevice(deviceViewModel);
        }

        public void AddEncs3mV2Version(Encs3mV2Version version)
        {
            var driver = Encs3mV2Driver.GetDriver(version);
            AddDevice(driver.GetDefaultDeviceViewModel());
        }

        /// <summary>
        /// Clicking the family item itself adds V17; its children list every version from V02 to
        /// V17 except V08 and V09.
        /// </summary>
        public ContextMenuItem AddEncs3mV2()
        {
            var encs3m = new ContextMenuItem(Properties.OEM.Encs3m_v2, new DelegateCommand((p) => { AddEncs3mV2Version(Encs3mV2Version.V17); }));

            var versionList = new List<Encs3mV2Version>();
            for (Encs3mV2Version version = Encs3mV2Version.V02; version <= Encs3mV2Version.V17; version++)
            {
                if (version == Encs3mV2Version.V08 || version == Encs3mV2Version.V09)
                    continue;
                versionList.Add(version);
            }

            // Reversed so the newest version is listed first, e.g. V17, V16 … V10, V07 … V02.
            versionList.Reverse();
            foreach (var version in versionList)
            {
                // Since C# 5 each foreach iteration has its own variable, so every lambda captures
                // its own version rather than the last one.
                encs3m.Items.Add(new ContextMenuItem(GetVersionString((int)version), new DelegateCommand((p) => { AddEncs3mV2Version(version); })));
            }

            return encs3m;
        }

        public void AddEncs3mV3Version(Encs3mV2Version version)
        {
            var driver = Encs3mV3Driver.GetDriver(version);
            AddDevice(driver.GetDefaultDeviceViewModel());
        }

        /// <summary>
        /// Encs3mV3 reuses the Encs3mV2Version enum but only offers the range V16 to V32, with V32
        /// as the default when the family item is clicked.
        /// </summary>
        public ContextMenuItem AddEncs3mV3()
        {
            var encs3m = new ContextMenuItem(Properties.OEM.Encs3m_v3, new DelegateCommand((p) => { AddEncs3mV3Version(Encs3mV2Version.V32); }));

            var versionList = new List<Encs3mV2Version>();
            for (Encs3mV2Version version = Encs3mV2Version.V16; version <= Encs3mV2Version.V32; version++)
            {
                versionList.Add(version);
            }

            versionList.Reverse();
            foreach (var version in versionList)
            {
                encs3m.Items.Add(new ContextMenuItem(GetVersionString((int)version), new DelegateCommand((p) => { AddEncs3mV3Version(version); })));
            }

            return encs3m;
        }

        public void AddEncs3mEXVersion(Encs3mEXVersion version)
        {
            var driver = Encs3mEXDriver.GetDriver(version);
            AddDevice(driver.GetDefaultDeviceViewModel());
        }

        /// <summary>
        /// Offers V01 to V16, newest first, with V16 as the click default.
        /// </summary>
        public ContextMenuItem AddEncs3mEX()
        {
            var encs3m = new ContextMenuItem(Properties.OEM.Encs3m_EX, new DelegateCommand((p) => { AddEncs3mEXVersion(Encs3mEXVersion.V16); }));

            var versionList = new List<Encs3mEXVersion>();
            for (Encs3mEXVersion version = Encs3mEXVersion.V01; version <= Encs3mEXVersion.V16; version++)
            {
                versionList.Add(version);
            }

            versionList.Reverse();
            foreach (var version in versionList)
            {
                encs3m.Items.Add(new ContextMenuItem(GetVersionString((int)version), new DelegateCommand((p) => { AddEncs3mEXVersion(version); })));
            }

            return encs3m;
        }

        public void AddBkvVersion(BkvVersion version)
        {
            var driver = BkvDriver.GetDriver(version);
            AddDevice(driver.GetDefaultDeviceViewModel());
        }

        /// <summary>
        /// Offers V01 to V04, newest first, with V04 as the click default.
        /// </summary>
        public ContextMenuItem AddBkv()
        {
            var bkv = new ContextMenuItem(Properties.OEM.Encs2, new DelegateCommand((p) => { AddBkvVersion(BkvVersion.V04); }));

            var versionList = new List<BkvVersion>();
            for (BkvVersion version = BkvVersion.V01; version <= BkvVersion.V04; version++)
            {
                versionList.Add(version);
            }

            versionList.Reverse();
            foreach (var version in versionList)
            {
                bkv.Items.Add(new ContextMenuItem(GetVersionString((int)version), new DelegateCommand((p) => { AddBkvVersion(version); })));
            }

            return bkv;
        }

        public void AddEncm3V2Version(EnkmV2Version version)
        {
            var driver = EnkmV2Driver.GetDriver(version);
            AddDevice(driver.GetDefaultDeviceViewModel());
        }

        /// <summary>
        /// Offers only V02 and V03, with V03 as the click default.
        /// </summary>
        public ContextMenuItem AddEncm3V2()
        {
            var encm3 = new ContextMenuItem(Properties.OEM.Encm3_v2, new DelegateCommand((p) => { AddEncm3V2Version(EnkmV2Version.V03); }));
            
            var versionList = new List<EnkmV2Version>();
            for (EnkmV2Version version = EnkmV2Version.V02; version <= EnkmV2Version.V03; version++)
            {
                versionList.Add(version);
            }

            versionList.Reverse();
            foreach (var version in versionList)
            {
                encm3.Items.Add(new ContextMenuItem(GetVersionString((int)version), new DelegateCommand((p) => { AddEncm3V2Version(version); })));
            }

            return encm3;
        }

        public void AddEncm3V5Version(Encm3V5Version version)
        {
            var driver = Encm3V5Driver.GetDriver(version);
            AddDevice(driver.GetDefaultDeviceViewModel());
        }

        /// <summary>
        /// Offers V01 to V21, newest first, with V21 as the click default.
        /// </summary>
        public ContextMenuItem AddEncm3V5()
        {
            var encm3 = new ContextMenuItem(Properties.OEM.Encm3, new DelegateCommand((p) => { AddEncm3V5Version(Encm3V5Version.V21); }));

            var versionList = new List<Encm3V5Version>();
            for (Encm3V5Version version = Encm3V5Version.V01; version <= Encm3V5Version.V21; version++)
            {
                versionList.Add(version);
            }

            versionList.Reverse();
                foreach (var version in versionList)
                {
                    encm3.Items.Add(new ContextMenuItem(GetVersionString((int)version), new DelegateCommand((p) => { AddEncm3V5Version(version); })));
                }

            return encm3;
        }

        public void AddEnmuDVersion(EnmuVersion version)
        {
            var driver = EnmuDriver.GetDriver(version);
            AddDevice(driver.GetDefaultDeviceViewModel());
        }

        /// <summary>
        /// Offers V01 to V06, newest first, with V06 as the click default.
        /// </summary>
        public ContextMenuItem AddEnmuD()
        {
            var enmuD = new ContextMenuItem(Properties.OEM.EnmuD, new DelegateCommand((p) => { AddEnmuDVersion(EnmuVersion.V06); }));

            var versionList = new List<EnmuVersion>();
            for (EnmuVersion version = EnmuVersion.V01; version <= EnmuVersion.V06; version++)
            {
                versionList.Add(version);
            }

            versionList.Reverse();
            foreach (var version in versionList)
            {
                enmuD.Items.Add(new ContextMenuItem(GetVersionString((int)version), new DelegateCommand((p) => { AddEnmuDVersion(version); })));
            }

            return enmuD;
        }

        public void AddDevice(DeviceViewModel viewModel)
        {
            ConfiguratorSettings.AddDevice(viewModel);
        }

        public void AddDeviceHex()
        {
            openFileDialog.Filter = "HEX files (*.hex)|*.hex";
            // ShowDialog returns a nullable bool; cancelling gives false and nothing is loaded.
            if (openFileDialog.ShowDialog().Value)
            {
                AddDeviceHex(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Parses the HEX text into hexFile.hexLines, reads the device identity embedded in it,
        /// lets DevicesHelper pick the matching driver, and has that driver decode the raw bytes
        /// into a model. Only the view-model step is guarded: a failure there is logged, shown to
        /// the user and returns null, while errors in the earlier steps propagate to the caller.
        /// </summary>
        public DeviceViewModel ConvertHexToViewModel(List<string> settingsHex)
        {
            HexFile hexFile = new HexFile();
            var resultHex = HexParser.Parse(ref hexFile.hexLines, settingsHex);
            var deviceInfo = hexFile.GetDeviceInfo();
            var deviceDriver = DevicesHelper.InitDriver(deviceInfo);
            var deviceModel = deviceDriver.GetDeviceModel(hexFile.GetBytes());
            try
            {
                return deviceDriver.GetDeviceViewModel(deviceModel);
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
                MessageBox.Show("Ошибка разбора конфигурации - " + ex.Message);
            }

            return null;
        }

        public void AddDeviceHex(List<string> settingsHex)
        {
            // The result can be null when conversion fails; it is passed on unchanged.
            ConfiguratorSettings.AddDevice(ConvertHexToViewModel(settingsHex));
        }

        public void AddDeviceHex(string fileName)
        {
            List<string> settingsHex = new List<string>();
            try
            {
                // A read failure is only logged; processing continues with the lines read so far,
                // which is an empty list when nothing was read.
                settingsHex.AddRange(File.ReadAllLines(fileName));
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
            }
            AddDeviceHex(settingsHex);
        }


        /// <summary>
        /// Exceptions from reading or parsing the chosen file are caught here, logged and reported
        /// with the file name, so a bad file does not escape the menu command.
        /// </summary>
        public void AddDevice()
        {
            try
            {
                openFileDialog.Filter = "Json files (*.json)|*.Json|Encs3m files (*.encs3m)|*.encs3m|Hex files (*.hex)|*.hex";
                if (openFileDialog.ShowDialog().Value)
                {
                    AddDevice(openFileDialog.FileName);
                }
            }
            catch(Exception ex)
            {
                AppServices.Log.Write(ex);
                MessageBox.Show("Ошибка открытия файлы - " + openFileDialog.FileName + "\r\n" + ex.Message);
            }
        }

        public void AddDevice(string fileName)
        {
            // The extension is the text after the last dot, compared case-insensitively:
            // "cfg.v2.JSON" gives "json". A name without any dot returns at once, and any
            // extension other than hex, json or encs3m is ignored without a message.
            var splitFileName = fileName.Split('.');
            if (splitFileName.Length < 2)
                return;
            if(splitFileName.Last().ToString().ToLower() == "hex")
                AddDeviceHex(fileName);
            else
            if (splitFileName.Last().ToString().ToLower() == "json")
                AddDeviceJson(fileName);
            else
            if (splitFileName.Last().ToString().ToLower() == "encs3m")
                AddDeviceJson(fileName);
        }

        /// <summary>
        /// Reads the file twice from one byte buffer: first as a generic DeviceModel only to learn
        /// deviceInfo, then through the driver chosen from that info, which builds its own
        /// version-specific model from the same bytes. Exceptions are not caught here and reach
        /// AddDevice() or treeViewDrop.
        /// </summary>
        public void AddDeviceJson(string fileName)
        {


            var bytes = File.ReadAllBytes(fileName);

            DeviceModel deviceModel;
            using(var stream = new MemoryStream(bytes))
            {
                DataContractJsonSerializer dataContract = new DataContractJsonSerializer(typeof(DeviceModel));
                deviceModel = (DeviceModel)dataContract.ReadObject(stream);
            }

           if (deviceModel == null)
                return;

            // A new stream is needed because the first one was consumed by the first
            // deserialisation.
            using (var stream = new MemoryStream(bytes))
            {
                var deviceDriver = DevicesHelper.InitDriver(deviceModel.deviceInfo);
                var deviceModelLast = deviceDriver.GetDeviceModel(stream);
                var viewModel = deviceDriver.GetDeviceViewModel(deviceModelLast);
                ConfiguratorSettings.AddDevice(viewModel);
            }
        }
        /// <summary>
        /// Each dropped file is handled independently: a failure is logged and reported, then the
        /// loop moves on to the next file.
        /// </summary>
        private void treeViewDrop(object sender, DragEventArgs e)
        {
            // GetData returns null when the drop carries no file list, e.g. dragged text, and the
            // drop is then ignored.
            var filesArray = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (filesArray == null)
                return;
            for (int i = 0; i < filesArray.Length; i++)
            {
                try
                {
                    AddDevice(filesArray[i]);
                }
                catch (Exception ex)
                {
                    AppServices.Log.Write(ex);
                    MessageBox.Show("Ошибка открытия файлы - " + filesArray[i] + "\r\n" + ex.Message);
                }
            }
        }


    }
}

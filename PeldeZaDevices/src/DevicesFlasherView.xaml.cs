/*
 * Creates one driver object for each supported device family and transport, and subscribes this
 * view to each driver's log, serial-number, settings and progress events. When a driver reports
 * identification data, ReadSerialNumberHandler resolves a device driver and checks it against the
 * configurator's selected device option. If they differ, it switches to a matching option and
 * reads the serial number again; if they match, it fills the identification panel and lets the
 * option continue. When settings bytes arrive, ReadSettingsHandler turns them into a view model
 * and adds it to the configurator, or attaches it as a GT module to an ENCS entry with the same
 * serial number. Handlers put their UI work on the control's dispatcher thread through
 * Dispatcher.Invoke.
 */
using Connection.ConnectionServices;
using Connection.Protocols;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Connection.Protocols.NTP;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.EncsGT.Model;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;
using Version = System.Version;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Логика взаимодействия для DevicesFlasherView.xaml
    /// </summary>
    public partial class DevicesFlasherView : UserControl
    {
        /// <summary>
        /// Драйвер устройства
        /// </summary>
        public DeviceDriver deviceDriver { get; set; }

        /// <summary>
        /// Модель Конфигуратора
        /// </summary>
        public ConfiguratorModel ConfiguratorSettings { get; set; }
       
        /// <summary>
        /// Прибор считывания настроек
        /// </summary>
        public DeviceConnection FlasherDevice;
        /// <summary>
        /// Last identification data received from a device. ReadSerialNumberHandler sets it, and
        /// IdentificationDevice, SelectedCurrentDevice and ReadSettingsHandler read it afterwards.
        /// </summary>
        public DeviceInformation deviceInformation { get; set; }

        /// <summary>
        /// Стандартная реализация МЭК-101
        /// </summary>
        public AsduSettings asdu101Settings { get; set; }

        /// <summary>
        /// Стандартная реализация МЭК-104
        /// </summary>
        public AsduSettings asdu104Settings { get; set; }

        /// <summary>
        /// The same instance is passed to every IEC104 protocol created in the constructor.
        /// </summary>
        public Connection.Protocols.IEC104.Iec104Settings iec104Settings { get; set; }

        /// <summary>
        /// Драйвер ЭНЦС по 101 протоколу
        /// </summary>
        public Encs101 encs101;

        /// <summary>
        /// Драйвер ЭНЦС по 104 протоколу
        /// </summary>
        public Encs104 encs104;

        /// <summary>
        /// Драйвер ЭНЦС(140.70.001) по 101 протоколу
        /// </summary>
        public Encs3mV2101 encs3mV2101;

        /// <summary>
        /// Драйвер ЭНЦС(140.70.001) по 104 протоколу
        /// </summary>
        public Encs3mV2104 encs3mV2104;

        /// <summary>
        /// Драйвер ЭНЦС(140.70.004) по 101 протоколу
        /// </summary>
        public Encs3mEX101 encs3mEX101;

        /// <summary>
        /// Драйвер ЭНЦС(140.70.004) по 104 протоколу
        /// </summary>
        public Encs3mEX104 encs3mEX104;

        /// <summary>
        /// Драйвер ЭНЦС(140.70.004) по 101 протоколу over Usb
        /// </summary>
        public Encs3mEX101Usb encs3mEX101Usb;


        /// <summary>
        ///  Драйвер БКВ по 104 протоколу
        /// </summary>
        public Bkv104 bkv104;

        /// <summary>
        /// Драйвер БКВ настроек NTP
        /// </summary>
        public NtpController bkvNtp;

        /// <summary>
        /// Драйвер ENKM
        /// </summary>
        public Encs.EncmController enkm;

        /// <summary>
        /// ENKM controller whose protocol runs over a TCP/IP client connection.
        /// </summary>
        public EnkmEthernetController enkmEthernet;

        /// <summary>
        /// ENKM controller whose protocol runs over a serial port connection.
        /// </summary>
        public EnkmSerialPortController enkmSerial;

        /// <summary>
        /// ENCM 3 V5 drivers; each one gets its own IEC101 or IEC104 protocol instance.
        /// </summary>
        public Encm3V5101 encm3V5101;
        public Encm3V5104 encm3V5104;

        /// <summary>
        /// ENCM 3 V5 driver that wraps an IEC101 protocol and is named for USB.
        /// </summary>
        public Encm3V5101Usb encm3V5101Usb;

        /// <summary>
        /// ENMU drivers over IEC101, IEC104 and the USB-named IEC101 variant.
        /// </summary>
        public Enmu101 enmu101;

        public Enmu104 enmu104;

        public Enmu101Usb enmu101Usb;

        /// <summary>
        /// Every driver field must be assigned before InitDevices runs, because it subscribes to
        /// each field by reference and a null field would throw.
        /// </summary>
        public DevicesFlasherView()
        {
            InitializeComponent();

            // ConfiguratorSettings is still unset at this point, so the panel gets the real model
            // only when InitConfiguratorSettings is called after the property is assigned.
            devicesFlasherPanel.ConfiguratorSettings = ConfiguratorSettings;
            asdu101Settings = new AsduSettings();
            // The 101 drivers use a default-constructed ASDU settings object, and the 104 drivers
            // use one built with explicit arguments. Each object is shared by every protocol of
            // its family created below.
            asdu104Settings = new AsduSettings(1,2,2,3);

            iec104Settings = new Connection.Protocols.IEC104.Iec104Settings();

            encs101 = new Encs101(new IEC101(asdu101Settings));
            encs104 = new Encs104(new IEC104(asdu104Settings, iec104Settings));

            encs3mV2101 = new Encs3mV2101(new IEC101(asdu101Settings));
            encs3mV2104 = new Encs3mV2104(new IEC104(asdu104Settings, iec104Settings));

            encs3mEX101 = new Encs3mEX101(new IEC101(asdu101Settings));
            encs3mEX104 = new Encs3mEX104(new IEC104(asdu104Settings, iec104Settings));

            encs3mEX101Usb = new Encs3mEX101Usb(new IEC101(asdu101Settings));

            bkv104 = new Bkv104(new IEC104(asdu104Settings, iec104Settings));

            bkvNtp = new NtpController(new Connection.Protocols.NTP.Ntp(NtpVersion.V4));

            enkm = new Encs.EncmController(new EnkmProtocol(new UsbConnectionService()));

            enkmEthernet = new EnkmEthernetController(new EnkmProtocol(new TcpIPClientConnectionService()));

            enkmSerial = new EnkmSerialPortController(new EnkmProtocol(new SerialConnectionService()));

            encm3V5101 = new Encm3V5101(new IEC101(asdu101Settings));
            encm3V5104 = new Encm3V5104(new IEC104(asdu104Settings, iec104Settings));

            encm3V5101Usb = new Encm3V5101Usb(new IEC101(asdu101Settings));

            enmu101 = new Enmu101(new IEC101(asdu101Settings));
            enmu104 = new Enmu104(new IEC104(asdu104Settings, iec104Settings));

            enmu101Usb = new Enmu101Usb(new IEC101(asdu101Settings));

            // Default connection until other code reassigns FlasherDevice.
            FlasherDevice = encs104;

            // Subscribes this view to every driver's events. It runs only once here, so each event
            // has one handler.
            InitDevices();
        }


        /// <summary>
        /// Call this after ConfiguratorSettings is set. It passes the model to the panel first,
        /// then lets the panel initialise from it.
        /// </summary>
        public void InitConfiguratorSettings()
        {
            devicesFlasherPanel.ConfiguratorSettings = ConfiguratorSettings;

            devicesFlasherPanel.InitConfiguratorSettings();
        }

        /// <summary>
        /// Для всех устройтв инициализируем обработчики событий
        /// </summary>
        /// <param name="device"></param>
        private void InitDevice(DeviceConnection device)
        {
            // The lambdas drop the sender, so the handlers cannot tell which driver raised an
            // event. They act on the shared fields of this view instead. A second InitDevice call
            // on the same driver would make every event run twice.
            device.LogEvent += (o, e) => Log(e);
            device.ReadSettingsEvent += (o, e) => ReadSettingsHandler(e);
            device.ReadSerialNumberEvent += (o, e) => ReadSerialNumberHandler(e);

            device.InitMinProgressBarEvent += (o, e) => InitMinProgressBarHandler(e);
            device.InitMaxProgressBarEvent += (o, e) => InitMaxProgressBarHandler(e);
            device.RefreshProgressBarEvent += (o, e) => RefreshProgressBarHandler(e);
        }

        /// <summary>
        /// Для всех устройтв инициализируем обработчики событий
        /// </summary>
        private void InitDevices()
        {
            InitDevice(encs101);
            InitDevice(encs104);
            InitDevice(encs3mV2101);
            InitDevice(encs3mV2104);
            InitDevice(encs3mEX101);
            InitDevice(encs3mEX104);
            InitDevice(encs3mEX101Usb);
            InitDevice(bkv104);
            InitDevice(enkm);
            InitDevice(enkmEthernet);
            InitDevice(enkmSerial);
            InitDevice(encm3V5101);
            InitDevice(encm3V5104);
            InitDevice(encm3V5101Usb);
            InitDevice(enmu101);
            InitDevice(enmu104);
            InitDevice(enmu101Usb);

            // The NTP controller gets only the log handler, with no settings, serial-number or
            // progress handlers.
            bkvNtp.LogEvent += (o, e) => Log(e);
        }


        /// <summary>
        /// Обработчик события обработки сообщения журнала
        /// </summary>
        public void Log(LogEventArgs message)
        {
            // Routing by status: ToEventViewer goes only to the status bar, ToLogViewer goes only
            // to the list, and ToBothViewers goes to both.
            if (message.Status == LogMessageStatus.ToEventViewer ||
                message.Status == LogMessageStatus.ToBothViewers)
            {
                // Dispatcher.Invoke blocks the calling thread until the UI update has run at
                // Background priority.
                StatusBarLabel.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                {
                    StatusBarLabel.Text = message.Message;
                }));
            }

            if (message.Status == LogMessageStatus.ToBothViewers ||
                message.Status == LogMessageStatus.ToLogViewer)
            {
                LogListView.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                {
                    // Each entry holds the current local time, the source name and the text, e.g.
                    // "(time) source: message".
                    LogListView.Items.Add(string.Format("({0}) {1}: {2}", DateTime.Now, message.SourceName, message.Message));

                    // Проверка последнего добавленного значения
                    if (LogListView.Items.Count > 0)
                    {
                        // Прокрутить до последней строки журнала:
                        LogListView.ScrollIntoView(LogListView.Items[LogListView.Items.Count - 1]);
                    }

                    // Держать журнал меньше 100 строк:
                    if (LogListView.Items.Count > 100)
                    {
                        // Items are added one at a time, so once the count reaches 101 the oldest
                        // entry is dropped and the list keeps at most 100 lines.
                        LogListView.Items.RemoveAt(0);
                    }
                }));
            }

            // Every log message hides the progress bar, whatever its status. A later
            // RefreshProgressBarHandler call with a non-zero value shows it again.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
            {
                StatusProgressBar.Visibility = Visibility.Hidden;
            }));
        }



        /// <summary>
        /// Adds the current driver's name as the source. Before any driver has been resolved, it
        /// uses a localized "not defined" name.
        /// </summary>
        protected virtual void Log(LogMessageStatus status, LogMessageType type, string message)
        {
            var sourceName = deviceDriver == null ? Localization.IedIsNotDefined : deviceDriver.DeviceName;
            this.Log(new LogEventArgs(sourceName, status, type, message));
        }

        /// <summary>
        /// Makes the option matching the connected device current. Among that option's sub-options,
        /// it then selects the one whose device equals the device that was active before the
        /// switch. If several match, the last one wins; if no option matches, nothing changes.
        /// </summary>
        private void ChooseCorrectDevice(DeviceInformation deviceInformation)
        {
            // Taken before SetDeviceCurrentOption so the comparison below uses the device that was
            // active beforehand.
            var currentDevice = ConfiguratorSettings.DeviceMainOption.GetDevice();
            var foundDeviceOption = ConfiguratorSettings.FindDeviceMainOption(deviceInformation);

            if (foundDeviceOption != null)
            {
                ConfiguratorSettings.DevicesOptions.SetDeviceCurrentOption(foundDeviceOption);

                foreach (var foundDeviceSubOption in foundDeviceOption.Options)
                {
                    if (foundDeviceSubOption.GetDeviceMainOption().GetDevice() == currentDevice)
                    {
                        foundDeviceOption.SetDeviceCurrentOptionIndex(foundDeviceOption.Options.IndexOf(foundDeviceSubOption));
                    }
                }
            }
        }

        private bool IsChooseCorrectDevice(DeviceInformation deviceInformation)
        {
            // True only when the selected option accepts the connected firmware version.
            if (!ConfiguratorSettings.DeviceMainOption.DeviceEquals(deviceInformation.firmwareVersion)) return false;

            return true;
        }

        /// <summary>
        /// Reports a device that does not fit the selected option, shows the message in the version
        /// label and in both logs, then disconnects.
        /// </summary>
        private void UnCorrectDevice(DeviceInformation deviceInformation)
        {
            string message;
            // With no resolved driver, the message gives only the firmware version. Otherwise it
            // names both the selected option and the connected device.
            if (deviceDriver == null)
            {
                message = string.Format(Localization.IedIsNotIdentified, deviceInformation.firmwareVersion.ShortFormat);
            }
            else
            {
                message = string.Format(Localization.DisparitySelectedIedAndConnected, ConfiguratorSettings.DevicesOptions.SubName, deviceDriver.DeviceName);
            }
            VersionDeviceLabel.Text = message;

            Log(LogMessageStatus.ToBothViewers, LogMessageType.Error, message);

            ConfiguratorSettings.DeviceMainOption.Disconnect();
        }

        private void IdentificationDevice()
        {
            // The expander header is set to "not identified" first, so any failure below leaves
            // that header in place.
            try
            {
                // **********************************
                // Идентификация устройства... 
                // **********************************

                identificationExpander.Header = Localization.IedNotIdentified;

                // Summary string of version and serial number, used only in the log message below.
                var versionAndSerialNumber = deviceInformation.GetIdentificationInformation();

                try
                {
                    // Resolves the driver again from the firmware version, using the driver set by
                    // ReadSerialNumberHandler. If that driver is null, the call throws and the
                    // outer catch reports it.
                    deviceDriver = deviceDriver.InitDriver(deviceInformation.firmwareVersion);
                }
                catch (Exception exception)
                {
                    AppServices.Log.Write(exception);
                    MessageBox.Show(Localization.IedIsNotIdentifiedError + ".\r\n" +
                                    Localization.UpdateTheConfiguratorOrContactSupport + ".\r\n\r\n" +
                                    Localization.SerialNumber +": " + deviceInformation.serialNumber + "\r\n" +
                                    Localization.FirmwareVersion +": " + deviceInformation.firmwareVersion);
                    // Returns early, leaving every label as it was from the previous device.
                    return;
                }

                // Builds the display name. Example: with type name "T", modification "M" and
                // hardware version "3", the result is "TM (hw 3)". With no modification, the
                // driver's default name is used; with no hardware version, the suffix is left out.
                string deviceModificationName = deviceDriver.ModificationDefault;
                if (!string.IsNullOrEmpty(deviceInformation.GetModificationName()))
                {
                    deviceModificationName = deviceDriver.DeviceTypeName + deviceInformation.GetModificationName();
                }

                if (!string.IsNullOrEmpty(deviceInformation.GetHwVersion()))
                {
                    deviceModificationName = deviceModificationName + " (hw " + deviceInformation.GetHwVersion() + ")";
                }

                Log(LogMessageStatus.ToBothViewers, LogMessageType.Information, string.Format(Localization.IdentificationIed, versionAndSerialNumber));

                // Later progress values from the read are measured against the configuration
                // length.
                StatusProgressBar.Maximum = deviceInformation.GetConfigurationLength();

                identificationExpander.Header = deviceModificationName + " № " + deviceInformation.serialNumberString;

                deviceLabel.Text = deviceModificationName;
                serialNumberLabel.Text = deviceInformation.serialNumberString;

                // Читаем версию устройства
                firmwareLabel.Text = deviceInformation.firmwareVersion.ShortFormat;

                // Читаем версию железа
                hardwareLabel.Text = deviceInformation.GetHardwareVersion();

                // Up to four extra name/value pairs are shown. All eight labels are cleared first
                // so values from a previous device do not remain. A null list shows nothing, and
                // entries after the fourth are ignored.
                var addInfos = deviceInformation.GetAdditionalProperties();

                // Дополнительная информация
                addInfo1NameLabel.Text = null;
                addInfo1PropertyLabel.Text = null;
                addInfo2NameLabel.Text = null;
                addInfo2PropertyLabel.Text = null;
                addInfo3NameLabel.Text = null;
                addInfo3PropertyLabel.Text = null;
                addInfo4NameLabel.Text = null;
                addInfo4PropertyLabel.Text = null;

                if ((addInfos?.Count ?? 0) > 0)
                {
                    addInfo1NameLabel.Text = addInfos[0].name;
                    addInfo1PropertyLabel.Text = addInfos[0].value;
                }

                if ((addInfos?.Count ?? 0) > 1)
                {
                    addInfo2NameLabel.Text = addInfos[1].name;
                    addInfo2PropertyLabel.Text = addInfos[1].value;
                }

                if ((addInfos?.Count ?? 0) > 2)
                {
                    addInfo3NameLabel.Text = addInfos[2].name;
                    addInfo3PropertyLabel.Text = addInfos[2].value;
                }

                if ((addInfos?.Count ?? 0) > 3)
                {
                    addInfo4NameLabel.Text = addInfos[3].name;
                    addInfo4PropertyLabel.Text = addInfos[3].value;
                }
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
                MessageBox.Show(Localization.IedIsNotIdentifiedNeedUpdateVersionOfTheConfigurator);
            }
        }


        /// <summary>
        /// Selects the tree entry for the identified device. It does nothing when the selected
        /// entry already has this serial number.
        /// </summary>
        private void SelectedCurrentDevice()
        {
            List<DeviceViewModel> foundDevicesList;

            if (ConfiguratorSettings.SelectedDeviceViewModel?.deviceInformation.serialNumber == deviceInformation.serialNumber) return;

            // For id_device 26, the entry to select is the GT view model nested in an id_device 3
            // ENCS view model with the same serial number. V1-type parents are searched first, and
            // V2-type parents only when no V1 parent matched.
            if (deviceInformation.firmwareVersion.id_device == 26u)
            {
                var deviceViewModels = ConfiguratorSettings.ListDeviceViewModel
                    .Where(x => x.deviceInformation.serialNumber == deviceInformation.serialNumber)
                    .Where(x => x.deviceInfo.version.id_device == 3u).ToList();

                foundDevicesList = deviceViewModels
                    .Where(d => DevicesHelper.IsEncs3mV1Type(d.deviceInfo.version.ver_microprogramms))
                    .Select<DeviceViewModel, DeviceViewModel>(x => ((Encs3mViewModel)x).encsGTViewModel).ToList();

                if (foundDevicesList.Count == 0)
                {
                    foundDevicesList = deviceViewModels
                        .Where(d => DevicesHelper.IsEncs3mV2Type(d.deviceInfo.version.ver_microprogramms))
                        .Select<DeviceViewModel, DeviceViewModel>(x => ((Encs3mV2ViewModel)x).encsGTViewModel).ToList();
                }
            }
            else
            {
                // For any other device, it matches on serial number and on the same id_device.
                foundDevicesList = ConfiguratorSettings.ListDeviceViewModel.Where(x => x.deviceInformation.serialNumber == deviceInformation.serialNumber)
                .Where(x => x.deviceInfo.version.id_device == deviceInformation.firmwareVersion.id_device).ToList();
            }
            

            if (foundDevicesList.Count > 0)
            {
                // Picks the first match, and only re-selects it if it is not already the selected
                // item.
                if (ConfiguratorSettings.SelectedDeviceViewModel != foundDevicesList.First())
                {
                    ConfiguratorSettings.SelectTreeViewItem(foundDevicesList.First());
                }
            }
        }

        #region Handler

        /// <summary>
        /// Entry point after a driver reads identification data. Everything runs on the UI thread
        /// so the configurator model and labels can be changed directly.
        /// </summary>
        public void ReadSerialNumberHandler(ObjectEventArgs deviceInfo)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
            {
                bool isChooseCorrectDevice = false;

                deviceInformation = (DeviceInformation) deviceInfo.Object;
                // The driver is resolved here from firmware version and device id, before any
                // check, so the log source and mismatch messages can name the device.
                deviceDriver =
                    DevicesHelper.InitDriver(new DeviceInfo(deviceInformation.firmwareVersion, deviceInformation.deviceId));

                // If the selected option rejects this firmware, it tries to switch to a matching
                // option. The flag records that a switch was attempted.
                if (!IsChooseCorrectDevice(deviceInformation))
                {
                    isChooseCorrectDevice = true;
                    ChooseCorrectDevice(deviceInformation);
                }

                // Checked again after the possible switch. If it still does not match, the device
                // is reported and disconnected, and nothing is identified.
                if (!IsChooseCorrectDevice(deviceInformation))
                {
                    UnCorrectDevice(deviceInformation);

                    ConfiguratorSettings.DeviceMainOption.Disconnect();
                    return;
                }
                else
                {
                    // After a switch, the serial number is read again through the newly selected
                    // option instead of identifying now, so identification happens in a later call
                    // to this handler.
                    if (isChooseCorrectDevice)
                    {
                        ConfiguratorSettings.DeviceMainOption.ReadSerialNumber();
                    }
                    else
                    {
                        IdentificationDevice();
                        // The tree selection is left alone while the option is running a
                        // write-settings command.
                        if (!ConfiguratorSettings.DeviceMainOption.IsWriteSettingsCommand())
                        {
                            SelectedCurrentDevice();
                        }

                        // Lets the option carry on with its operation once identification has
                        // finished.
                        ConfiguratorSettings.DeviceMainOption.Continue();
                    }
                }
            }));
        }

        /// <summary>
        /// Событие считывания настроек
        /// </summary>
        public void ReadSettingsHandler(ObjectEventArgs binary)
        {
            // Settings that arrive before any driver has been resolved are dropped.
            if (deviceDriver == null) return;

            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
            {
                // The resolved driver parses the raw bytes into its own model type, which is then
                // tagged with the identification data.
                DeviceModel deviceModel = deviceDriver.GetDeviceModel((byte[])binary.Object);
                deviceModel.SetDeviceInformation(deviceInformation);
                // Looks for an entry that already exists with the same id_device and serial
                // number.
                var sameDevice = ConfiguratorSettings.FoundDevice(deviceInformation.firmwareVersion.id_device, deviceInformation.serialNumber);

                DeviceViewModel deviceViewModel = null;

                if (sameDevice != null)
                {
                    // OK builds the view model from the existing entry so it can be replaced.
                    // Cancel discards the whole read.
                    var result = MessageBox.Show(Localization.IedWithThisSerialNumberAlreadyAddedItWillBeReplaced, Localization.Attention, MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        deviceViewModel = deviceDriver.GetDeviceViewModel(sameDevice, deviceModel);
                    }
                    else
                    {
                        return;
                    }
                }

                if (deviceViewModel == null)
                {
                    deviceViewModel = deviceDriver.GetDeviceViewModel(deviceModel);
                }              

                // Same naming rule as IdentificationDevice, but without the hardware suffix.
                deviceViewModel.Modification = string.IsNullOrEmpty(deviceInformation.GetModificationName()) ? deviceViewModel.ModificationDefault : deviceDriver.DeviceTypeName + deviceInformation.GetModificationName();
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                {
                    // id_device 26 data is not added as its own entry; it is attached to ENCS
                    // devices instead.
                    if (deviceViewModel.deviceInfo.version.id_device == 26u)
                    {
                        ReadSettingsGtModule(deviceViewModel);
                    }
                    else
                    {
                        ConfiguratorSettings.AddDevice(deviceViewModel);
                    }
                }));     
            }));
        }

        /// <summary>
        /// Attaches a GT module view model to every id_device 3 ENCS entry with the same serial
        /// number, as long as its firmware is V1-type or V2-type, then selects the module.
        /// </summary>
        public void ReadSettingsGtModule(DeviceViewModel viewModel)
        {
            var encs3Devices = ConfiguratorSettings.ListDeviceViewModel
                .Where(x => x.deviceInformation.serialNumber == viewModel.deviceInformation.serialNumber)
                .Where(x => x.deviceInfo.version.id_device == 3u);

            // If no ENCS entry with this serial has been read yet, a default V32 ENCS view model
            // is created to hold the module.
            if (encs3Devices.Count() > 0)
            {
                foreach (var encs3Device in encs3Devices)
                {
                    if (DevicesHelper.IsEncs3mV1Type(encs3Device.deviceInfo.version.ver_microprogramms))
                    {
                        ((Encs3mViewModel)encs3Device).AddModuleGT((EncsGTViewModel)viewModel);
                    }

                    if (DevicesHelper.IsEncs3mV2Type(encs3Device.deviceInfo.version.ver_microprogramms))
                    {
                        ((Encs3mV2ViewModel)encs3Device).AddModuleGT((EncsGTViewModel)viewModel);
                    }
                }

                if (ConfiguratorSettings.SelectedDeviceViewModel != viewModel)
                {
                    ConfiguratorSettings.SelectTreeViewItem(viewModel);
                }
            }
            else
            {
                // Устройство ЭНЦС не считано
                Encs3mV3Driver driver = Encs3mV3Driver.GetDriver(Encs3mV2Version.V32);
                var parser = driver.CreateSettingsParser();
                Encs3mV2ViewModel encsViewModel = (Encs3mV2ViewModel)driver.GetDefaultDeviceViewModel();
                encsViewModel.ConfiguratorSettings = ConfiguratorSettings;
                // The placeholder ENCS takes the module's serial number, so a later
                // SelectedCurrentDevice or ReadSettingsGtModule call can find it by serial.
                encsViewModel.deviceInformation.serialNumber = viewModel.deviceInformation.serialNumber;
                encsViewModel.AddModuleGT((EncsGTViewModel)viewModel);
                // The placeholder is added to the configurator, and the GT module itself is then
                // selected.
                ConfiguratorSettings.AddDevice(encsViewModel);

                if (ConfiguratorSettings.SelectedDeviceViewModel != viewModel)
                {
                    ConfiguratorSettings.SelectTreeViewItem(viewModel);
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread. A value of 0 hides the bar, and any other value shows it and
        /// sets its position. Convert.ToUInt32 throws for negative or non-numeric values.
        /// </summary>
        public void RefreshProgressBarHandlerDispatcher(ObjectEventArgs address)
        {
            if (Convert.ToUInt32(address.Object) == 0)
            {
                StatusProgressBar.Visibility = Visibility.Hidden;
            }
            else
            {
                StatusProgressBar.Visibility = Visibility.Visible;
            }

            StatusProgressBar.Value = Convert.ToUInt32(address.Object);
        }

        /// <summary>
        /// Moves a progress update from the driver's event onto the UI thread.
        /// </summary>
        public void RefreshProgressBarHandler(ObjectEventArgs address)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
            {
                RefreshProgressBarHandlerDispatcher(address);
            }));
        }

        /// <summary>
        /// Sets the lower bound of the progress range on the UI thread.
        /// </summary>
        public void InitMinProgressBarHandler(ObjectEventArgs address)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
            {
                StatusProgressBar.Minimum = Convert.ToUInt32(address.Object);
            }));
        }

        /// <summary>
        /// Sets the upper bound on the UI thread. This replaces the maximum that
        /// IdentificationDevice set from the configuration length.
        /// </summary>
        public void InitMaxProgressBarHandler(ObjectEventArgs address)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
            {
                StatusProgressBar.Maximum = Convert.ToUInt32(address.Object);
            }));
        }
        #endregion

        /// <summary>
        /// обработчик события ctrl+c в окне "вывода обобщенных сообщений"
        /// </summary>
        private void CtrlCCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            //копирование в буфер выделенных полей в окне "вывода обобщенных сообщений"
            var listView = (ListView) sender;
            // Builds one line per selected log entry, using its text, and puts the result on the
            // clipboard.
            var selectedItems = listView.SelectedItems;
            var builder = new StringBuilder();
            foreach (var selectedItem in selectedItems)
            {
                builder.AppendLine(selectedItem.ToString());
            }

            Clipboard.SetText(builder.ToString());
        }

        /// <summary>
        /// обработчик разрешения события ctrl+c в окне "вывода обобщенных сообщений"
        /// </summary>
        private void CtrlCCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            //обработка разрешения события для элемента ListView "вывода обобщенных сообщений" 
            e.CanExecute = true;
        }
    }
}

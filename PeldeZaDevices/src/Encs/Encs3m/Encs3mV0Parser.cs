/*
 * Converts an Encs3m device configuration in both directions between its model and the view model
 * the configurator edits. Parse with a model copies every section into the view model, in an order
 * where later steps read what earlier ones built, and then rebuilds the menu tree when reCreate is
 * set. Parse with an initializer starts from the model that Init returns and overwrites its
 * sections from the view model. Both directions share the inherited _model, _viewModel and
 * reCreate members. When reCreate is false, loading updates existing view-model items by index
 * instead of replacing the collections, so those items must already exist.
 */
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3m
{
    /// <summary>
    /// Every converter is virtual, so a version-specific subclass can replace one section's mapping
    /// while keeping this call order.
    /// </summary>
    public class Encs3mV0Parser : Encs3mParser
    {
        /// <summary>
        /// The converters read the _model and _viewModel fields rather than their parameters, so
        /// both fields are assigned before ModelToVModel runs.
        /// </summary>
        public override Encs3mViewModel Parse(Encs3mViewModel viewModel, Encs3mModel model)
        {
            _model = model;
            _viewModel = viewModel;

            ModelToVModel(_viewModel);

            // The menu tree is rebuilt only for a fresh load. An in-place refresh keeps the
            // existing nodes, which point at view-model objects that were updated rather than
            // replaced.
            if (reCreate)
                CreateNodes();

            return _viewModel;
        }

        /// <summary>
        /// The model comes from the initializer, so any model field that no VModelToModel step
        /// writes keeps the value Init gave it.
        /// </summary>
        public override Encs3mModel Parse(Encs3mViewModel viewModel, Encs3mInitializer initializer)
        {
            _viewModel = viewModel;
            // Init must return a model whose nb_name_lan already has at least two slots, because
            // VModelToModelNetBios writes into it by index.
            _model = initializer.Init();

            VModelToModel(_viewModel);

            return _model;
        }

        #region ====Преобразователи Модель->ВидМодель====

        /// <summary>
        /// Конвертация Model в ViewModel: добавление в ViewModel данных по Model
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void ModelToVModel(Encs3mViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelIec104();
            // Channels run after the UART step because the serial channels bind to entries of
            // AsyncChannels, which that step builds.
            ModelToVModelChannels();
            ModelToVModelClients();
            // Devices run before addressing, which walks ListDevices to hand out the flat TC and
            // TI tables. Devices also run after channels, whose names and interfaces addressing
            // copies.
            ModelToVModelDevices();
            ModelToVModelAddressing();
        }

        /// <summary>
        /// Конвертация ViewModel в Model: добавление в Model данных по ViewModel
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void VModelToModel(Encs3mViewModel viewModel)
        {
            // Each step builds or overwrites its own part of _model. Only VModelToModelNetBios
            // writes into a list that must already exist in the initialized model.
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelNetBios();
            VModelToModelIec104();
            // This step is empty here, so the initializer's values for it are kept.
            VModelToModelTuWaitRingModem();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelAddressing();
        }

        /// <summary>
        /// Загрузка информации об устройстве
        /// </summary>
        public virtual void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            // The driver is looked up by casting the firmware version number to Encs3mVersion, and
            // its DeviceName is shown.
            _viewModel.DeviceName = Encs3mDriver.GetDriver((Encs3mVersion)_model.deviceInfo.version.ver_proshivka).DeviceName;
            // For example, firmware version 3 is shown as "(v3)".
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);

            // When the model has no stored information block, one is built from the firmware
            // version, the serial number and the DeviceID in deviceInfo.
            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new Encs3mInformation(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;                

                // A zero DeviceID is replaced with a fixed non-zero constant, so the information
                // block never carries an ID of 0.
                if (_viewModel.deviceInformation.deviceId == 0)
                    _viewModel.deviceInformation.deviceId = 0x32f4ec3f;
            }              
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }

            _viewModel.UpdateDeviceVersion();
        }

        /// <summary>
        /// Загрузка общих настроек
        /// </summary>
        public virtual void ModelToVModelCommon()
        {
            // Without reCreate the existing Common object is updated in place.
            if (reCreate)
                _viewModel.Common = new ViewModel.Common();

            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            // The raw select_GPS_104 byte is cast straight to the enum.
            // VModelToModelGlobalEnableDisableTime casts it back.
            _viewModel.Common.TimeSource = (TimeSourceEnum)_model.EnableDisable.select_GPS_104;
            _viewModel.Common.common_ask_time = _model.common_ask_time;
        }

        /// <summary>
        /// Загрузка настроек сети
        /// </summary>
        public virtual void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
        }

        /// <summary>
        /// Загрузка IP-адресов ethernet-интерфейсов
        /// </summary>
        public virtual void ModelToVModelMyIP()
        {
            // On refresh the LAN list is reused, so it must already hold at least as many entries
            // as _model.MyIP, or the index below fails.
            if (reCreate)
                _viewModel.NetWorkLans = new NetWorkLans();

            // Each address in the model's MyIP list gets one LAN entry, named from 1, so index 0
            // becomes LAN-1.
            for (var i = 0; i < _model.MyIP.Count; i++)
            {
                var lan = new NetWorkLan(_viewModel.NetWorkLans);

                // The new lan created above is discarded in this case, and the existing i-th entry
                // is updated instead.
                if (!reCreate)
                    lan = _viewModel.NetWorkLans.ListNetWorkLans[i];

                lan.Name = string.Format("LAN-{0}", (i + 1));
                lan.MyIP = new IpAddress2();
                lan.MyIP.IPstring = _model.MyIP[i].IPstring;
                // nb_name_lan is read at the same index, so it needs at least MyIP.Count entries.
                lan.NetBiosName = _model.nb_name_lan[i];
                // Index 0 reads the ...1 flags and every other index reads the ...2 flags, so any
                // LAN after the second would share the second LAN's flags.
                lan.EnableNetBiosName = i == 0 ? _model.EnableDisable.IP_ENABLE_NBNS1 : _model.EnableDisable.IP_ENABLE_NBNS2;
                lan.DefaultNetBiosName = i == 0 ? _model.EnableDisable.IP_DEFAULT_NAME1 : _model.EnableDisable.IP_DEFAULT_NAME2;
                lan.EnableDHCP = i == 0 ? _model.EnableDisable.IP_ENABLE_DHCP1 : _model.EnableDisable.IP_ENABLE_DHCP2;

                if (reCreate)
                    _viewModel.NetWorkLans.ListNetWorkLans.Add(lan);
            }
        }

        /// <summary>
        /// Загрузка Uart-настроек портов
        /// </summary>
        public virtual void ModelToVModelUarts()
        {
            // Model UARTs 0–5 become RS-485 ports in AsyncPorts. Index 6 and above become RS-232
            // ports in AsyncChannels at position i - 6.
            if (reCreate)
            {
                _viewModel.AsyncPorts = new ObservableCollection<AsyncPort>();
                _viewModel.AsyncChannels = new ObservableCollection<AsyncPort>();
            }

            for (var i = 0; i < _model.uart_roms.Count; i++)
            {
                var isRs485 = i < 6;
                var modelUart = _model.uart_roms[i];

                var port = new AsyncPort();

                if (!reCreate)
                {
                    if (isRs485)
                    {
                        // If the existing collection is too short, the fresh port is filled but
                        // never added, because adding happens only under reCreate.
                        if (i < _viewModel.AsyncPorts.Count)
                            port = _viewModel.AsyncPorts[i];
                    }
                    else
                    {
                        if (i - 6 < _viewModel.AsyncChannels.Count)
                            port = _viewModel.AsyncChannels[i - 6];
                    }
                }

                // The first eight UARTs get the full rate list and visible RS-485 delay and
                // receive-trigger fields. These are all six RS-485 ports and the first two RS-232
                // ports. Later ports get the shorter list.
                if (i < 8)
                {
                    VModelUartInitBaudrate(port);

                    port.RS485delayVisibly = Visibility.Visible;
                    port.RxTRGVisibly = Visibility.Visible;
                }
                else
                {
                    VModelUartInitBaudrateOther(port);
                }

                // Baudrate is set after the rate list, so the list is in place before the value is
                // applied.
                ModelToVModelUartBaudrate(port, modelUart);

                // parity_enable false gives None. Otherwise even_parity chooses Even (true) or Odd
                // (false).
                port.Parity = modelUart.option.parity_enable ? (modelUart.option.even_parity ? DeviceParityEnum.Even : DeviceParityEnum.Odd) : DeviceParityEnum.None;
                port.Synch = modelUart.option.send_synh_on_port;
                port.Rs485Delay = modelUart.RS485_delay;
                port.RxTrg = modelUart.RxTRG;

                if (isRs485)
                {
                    port.SynchVisibly = Visibility.Visible;
                    port.Name = string.Format("RS-485-{0}", (i + 1));
                }
                else
                {
                    // RS-232 names restart at 1, so model index 6 becomes RS-232-1.
                    port.Name = string.Format("RS-232-{0}", (i - 6 + 1));
                }

                if (reCreate)
                {
                    if (isRs485)
                        _viewModel.AsyncPorts.Add(port);
                    else
                        _viewModel.AsyncChannels.Add(port);
                }
            }
        }

        /// <summary>
        /// Инициализация массива скоростей ком-порта
        /// </summary>
        /// <param name="port">Ком-порт</param>
        public virtual void VModelUartInitBaudrate(AsyncPort port)
        {
            // This is the full rate list for the first eight UARTs. The UART stores each rate
            // divided by 100.
            port.BaudraeteArray = new uint[]
            {
                100, 200, 300, 600, 1200, 2400, 4800, 9600, 19200, 115200
            };
        }

        /// <summary>
        /// Инициализация массива скоростей ком-порта
        /// </summary>
        /// <param name="port">Ком-порт</param>
        public virtual void VModelUartInitBaudrateOther(AsyncPort port)
        {
            // This is the shorter rate list for UARTs from index 8 on.
            port.BaudraeteArray = new uint[]
            {
                2400, 4800, 9600, 19200, 115200
            };
        }

        /// <summary>
        /// Конвертация скорости общения по Uart-порту 
        /// </summary>
        /// <param name="port">Ком-порт</param>
        /// <param name="uart">Конвертируемый объект</param>
        public virtual void ModelToVModelUartBaudrate(AsyncPort port, TXR16L788_config uart)
        {
            // The model keeps the rate in hundreds of baud, so a stored 96 becomes 9600 and 1152
            // becomes 115200.
            port.Baudrate = uart.baudrate * 100;
        }

        /// <summary>
        /// Загрузка параметров протоколов 60870-5-104
        /// </summary>
        public virtual void ModelToVModelIec104()
        {
            // There are exactly two IEC 104 entries: index 0 for Ethernet and index 1 for the GPRS
            // module. VModelToModelIec104 reads them back by these indices. On refresh both must
            // already exist.
            if (reCreate)
                _viewModel.Channels104Settings = new ObservableCollection<Iec104Settings>();

            var set = new Iec104Settings();
            if (!reCreate)
                set = _viewModel.Channels104Settings[0];

            set.Name = "Ethernet";
            // k, w and T1–T3 map one to one onto the named properties. The GPRS block below does
            // the same from global_104gprs.
            set.UnackedFrameLimit = _model.global_104eth.k;
            set.AckThreshold = _model.global_104eth.w;
            set.SendTimeout = _model.global_104eth.T1;
            set.AckTimeout = _model.global_104eth.T2;
            set.IdleTestTimeout = _model.global_104eth.T3;

            if (reCreate)
                _viewModel.Channels104Settings.Add(set);

            set = new Iec104Settings();
            if (!reCreate)
                set = _viewModel.Channels104Settings[1];

            set.Name = Localization.GprsGtModule;
            set.UnackedFrameLimit = _model.global_104gprs.k;
            set.AckThreshold = _model.global_104gprs.w;
            set.SendTimeout = _model.global_104gprs.T1;
            set.AckTimeout = _model.global_104gprs.T2;
            set.IdleTestTimeout = _model.global_104gprs.T3;

            if (reCreate)
                _viewModel.Channels104Settings.Add(set);
        }

        /// <summary>
        /// Загрузка настроек каналов
        /// </summary>
        public virtual void ModelToVModelChannels()
        {
            if (reCreate)
                _viewModel.Channels = new ObservableCollection<Channel>();

            // The loop runs over channel_number channels, so _model.head_chanels must hold at
            // least that many entries.
            for (var i = 0; i < Encs3mConstants.channel_number; i++)
            {
                var channel = new Channel(_viewModel);

                // On refresh an existing channel is reused when one exists at this index.
                // Otherwise the new channel is filled but not added.
                if (!reCreate)
                    if (i < _viewModel.Channels.Count)
                        channel = _viewModel.Channels[i];

                channel.Name = string.Format("{0}-{1}", Localization.Channel, i + 1);

                // The first channelRS232_number channels are serial. Each is bound to the RS-232
                // port with the same index, so AsyncChannels must be at least that long.
                if (i < Encs3mConstants.channelRS232_number)
                {
                    channel.InterfaceName = string.Format("RS-232-{0}", i + 1);
                    channel.PortSettings = _viewModel.AsyncChannels[i];
                    channel.blockDataStructureVisibility = Visibility.Visible;
                    channel.Color = System.Windows.Media.Colors.LightGreen;
                    channel.PortVisibility = Visibility.Visible;
                }
                else
                {
                    // Socket numbering subtracts 4 from the index, so channel index 4 becomes
                    // Socket-1, index 5 becomes Socket-2, and so on.
                    channel.InterfaceName = string.Format("Socket-{0}", i - 4 + 1);

                    channel.IpVisibility = Visibility.Visible;
                }

                // Only a fresh channel gets a new IP object. A reused channel must already hold
                // one, or the next line fails.
                if (reCreate)
                    channel.IP = new IpAddress2();
                channel.IP.IPstring = _model.head_chanels[i].IP.IPstring;
                channel.PortNumber = _model.head_chanels[i].port;
                channel.Address = _model.head_chanels[i].chanel_address;

                channel.EnableTU = _model.head_chanels[i].enable.enable_TU;
                channel.EnableProgramming = _model.head_chanels[i].enable.enable_programming;
                channel.EnableSynhTime = _model.head_chanels[i].enable.enable_synh_time;
                channel.EnableSverhadaptive = _model.head_chanels[i].enable.enable_sverhadaptive;
                channel.OverwriteDefaultPort = _model.head_chanels[i].enable.overwrite_default_port;

                // SocketState and SelectEthPort are plain casts of the stored bytes. The Ethernet
                // and interface writers cast them back to byte.
                channel.SocketState = (SocketStateEnum)_model.head_chanels[i].enable.active_socket;

                channel.NetworkTimeEnabled = _model.head_chanels[i].enable.NT;
                channel.InvertValue = _model.head_chanels[i].enable.IV;
                channel.SelectEthPort = (EthernetPortEnum)_model.head_chanels[i].enable.Select_eth_port;
                channel.DisableBackgroundTI = _model.head_chanels[i].enable.Disable_background_TI;
                channel.DisableBackgroundTC = _model.head_chanels[i].enable.Disable_background_TC;
                channel.EnableCompressTxAlgoritm = _model.head_chanels[i].enable.Enable_compress_tx_algoritm;

                // The select121 flag becomes 0 or 1 and is then cast to BlockDataStructure.
                // VModelToModelChannelIec101 writes the reverse.
                channel.blockDataStructure = (BlockDataStructure)(System.Convert.ToByte(_model.head_chanels[i].enable.select121));

                channel.StartAdressTC = _model.head_chanels[i].start_adress_TC;
                channel.StartAdressTI = _model.head_chanels[i].start_adress_TI;

                if (reCreate)
                    _viewModel.Channels.Add(channel);
            }
        }

        /// <summary>
        /// Загрузка параметров Ethernet-клиентов
        /// </summary>
        public virtual void ModelToVModelClients()
        {
            // Only the ephemeral port range is carried between model and view model here.
            if (reCreate)
                _viewModel.ClientsSettings = new ClientsSettings();

            _viewModel.ClientsSettings.EPHEMERAL_PORT_START = _model.EPHEMERAL_PORT_START;
            _viewModel.ClientsSettings.EPHEMERAL_PORT_END = _model.EPHEMERAL_PORT_END;
        }       

        /// <summary>
        /// Конвертация Модели заголовка устройства Модель->ВидМодель
        /// </summary>
        /// <param name="device"></param>
        /// <param name="heading_device"></param>
        public virtual void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {
            // The model port is 1-based, and values 0 and 1 both map to view port 0. For example,
            // 3 becomes 2. The writer adds 1 back, so a stored 0 returns as 1.
            device.Port = (byte)(heading_device.port.port > 1 ? (heading_device.port.port - 1) : 0);
            device.disable_opros = heading_device.port.disable_opros;
            device.enable101 = heading_device.port.enable101;
            device.blockDataStructure = (BlockDataStructure)heading_device.port.blockDataStructure;
            // The stored timeout is doubled for display and capped. For example, raw 5 shows as
            // 10, and any raw value of 16 or more shows as 30. The writer halves it, so an odd 11
            // is saved as 5.
            device.timeout_after_receive = (byte)(heading_device.port.timeout_after_receive < 16 ? heading_device.port.timeout_after_receive * 2 : 30);

            device.address_device = heading_device.address_device;
            // name_device is a 1-based index into the main devices loaded so far. For example, a
            // main device saved at position 0 with name_device 1 is checked while ListDevices is
            // empty, so 1 > 0 gives null. A later device with name_device 1 resolves to
            // ListDevices[0].
            if (heading_device.name_device == 0 || (heading_device.name_device > _viewModel.Devices.ListDevices.Count))
                device.ReserveDevice = null;
            else
                device.ReserveDevice = _viewModel.Devices.ListDevices[heading_device.name_device - 1];

            device.num_TC_withoutEvent = heading_device.num_TC;
            device.num_TI_withoutEvent = heading_device.num_TI;
            device.num_TU_withoutEvent = heading_device.num_TU;

            device.TC_start_adr = heading_device.TC_start_adr;
            device.TI_start_adr = heading_device.TI_start_adr;
            device.TU_start_adr = heading_device.TU_start_adr;

            // The device gets its own new IP object carrying the address string from the heading.
            device.IP = new IpAddress2();
            device.IP.IPstring = heading_device.IP.IPstring;
        }

        /// <summary>
        /// Конвертация Модели заголовков устройств Модель->ВидМодель
        /// </summary>
        public virtual void ModelToVModelDevices()
        {
            // Even without reCreate, both device lists are cleared and every Device is new,
            // because devices are rebuilt rather than matched.
            if (reCreate)
                _viewModel.Devices = new ViewModel.Devices(_viewModel);
            else
            {
                _viewModel.Devices.ListDevices.Clear();
                _viewModel.Devices.ListReserveDevices.Clear();
            }

            for (var i = 0; i < _model.heading_devices.Count; i++)
            {
                var device = new Device(_viewModel);

                ModelToVModelDeviceMain(device, _model.heading_devices[i]);

                // A device whose reserve link resolved to an earlier main device is treated as
                // that device's reserve. Every other device is a main device.
                if (device.ReserveDevice == null || device.ReserveDevice == device)
                    _viewModel.Devices.ListDevices.Add(device);
                else
                    _viewModel.Devices.ListReserveDevices.Add(device);
            }
        }

        /// <summary>
        /// Конвертация Модели адресации Модель->ВидМодель
        /// </summary>
        public virtual void ModelToVModelAddressing()
        {
            // These counters run across all devices, so each device takes the next slice of the
            // flat TC and TI tables in ListDevices order.
            int iTi = 0, iTc = 0, iTu = 0;

            if (reCreate)
                _viewModel.ChannelsAdressing = new ChannelsAdressing();
            else
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();

            // The channel name and interface lists are refilled from Channels on every load, so
            // they stay in channel index order.
            _viewModel.ChannelsAdressing.ListChannelName.Clear();
            _viewModel.Channels.Select(c => c.Name).ForEach(n => _viewModel.ChannelsAdressing.ListChannelName.Add(n));

            _viewModel.ChannelsAdressing.ListChannelInterfaceName.Clear();
            _viewModel.Channels.Select(c => c.InterfaceName).ForEach(n => _viewModel.ChannelsAdressing.ListChannelInterfaceName.Add(n));

            // NotCheckAddresses stays true while parameters are added. It is reset before a single
            // CheckAllAddressing pass at the end.
            _viewModel.ChannelsAdressing.NotCheckAddresses = true;

            // Only main devices get parameters. For example, if device A has num_TC 3 and device B
            // has num_TC 2, A takes table entries 0–2 and B takes entries 3–4.
            for (var iDevice = 0; iDevice < _viewModel.Devices.ListDevices.Count; iDevice++)
            {
                for (var iTc2 = 0; iTc2 < _viewModel.Devices.ListDevices[iDevice].num_TC; iTc2++)
                {
                    var parameter = new ParameterAddress(_viewModel, _viewModel.Devices.ListDevices[iDevice],
                                                            ParameterTypeEnum.Ts);

                    // The table must hold at least as many entries as the sum of num_TC over the
                    // main devices, or this index fails.
                    parameter.AddressRtu = _model.convert_table_TC.convert_adress_mask[iTc].adress;

                    // Bit i of the stored mask enables channel i. For example, mask 5 (binary 101)
                    // enables channels 0 and 2.
                    for (var i = 0; i < _viewModel.Channels.Count; i++)
                    {
                        if (i < _viewModel.Channels.Count)
                            parameter.ChannelAddresses.Add(new ChannelAddress(parameter, _viewModel.Channels[i],
                                                                                ParameterTypeEnum.Ts,
                                                                                System.Convert.ToBoolean(
                                                                                    (_model.convert_table_TC.
                                                                                        convert_adress_mask[
                                                                                            iTc].mask >> i) & 1)));
                    }

                    _viewModel.ChannelsAdressing.ParametersAdressing.Add(parameter);
                    iTc++;
                }
            }

            // TI parameters follow the same running-index and mask layout, read from
            // convert_table_TI.
            for (var iDevice = 0; iDevice < _viewModel.Devices.ListDevices.Count; iDevice++)
            {
                for (var iTi2 = 0; iTi2 < _viewModel.Devices.ListDevices[iDevice].num_TI; iTi2++)
                {
                    var parameter = new ParameterAddress(_viewModel, _viewModel.Devices.ListDevices[iDevice],
                                                            ParameterTypeEnum.Ti);

                    parameter.AddressRtu = _model.convert_table_TI.convert_adress_mask[iTi].adress;

                    for (var i = 0; i < _viewModel.Channels.Count; i++)
                    {
                        parameter.ChannelAddresses.Add(new ChannelAddress(parameter, _viewModel.Channels[i],
                                                                            ParameterTypeEnum.Ti,
                                                                            System.Convert.ToBoolean(
                                                                                (_model.convert_table_TI.
                                                                                    convert_adress_mask[iTi].
                                                                                    mask >> i) & 1)));
                    }

                    _viewModel.ChannelsAdressing.ParametersAdressing.Add(parameter);
                    iTi++;
                }
            }

            for (var iDevice = 0; iDevice < _viewModel.Devices.ListDevices.Count; iDevice++)
            {
                for (var iTu2 = 0; iTu2 < _viewModel.Devices.ListDevices[iDevice].num_TU; iTu2++)
                {
                    var parameter = new ParameterAddress(_viewModel, _viewModel.Devices.ListDevices[iDevice],
                                                            ParameterTypeEnum.Tu);

                    // TU addresses are computed rather than read from a table: (device index + 1)
                    // × 256 + TU index. For example, the second device's third TU gets 2×256+2 =
                    // 514.
                    parameter.AddressRtu = (ushort)((((iDevice + 1) * 256) + iTu2) & 0xFFFF);

                    // Every TU parameter starts enabled on every channel, because no TU mask table
                    // is saved.
                    for (var i = 0; i < _viewModel.Channels.Count; i++)
                        parameter.ChannelAddresses.Add(new ChannelAddress(parameter, _viewModel.Channels[i],
                                                                            ParameterTypeEnum.Tu, true));

                    _viewModel.ChannelsAdressing.ParametersAdressing.Add(parameter);
                    iTu++;
                }
            }

            // Checking is switched back on here so that the single CheckAllAddressing call sees
            // the complete list.
            _viewModel.ChannelsAdressing.NotCheckAddresses = false;
            _viewModel.ChannelsAdressing.CheckAllAddressing();
        }

        #endregion

        #region ====Преобразователи ВидМодель->Модель====

        /// <summary>
        /// Окончательное сохранение версии в поле Model
        /// </summary>
        public virtual void VModelToModelVersion()
        {
            // deviceInfo is taken from the view model first, and then its version and DeviceID are
            // overwritten from deviceInformation.
            _model.deviceInfo = _viewModel.deviceInfo;
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;
            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }

        /// <summary>
        /// Запись IP-адресов ethernet-интерфейсов
        /// </summary>
        public virtual void VModelToModelMyIP()
        {
            // MyIP always gets MyIP_count entries. A missing LAN leaves a default IpAddress2 in
            // its slot.
            _model.MyIP = new System.Collections.Generic.List<IpAddress2>();

            for (var i = 0; i < Encs3mConstants.MyIP_count; i++)
            {
                var adress = new IpAddress2();

                if (_viewModel.NetWorkLans.ListNetWorkLans.Count > i)
                    adress.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].MyIP.IPstring;

                _model.MyIP.Add(adress);
            }
        }

        /// <summary>
        /// Запись глобальных параметров времени ВидМодель->Модель
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableTime()
        {
            // This mirrors the cast in ModelToVModelCommon.
            _model.EnableDisable.select_GPS_104 = (byte)_viewModel.Common.TimeSource;
        }

        /// <summary>
        /// Запись глобальных параметров Ethernet-портов ВидМодель->Модель
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableMain()
        {
            // Both passes index ListNetWorkLans directly, so it must hold at least two LANs. LAN 0
            // feeds the ...1 flags and LAN 1 the ...2 flags.
            for (var i = 0; i < 2; i++)
            {
                if (i == 0)
                    _model.EnableDisable.IP_ENABLE_NBNS1 = _viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName;
                else if (i == 1)
                    _model.EnableDisable.IP_ENABLE_NBNS2 = _viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName;

                if (i == 0)
                    _model.EnableDisable.IP_DEFAULT_NAME1 = _viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName;
                else if (i == 1)
                    _model.EnableDisable.IP_DEFAULT_NAME2 = _viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName;

                if (i == 0)
                    _model.EnableDisable.IP_ENABLE_DHCP1 = _viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP;
                else if (i == 1)
                    _model.EnableDisable.IP_ENABLE_DHCP2 = _viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP;
            }
        }

        /// <summary>
        /// Запись глобальных параметров ВидМодель->Модель
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisable()
        {
            // A fresh flag block is created first, so any flag that neither helper sets keeps its
            // default value.
            _model.EnableDisable = new TGlobalEnableDisable();

            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableMain();
        }

        /// <summary>
        /// Запись пароля
        /// </summary>
        public virtual void VModelToModelPassword()
        {
            _model.password = _viewModel.Common.Password;
        }

        /// <summary>
        /// Запись информационной строки
        /// </summary>
        public virtual void VModelToModelInfoString()
        {
            _model.info_string = _viewModel.Common.Info;
        }

        /// <summary>
        /// Запись префиксов имён и имён NetBios
        /// </summary>
        public virtual void VModelToModelNetBios()
        {
            // Two NetBIOS names are always written. A missing LAN gets a fallback name built from
            // its 0-based index, for example ENCS3M_LAN1 for the second slot.
            for (var i = 0; i < 2; i++)
            {
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                    _model.nb_name_lan[i] = _viewModel.NetWorkLans.ListNetWorkLans[i].NetBiosName;
                else
                    _model.nb_name_lan[i] = string.Format("ENCS3M_LAN{0}", i);
            }
        }

        /// <summary>
        /// Запись параметров протоколов 60870-5-104
        /// </summary>
        public virtual void VModelToModelIec104()
        {
            // Index 0 becomes the Ethernet block and index 1 the GPRS block, matching how
            // ModelToVModelIec104 built the list.
            _model.global_104eth = new Global104Settings();
            _model.global_104eth.k = _viewModel.Channels104Settings[0].UnackedFrameLimit;
            _model.global_104eth.w = _viewModel.Channels104Settings[0].AckThreshold;
            _model.global_104eth.T1 = _viewModel.Channels104Settings[0].SendTimeout;
            _model.global_104eth.T2 = _viewModel.Channels104Settings[0].AckTimeout;
            _model.global_104eth.T3 = _viewModel.Channels104Settings[0].IdleTestTimeout;

            _model.global_104gprs = new Global104Settings();
            _model.global_104gprs.k = _viewModel.Channels104Settings[1].UnackedFrameLimit;
            _model.global_104gprs.w = _viewModel.Channels104Settings[1].AckThreshold;
            _model.global_104gprs.T1 = _viewModel.Channels104Settings[1].SendTimeout;
            _model.global_104gprs.T2 = _viewModel.Channels104Settings[1].AckTimeout;
            _model.global_104gprs.T3 = _viewModel.Channels104Settings[1].IdleTestTimeout;
        }

        /// <summary>
        /// Конвертация Модели настройки 5 минутного ожидания от АДК 
        /// </summary>
        public virtual void VModelToModelTuWaitRingModem()
        {
        }

        /// <summary>
        /// Запись настроек Ethernet-клиентов
        /// </summary>
        public virtual void VModelToModelEphemeralPort()
        {
            // The range is copied as two values, with no check that the start lies below the end.
            _model.EPHEMERAL_PORT_START = _viewModel.ClientsSettings.EPHEMERAL_PORT_START;
            _model.EPHEMERAL_PORT_END = _viewModel.ClientsSettings.EPHEMERAL_PORT_END;
        }

        /// <summary>
        /// Запись части настроек каналов по Ethernet ВидМодель->Модель
        /// </summary>
        /// <param name="head_chanel">Настройки канала</param>
        /// <param name="Channel">Параметры настроек канала</param>
        public virtual void VModelToModelChannelEthernet(Thead_chanel head_chanel, Channel Channel)
        {
            // Each saved channel gets its own new IP object.
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.PortNumber;
            // This flag is always written as true, whatever OverwriteDefaultPort the channel was
            // loaded with.
            head_chanel.enable.overwrite_default_port = true;
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
        }

        /// <summary>
        /// Запись части настроек каналов по МЭК 60870-5-101 ВидМодель->Модель
        /// </summary>
        /// <param name="head_chanel">Настройки канала</param>
        /// <param name="Channel">Параметры настроек канала</param>
        public virtual void VModelToModelChannelIec101(Thead_chanel head_chanel, Channel Channel)
        {
            // This writes the channel address, network time flag and invert flag. The next line
            // sets the block structure flag.
            head_chanel.chanel_address = Channel.Address;
            head_chanel.enable.NT = Channel.NetworkTimeEnabled;
            head_chanel.enable.IV = Channel.InvertValue;
            // Writes true for any block structure other than s121 (value 0, the one that loads from false).
            head_chanel.enable.select121 = (Channel.blockDataStructure != BlockDataStructure.s121) ? true : false;
        }

        /// <summary>
        /// Запись части настроек каналов по Разрешениям ВидМодель->Модель
        /// </summary>
        /// <param name="head_chanel">Настройки канала</param>
        /// <param name="Channel">Параметры настроек канала</param>
        public virtual void VModelToModelChannelAllow(Thead_chanel head_chanel, Channel Channel)
        {
            // These four permission flags map one to one onto the channel's Enable... properties.
            head_chanel.enable.enable_TU = Channel.EnableTU;
            head_chanel.enable.enable_programming = Channel.EnableProgramming;
            head_chanel.enable.enable_synh_time = Channel.EnableSynhTime;
            head_chanel.enable.enable_sverhadaptive = Channel.EnableSverhadaptive;
        }

        /// <summary>
        /// Запись части настроек каналов по Выбираемому интерфейсу ВидМодель->Модель
        /// </summary>
        /// <param name="head_chanel">Настройки канала</param>
        /// <param name="Channel">Параметры настроек канала</param>
        public virtual void VModelToModelChannelInterface(Thead_chanel head_chanel, Channel Channel)
        {
            // The enum is cast back to the byte read in ModelToVModelChannels.
            head_chanel.enable.Select_eth_port = (byte)Channel.SelectEthPort;
        }

        /// <summary>
        /// Запись части настроек каналов по Алгоритмы ВидМодель->Модель
        /// </summary>
        /// <param name="head_chanel">Настройки канала</param>
        /// <param name="Channel">Параметры настроек канала</param>
        public virtual void VModelToModelChannelAlgoritms(Thead_chanel head_chanel, Channel Channel)
        {
            // These three flags are stored in the channel's enable block.
            head_chanel.enable.Disable_background_TI = Channel.DisableBackgroundTI;
            head_chanel.enable.Disable_background_TC = Channel.DisableBackgroundTC;
            head_chanel.enable.Enable_compress_tx_algoritm = Channel.EnableCompressTxAlgoritm;
        }

        /// <summary>
        /// Запись части настроек каналов по начальным адресам ВидМодель->Модель
        /// </summary>
        /// <param name="head_chanel">Настройки канала</param>
        /// <param name="Channel">Параметры настроек канала</param>
        public virtual void VModelToModelChannelAddressing(Thead_chanel head_chanel, Channel Channel)
        {
            // The channel's TC and TI start addresses are copied unchanged.
            head_chanel.start_adress_TC = Channel.StartAdressTC;
            head_chanel.start_adress_TI = Channel.StartAdressTI;
        }

        /// <summary>
        /// Запись настроек каналов ВидМодель -> Модель
        /// </summary>
        /// <param name="head_chanel">Настройки канала</param>
        /// <param name="Channel">Параметры настроек канала</param>
        public virtual void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
        {
            // The helpers write disjoint fields of head_chanel and its enable block, so their
            // order does not matter. The caller must create enable first.
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
        }

        /// <summary>
        /// Запись настроек каналов ВидМодель -> Модель
        /// </summary>
        public virtual void VModelToModelChannels()
        {
            // The list is rebuilt from scratch and holds one entry per view-model channel, up to
            // channel_number. Adding before indexing keeps position i aligned with channel i.
            _model.head_chanels = new System.Collections.Generic.List<Thead_chanel>();

            for (var i = 0; i < Encs3mConstants.channel_number; i++)
            {
                if (i < _viewModel.Channels.Count)
                {
                    _model.head_chanels.Add(new Thead_chanel());

                    var Channel = _viewModel.Channels[i];
                    var head_chanel = _model.head_chanels[i];

                    // The helpers write into enable, so it is created before
                    // VModelToModelChannelMain runs.
                    head_chanel.enable = new TEnableDisable();

                    VModelToModelChannelMain(head_chanel, Channel);
                }
            }
        }

        /// <summary>
        /// Запись Uart-настроек ВидМодель->Модель
        /// </summary>
        public virtual void VModelToModelUarts()
        {
            // Exactly six RS-485 entries are always added first, then channelRS232_number RS-232
            // entries. This matches the load side, which treats index 6 and above as RS-232.
            _model.uart_roms = new System.Collections.Generic.List<TXR16L788_config>();

            for (var i = 0; i < 6; i++)
            {
                _model.uart_roms.Add(new TXR16L788_config());

                if (i < _viewModel.AsyncPorts.Count)
                {
                    var port = _viewModel.AsyncPorts[i];
                    var uart = _model.uart_roms[i];

                    // The rate sits on the UART itself, so writing it before the option block is
                    // replaced loses nothing.
                    VModelToModelUartBaudrate(uart, port);

                    uart.option = new TXR16L788_config_option();

                    uart.option.parity_enable = port.Parity != DeviceParityEnum.None;
                    uart.option.even_parity = port.Parity == DeviceParityEnum.Even;
                    uart.option.send_synh_on_port = port.Synch;
                    uart.RS485_delay = port.Rs485Delay;
                    uart.RxTRG = port.RxTrg;
                }
            }

            for (var i = 0; i < Encs3mConstants.channelRS232_number; i++)
            {
                _model.uart_roms.Add(new TXR16L788_config());

                if (i < _viewModel.AsyncChannels.Count)
                {
                    var port = _viewModel.AsyncChannels[i];
                    // The first loop always adds exactly six entries, so RS-232 port i lands at
                    // index i + 6.
                    var uart = _model.uart_roms[i + 6];

                    VModelToModelUartBaudrate(uart, port);

                    uart.option = new TXR16L788_config_option();

                    uart.option.parity_enable = port.Parity != DeviceParityEnum.None;
                    uart.option.even_parity = port.Parity == DeviceParityEnum.Even;
                    uart.option.send_synh_on_port = port.Synch;
                    uart.RS485_delay = port.Rs485Delay;
                    uart.RxTRG = port.RxTrg;
                }
            }
        }

        /// <summary>
        /// Запись скорости общения по Uart-порту ВидМодель->Модель
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="port"></param>
        public virtual void VModelToModelUartBaudrate(TXR16L788_config uart, AsyncPort port)
        {
            // Integer division stores the rate in hundreds. For example, 115200 becomes 1152 and
            // 9600 becomes 96.
            uart.baudrate = (ushort)(port.Baudrate / 100);
        }

        /// <summary>
        /// Запись настройки таймаута касания АДК 
        /// </summary>
        public virtual void VModelToModelCommonAskTime()
        {
            _model.common_ask_time = _viewModel.Common.common_ask_time;
        }

        /// <summary>
        /// Запись заголовка устройства ВидМодель->Модель
        /// </summary>
        /// <param name="heading_device"></param>
        /// <param name="device"></param>
        public virtual void VModelToModelDeviceMain(Theading_device heading_device, Device device)
        {
            heading_device.port = new TDevice();
            // The 1-based port inverts the load-side mapping. For example, view port 2 is stored
            // as 3.
            heading_device.port.port = (byte)(device.Port + 1);
            heading_device.port.disable_opros = device.disable_opros;
            heading_device.port.enable101 = device.enable101;
            heading_device.port.blockDataStructure = (byte)device.blockDataStructure;
            // Halving reverses the doubling done on load. For example, 30 becomes 15.
            heading_device.port.timeout_after_receive = (byte)(device.timeout_after_receive / 2);

            heading_device.address_device = device.address_device;

            var mainDevice = device;

            // A reserve device whose main device is in ListDevices takes the start addresses and
            // parameter counts from that main device, so the pair is saved with identical
            // addressing.
            if (device.ReserveDevice != null && _viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) >= 0)
                mainDevice = device.ReserveDevice;

            heading_device.TC_start_adr = mainDevice.TC_start_adr;
            heading_device.TI_start_adr = mainDevice.TI_start_adr;
            heading_device.TU_start_adr = mainDevice.TU_start_adr;

            // The counts come from the addressing list rather than the device fields. Only main
            // devices own parameters there, and the ushort cast assumes each count fits in 16
            // bits.
            heading_device.num_TC = (ushort) (_viewModel.ChannelsAdressing.ParametersAdressing.
                                            Where(c => c.ParentDevice == mainDevice).Where(c => c.ParameterType == ParameterTypeEnum.Ts).ToList().Count);
            heading_device.num_TI = (ushort) (_viewModel.ChannelsAdressing.ParametersAdressing.
                                            Where(c => c.ParentDevice == mainDevice).Where(c => c.ParameterType == ParameterTypeEnum.Ti).ToList().Count);
            heading_device.num_TU = (ushort) (_viewModel.ChannelsAdressing.ParametersAdressing.
                                            Where(c => c.ParentDevice == mainDevice).Where(c => c.ParameterType == ParameterTypeEnum.Tu).ToList().Count);
        }

        /// <summary>
        /// Запись адреса устройства ВидМодель->Модель
        /// </summary>
        /// <param name="heading_device"></param>
        /// <param name="device"></param>
        public virtual void VModelToModelDeviceIP(Theading_device heading_device, Device device)
        {
            heading_device.IP = new IpAddress2();
            heading_device.IP.IPstring = device.IP.IPstring;
        }

        /// <summary>
        /// Запись адреса резервного устройства ВидМодель->Модель
        /// </summary>
        /// <param name="heading_device"></param>
        /// <param name="device"></param>
        public virtual void VModelToModelDeviceReserved(Theading_device heading_device, Device device)
        {
            // A main device stores its own 1-based index when some reserve points to it, and 0
            // otherwise. For example, the second main device with a reserve stores 2.
            heading_device.name_device = 0;

            foreach (var d in _viewModel.Devices.ListReserveDevices)
                if (d.ReserveDevice == device)
                {
                    heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device) + 1);
                    return;
                }
        }

        /// <summary>
        /// Запись адреса устройства для резервного устройства ВидМодель->Модель
        /// </summary>
        /// <param name="heading_device"></param>
        /// <param name="device"></param>
        public virtual void VModelToModelDeviceReserving(Theading_device heading_device, Device device)
        {
            // Without a reserve link, name_device keeps whatever value it already has.
            if (device.ReserveDevice == null)
                return;

            // If the linked device is not in ListDevices, IndexOf returns -1, and the stored value
            // becomes 0.
            heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) + 1);
        }

        /// <summary>
        /// Запись заголовков устройств ВидМодель->Модель
        /// </summary>
        public virtual void VModelToModelDevices()
        {
            // Main devices are written before reserves. When loading, each main device's own index
            // check then yields null, and each reserve resolves to a main device that was already
            // read.
            _model.heading_devices = new System.Collections.Generic.List<Theading_device>();

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                var heading_device = new Theading_device();

                VModelToModelDeviceMain(heading_device, device);
                VModelToModelDeviceIP(heading_device, device);
                VModelToModelDeviceReserved(heading_device, device);

                _model.heading_devices.Add(heading_device);
            }

            foreach (var device in _viewModel.Devices.ListReserveDevices)
            {
                var heading_device = new Theading_device();

                VModelToModelDeviceMain(heading_device, device);
                VModelToModelDeviceIP(heading_device, device);
                VModelToModelDeviceReserving(heading_device, device);

                _model.heading_devices.Add(heading_device);
            }
        }

        /// <summary>
        /// Запись адресаций ВидМодель->Модель
        /// </summary>
        public virtual void VModelToModelAddressing()
        {
            // Only TC and TI tables are saved. TU addresses are recomputed from device positions
            // on load.
            _model.convert_table_TC = new Tconvert_table();

            _model.convert_table_TC.convert_adress_mask = new ObservableCollection<Tconvert_adress_mask>();

            _model.convert_table_TI = new Tconvert_table();

            _model.convert_table_TI.convert_adress_mask = new ObservableCollection<Tconvert_adress_mask>();

            // Parameters keep their order in ParametersAdressing, which is device order. This
            // matches how ModelToVModelAddressing consumes the table with its running index.
            System.Collections.Generic.List<ParameterAddress> adresses = _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                        c => c.ParameterType == ParameterTypeEnum.Ts).ToList();

            // The table is always padded to max_TC_parameters entries.
            for (var i = 0; i < Encs3mConstants.max_TC_parameters; i++)
            {
                var mask = new Tconvert_adress_mask();

                if (i < adresses.Count)
                {
                    var address = adresses[i];

                    mask.adress = address.AddressRtu;
                    mask.mask = 0;

                    // Each enabled channel j sets bit j. For example, channels 0 and 3 give 1 + 8
                    // = 9. A channel at position 16 or above contributes nothing.
                    for (var j = 0; j < address.ChannelAddresses.Count; j++)
                        if (address.ChannelAddresses[j].Enable)
                            mask.mask += System.Convert.ToUInt16((1 << j) & 0xffff);

                    // A parameter enabled on no channel is stored with address 0xffff and mask 0.
                    if (mask.mask == 0)
                        mask.adress = 0xffff;
                }
                else
                {
                    // Padding entries have both fields set to 0xffff.
                    mask.adress = 0xffff;
                    mask.mask = 0xffff;
                }

                _model.convert_table_TC.convert_adress_mask.Add(mask);
            }

            // The TI list goes through the same packing, padded to max_TI_parameters.
            adresses = _viewModel.ChannelsAdressing.ParametersAdressing.Where(
                                        c => c.ParameterType == ParameterTypeEnum.Ti).ToList();

            for (var i = 0; i < Encs3mConstants.max_TI_parameters; i++)
            {
                var mask = new Tconvert_adress_mask();

                if (i < adresses.Count)
                {
                    var address = adresses[i];

                    mask.adress = address.AddressRtu;
                    mask.mask = 0;

                    for (var j = 0; j < address.ChannelAddresses.Count; j++)
                        if (address.ChannelAddresses[j].Enable)
                            mask.mask += System.Convert.ToUInt16((1 << j) & 0xffff);

                    if (mask.mask == 0)
                        mask.adress = 0xffff;
                }
                else
                {
                    mask.adress = 0xffff;
                    mask.mask = 0xffff;
                }

                _model.convert_table_TI.convert_adress_mask.Add(mask);
            }
        }

        #endregion

        /// <summary>
        /// Создание деревоподобных меню конфигуратора
        /// </summary>
        public virtual void CreateNodes()
        {
            // The tree is cleared and rebuilt in a fixed section order, so repeated calls do not
            // stack duplicate nodes.
            _viewModel.Nodes.Clear();

            _viewModel.CreateNodes_Common();
            _viewModel.CreateNodes_Network();
            _viewModel.CreateNodes_RS485();
            _viewModel.CreateNodes_Devices();
            _viewModel.CreateNodes_Channels();
            _viewModel.CreateNodes_GTModule();
        }
    }
}

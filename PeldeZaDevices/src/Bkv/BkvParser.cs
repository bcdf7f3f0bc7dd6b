/*
 * Converts a Bkv device configuration both ways between the stored model (BkvModel) and the
 * editable view model (BkvViewModel). Each Parse overload first stores both objects in the _model
 * and _viewModel fields. It then runs a fixed sequence of virtual mapping steps that read one side
 * and write the other, so those steps only work inside a Parse call. Model-to-view steps fill the
 * settings, LANs, UART ports with their polled devices, IEC 104 settings and client channels, then
 * build the node tree. View-to-model steps start from an initializer's new model and overwrite its
 * sections, and GetPortNumber and GetPortInterface hold the fixed serial port numbering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.ViewModel;

using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Bkv
{
    /// <summary>
    /// Every mapping step is public virtual, so a derived parser can override one step without
    /// repeating the whole sequence.
    /// </summary>
    public class BkvParser
    {
        /// <summary>
        /// Model being read or built by the current Parse call; every mapping method works on it
        /// instead of taking it as an argument.
        /// </summary>
        protected BkvModel _model;
        /// <summary>
        /// View model being filled or read by the current Parse call; every mapping method uses it
        /// in the same way.
        /// </summary>
        protected BkvViewModel _viewModel;
        /// <summary>
        /// When true, the model-to-view steps replace UartPorts, Channels, Channels104Settings and
        /// ClientsSettings with new objects. When false they clear or reuse the existing ones,
        /// which must then already exist. Only the one-argument Parse sets it, and nothing here
        /// sets it back to false.
        /// </summary>
        protected bool reCreate = false;

        /// <summary>
        /// Builds a new view model for the model's version and fills it. It sets reCreate first
        /// because the new view model's collections and settings objects are not assumed to exist.
        /// </summary>
        public virtual 
        BkvViewModel Parse(BkvModel model)
        {
            reCreate = true;
            return Parse(new BkvViewModel(model.deviceInfo.version), model);
        }

        /// <summary>
        /// Fills the given view model in a fixed order. Info runs first so device information is in
        /// place, the network step creates the LAN list before its NTP step indexes it, and
        /// CreateNodes runs last after every section is filled.
        /// </summary>
        public virtual 
        BkvViewModel Parse(BkvViewModel viewModel, BkvModel model)
        {
            _model = model;
            _viewModel = viewModel;
            ModelToVModelInfo();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelPortUarts();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            _viewModel.CreateNodes();
            return _viewModel;
        }

        /// <summary>
        /// Stamps the model with the running configurator version and the current local date,
        /// formatted as day.month.four-digit year.
        /// </summary>
        protected virtual void SaveServiceInfo(BkvModel model)
        {
            model.ConfiguratorVersion = AppServices.AppVersion;
            model.Date = string.Format("{0:dd.MM.yyyy}", DateTime.Now);
        }

        /// <summary>
        /// Builds a model from the view model, starting from the object returned by
        /// initializer.Init(). Any section the steps below do not write keeps the initializer's
        /// value. Service info is stamped before deviceInformation is copied and before the version
        /// step writes the device info fields.
        /// </summary>
        public virtual 
        BkvModel Parse(BkvViewModel bkvViewModel, BkvInitializer initializer)
        {
            _viewModel = bkvViewModel;
            _model = initializer.Init();
            SaveServiceInfo(_model);
            _model.deviceInformation = _viewModel.devInfo;
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelNetBios();
            VModelToModelIrig();
            VModelToModelIec104();
            VModelToModelTimeZone();
            VModelToModelTimeNtp();
            VModelToModelEphemeralPort();
            VModelToModelPortUarts();
            VModelToModelPortInterval();
            VModelToModelChannels();
            return _model;
        }

        /// <summary>
        /// Copies the device info and derives the displayed name and version text; for example,
        /// version number 5 gives DeviceVersion "(v5)". It then takes the model's device
        /// information or, when the model has none, builds a default one from the version, serial
        /// number and device ID.
        /// </summary>
        public virtual void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;

            _viewModel.DeviceName = BkvDriver.GetDriver((BkvVersion)_model.deviceInfo.version.ver_proshivka).DeviceName;
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);
            if (_model.deviceInformation == null)
            {
                // информация отсутствует, создать информацию по умолчанию 
                _viewModel.deviceInformation = new BkvInformation(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                if (_viewModel.deviceInformation.deviceId == 0)
                {
                    // A zero device ID is replaced by this fixed ID, so the default information
                    // never carries zero.
                    _viewModel.deviceInformation.deviceId = 0x32F4E2BC;
                }
            }
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }
            // Called only after deviceInformation has been assigned on both branches.
            _viewModel.UpdateDeviceVersion();
        }

        public virtual 
        void ModelToVModelCommon()
        {
            // Common is created only when missing and is otherwise reused, unlike Network, which
            // is always replaced.
            if (_viewModel.Common == null)
            {
                _viewModel.Common = new CommonSettings(_viewModel);
            }
            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            _viewModel.Common.OutputPortSignalType = _model.GlobalEnableDisable.send_PPS_on485iriga_port;
            _viewModel.Common.OutputPortSignalIrigType = _model.GlobalEnableDisable.select_IRIGb_on485iriga_port;
            // Any nonzero stored value reads as true here; VModelToModelGlobalEnableDisableCommon
            // writes it back as 1 or 0.
            _viewModel.Common.SynhTimeWithoutSatellite = Convert.ToBoolean(_model.GlobalEnableDisable.Synh_time_without_Satellite);
            _viewModel.Common.synh_ft3_in_local_time = _model.GlobalEnableDisable.synh_ft3_in_local_time;
            // The time zone goes through BkvFeatures.GetTimeZone with the view model, the same
            // helper VModelToModelTimeZone uses for the reverse direction.
            _viewModel.Common.TimeZone = BkvFeatures.GetTimeZone(_viewModel, _model.time_zone);
            _viewModel.Common.shift_IRIGa_from_gps_PPS = _model.shift_IRIGa_from_gps_PPS;
            _viewModel.Common.shift_CPU_PPS_from_gps_PPS = _model.shift_CPU_PPS_from_gps_PPS;
            _viewModel.Common.length_of_CPU_GPS = _model.length_of_CPU_GPS;
            _viewModel.Common.CPU_PPS_inverse = Convert.ToBoolean(_model.CPU_PPS_inverse);
        }

        public virtual
        void ModelToVModelNetWork()
        {
            // A new NetworkSettings is created on every call, so MyIP must run before Ntp: it adds
            // the LAN entries that the NTP step addresses by index.
            _viewModel.Network = new NetworkSettings(_viewModel);
            ModelToVModelMyIP();
            ModelToVModelNtp();
        }

        /// <summary>
        /// Copies one LAN's NTP settings into new address and MAC objects through their string
        /// forms. When the model's override flag is off, the displayed port is the standard NTP
        /// port 123 rather than the stored value.
        /// </summary>
        public virtual void ModelToVModelNtpItem(TNtp ntp, NtpSettings ntpVM)
        {
            ntpVM.Enable_NTP_server = ntp.NtpEnableDisable.Enable_NTP_server;
            ntpVM.Overwrite_default_NTP_port = ntp.NtpEnableDisable.Overwrite_default_NTP_port;
            ntpVM.OverwriteNtpPort = (ntp.NtpEnableDisable.Overwrite_default_NTP_port) ? ntp.Overwrite_NTP_port : (ushort)123;
            ntpVM.Send_multicast_NTP_time = ntp.NtpEnableDisable.Send_multicast_NTP_time;
            ntpVM.NTP_multicast = new IpAddress2();
            ntpVM.NTP_multicast.IPstring = ntp.NTP_multicast.IPstring;
            ntpVM.MAC_multicast = new MAC_adr();
            ntpVM.MAC_multicast.MACstring = ntp.MAC_multicast.MACstring;
            ntpVM.TimeToSendMulticast = ntp.time_to_send_multicast;
            ntpVM.Recept_anycast_zapros = ntp.NtpEnableDisable.Recept_anycast_zapros;
            ntpVM.NTP_anycast = new IpAddress2();
            ntpVM.NTP_anycast.IPstring = ntp.NTP_anycast.IPstring;
            ntpVM.MAC_anycast = new MAC_adr();
            ntpVM.MAC_anycast.MACstring = ntp.MAC_anycast.MACstring;
        }

        public virtual 
        void ModelToVModelNtp()
        {
            // NTP entry i goes to LAN i, so NetWorkLans must have at least as many entries as the
            // model's Ntp list.
            for (int i = 0; i < _model.Ntp.Count; ++i)
            {
                ModelToVModelNtpItem(_model.Ntp[i],
                                     _viewModel.Network.NetWorkLans[i].Ntp);
            }
        }

        /// <summary>
        /// Adds one LAN per model IP, named LAN-1, LAN-2 and so on, and reads nb_name_lan at the
        /// same index, so that list must be at least as long as MyIP. Index 0 reads the ...1 flags
        /// and every other index reads the ...2 flags.
        /// </summary>
        public virtual void ModelToVModelMyIP()
        {
            for (int i = 0; i < _model.MyIP.Count; ++i)
            {
                NetWorkLan net = new NetWorkLan(_viewModel);
                net.Name = string.Format("LAN-{0}", i + 1);
                net.MyIP = new IpAddress2();
                net.MyIP.IPstring = _model.MyIP[i].IPstring;
                net.NetBiosName = _model.nb_name_lan[i];
                net.EnableNetBiosName = (i == 0) ? _model.GlobalEnableDisable.IP_ENABLE_NBNS1 : _model.GlobalEnableDisable.IP_ENABLE_NBNS2;
                net.DefaultNetBiosName = (i == 0) ? _model.GlobalEnableDisable.IP_DEFAULT_NAME1 : _model.GlobalEnableDisable.IP_DEFAULT_NAME2; 
                net.EnableDHCP = (i == 0) ? _model.GlobalEnableDisable.IP_ENABLE_DHCP1 : _model.GlobalEnableDisable.IP_ENABLE_DHCP2;
                _viewModel.Network.NetWorkLans.Add(net);
            }
        }

        /// <summary>
        /// Rebuilds the three serial ports in display order RS-232-1, RS-232-2, RS-485-1. Each
        /// reads uart_roms at the index GetPortNumber gives (1, 0 and 2), so uart_roms must hold at
        /// least three entries.
        /// </summary>
        public virtual void ModelToVModelPortUarts()
        {
            if (reCreate)
                _viewModel.UartPorts = new ObservableCollection<PortUart>();
            else
                _viewModel.UartPorts.Clear();

            // Интерфейс RS-232-1
            PortUart port = new PortUart(_viewModel);
            port.Interface = InterfaceTypeEnum.RS232_1;
            port.Name = string.Format("RS-232-1");
            ModelToVModelUarts(port.Uart, _model.uart_roms[GetPortNumber(port.Interface)]);
            // RS-232-1 carries FT3 and IEC 101 broadcast sync from the port1 flags and the first
            // broadcast interval.
            port.Synch.SynchSupport = true;
            port.Synch.SynchFT3 = _model.GlobalEnableDisable.Send_FT3_synh_on_port1;
            port.Synch.SynhIec101Broadcast = _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port1;
            port.Synch.Iec101Options = new Iec101BroadcastOptions();
            port.Synch.Iec101Options.BlockDataStructure = (BlockDataStructure)_model.GlobalEnableDisable.broadcast_232_on_port1;
            port.Synch.Iec101Options.Interval = _model.interval_send_broadcast_synh101[0];
            // Loads the polled devices whose stored port number is 1.
            ModelToVModelDevices(port, GetPortNumber(port.Interface));
            _viewModel.UartPorts.Add(port);

            // Интерфейс RS-232-2
            port = new PortUart(_viewModel);
            port.Interface = InterfaceTypeEnum.RS232_2;
            port.Name = string.Format("RS-232-2 (NMEA 0183)");
            ModelToVModelUarts(port.Uart, _model.uart_roms[GetPortNumber(port.Interface)]);
            // RS-232-2 has no FT3 or IEC 101 sync and no polled devices; it is marked for NMEA
            // sync instead.
            port.Synch.SynchSupport = false;
            port.Synch.SynchNmea = true;
            _viewModel.UartPorts.Add(port);

            // Интерфейс RS-485-1
            port = new PortUart(_viewModel);
            port.Interface = InterfaceTypeEnum.RS485_1;
            port.Name = string.Format("RS-485-1");
            ModelToVModelUarts(port.Uart, _model.uart_roms[GetPortNumber(port.Interface)]);
            // RS-485-1 uses the port2 flags and the second broadcast interval, and its devices are
            // those stored with port number 2.
            port.Synch.SynchSupport = true;
            port.Synch.SynchFT3 = _model.GlobalEnableDisable.Send_FT3_synh_on_port2;
            port.Synch.SynhIec101Broadcast = _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port2;
            port.Synch.Iec101Options = new Iec101BroadcastOptions();
            port.Synch.Iec101Options.BlockDataStructure = (BlockDataStructure)_model.GlobalEnableDisable.broadcast_232_on_port2;
            port.Synch.Iec101Options.Interval = _model.interval_send_broadcast_synh101[1];
            ModelToVModelDevices(port, GetPortNumber(port.Interface));
            _viewModel.UartPorts.Add(port);
        }

        /// <summary>
        /// The stored baud rate is in hundreds, so a stored 96 becomes 9600. Parity is cast from 0
        /// when parity is disabled, 1 when it is enabled and even, and 2 when it is enabled and not
        /// even.
        /// </summary>
        public virtual 
        void ModelToVModelUarts(Uart uart, TXR16L788_config uart_rom)
        {
            // Fixed list of selectable rates; the stored rate is copied as it is even if it is not
            // in this list.
            uart.BaudraeteArray = new uint[] { 2400, 4800, 9600, 19200, 115200 };
            uart.Baudrate = uart_rom.baudrate * 100u;
            uart.Parity = (DeviceParityEnum)((uart_rom.option.parity_enable) ? ((uart_rom.option.even_parity) ? 1 : 2) : 0);
            uart.Rs485Delay = uart_rom.RS485_delay;
            uart.RxTrg = uart_rom.RxTRG;
        }

        /// <summary>
        /// Replaces the port's devices with every model device whose port number equals index, in
        /// heading_devices order. Names are numbered from IED1 within each port.
        /// </summary>
        public virtual 
        void ModelToVModelDevices(PortUart port, int index)
        {
            port.Devices.Clear();
            List<Theading_device> list = _model.heading_devices.Where(d => d.port.port == index).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                port.Devices.Add(ModelToVModelDevice(port, list[i], i));
            }
        }

        /// <summary>
        /// Builds one device entry from its stored settings. A stored timeout below 16 is doubled
        /// (7 gives 14), and 16 or more is shown as 30. VModelToModelPortDevices halves it back
        /// with integer division, so 30 is written as 15.
        /// </summary>
        public virtual 
        BkvDevice ModelToVModelDevice(PortUart port, Theading_device dev, int index)
        {
            BkvDevice dVM = new BkvDevice(port);
            dVM.Name = string.Format("IED{0}", index + 1);
            dVM.DisablePoll = dev.port.disable_opros;
            dVM.LocalTime = dev.port.local_time;
            dVM.TimeoutAfterReceive = (byte)((dev.port.timeout_after_receive < 16) ? dev.port.timeout_after_receive * 2 : 30);
            dVM.BlockDataStruct = (BlockDataStructure)dev.port.blockDataStructure;
            dVM.Address = dev.address_device;
            return dVM;
        }

        /// <summary>
        /// Copies the five global IEC 104 parameters. Without reCreate, the existing
        /// Channels104Settings object is reused and must not be null.
        /// </summary>
        public virtual 
        void ModelToVModelIec104()
        {
            if (reCreate)
                _viewModel.Channels104Settings = new Bkv104Settings();
            _viewModel.Channels104Settings.K = _model.global_104eth.WindowSize;
            _viewModel.Channels104Settings.W = _model.global_104eth.AckWindow;
            _viewModel.Channels104Settings.T1 = _model.global_104eth.ApduTimeout;
            _viewModel.Channels104Settings.T2 = _model.global_104eth.AckTimeout;
            _viewModel.Channels104Settings.T3 = _model.global_104eth.TestFrameTimeout;
        }

        /// <summary>
        /// Selects the interface entry whose Index equals the channel's stored Select_eth_port, or
        /// the first entry when none matches. InterfacePortList must therefore not be empty, or
        /// First throws.
        /// </summary>
        public virtual
        void ModelToVModelChannelInterfacePort(BkvChannel channelVM, Thead_chanel chanelM)
        {
            var list = channelVM.InterfacePortList.Where(i => i.Index == chanelM.enable.Select_eth_port).ToList();
            channelVM.InterfacePort = (list.Count > 0) ? list.First() : channelVM.InterfacePortList.First();
        }

        public virtual 
        void ModelToVModelChannel(BkvChannel channelVM, Thead_chanel chanelM)
        {
            // The channel number comes from the channel's position in head_chanels, so the first
            // one is named Client-1.
            channelVM.Name = string.Format("Client-{0}", _model.head_chanels.IndexOf(chanelM) + 1);
            channelVM.IP = new IpAddress2();
            channelVM.IP.IPstring = chanelM.IP.IPstring;
            channelVM.DisableSocket = chanelM.enable.disable_socket;
            channelVM.Port = chanelM.port;
            channelVM.Address = chanelM.chanel_address;
            ModelToVModelChannelInterfacePort(channelVM, chanelM);
        }

        public virtual 
        void ModelToVModelChannels()
        {
            if (reCreate)
                _viewModel.Channels = new ObservableCollection<BkvChannel>();
            else
                _viewModel.Channels.Clear();

            // At most four channels are loaded; model channels after the fourth are left out of
            // the view model.
            for (int i = 0; i < 4; i++)
            {
                if (i < _model.head_chanels.Count)
                {
                    BkvChannel ch = new BkvChannel(_viewModel);
                    ModelToVModelChannel(ch, _model.head_chanels[i]);
                    _viewModel.Channels.Add(ch);
                }
            }
        }

        /// <summary>
        /// Without reCreate, the existing ClientsSettings object is reused and must not be null.
        /// </summary>
        public virtual void ModelToVModelClients()
        {
            if (reCreate)
                _viewModel.ClientsSettings = new BkvClientsSettings();
            _viewModel.ClientsSettings.EphemeralPortStart = _model.EPHEMERAL_PORT_START;
            _viewModel.ClientsSettings.EphemeralPortEnd = _model.EPHEMERAL_PORT_END;
        }

        public virtual 
        void VModelToModelVersion()
        {
            // Takes the view model's device info, then sets its version, device ID and serial
            // number from the values held in deviceInformation.
            _model.deviceInfo = _viewModel.deviceInfo;
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;
            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }

        public virtual 
        void VModelToModelMyIP()
        {
            // The model gets exactly MyIP_count addresses for the selected version. A LAN missing
            // from the view model leaves a new, unset IpAddress2 in its slot, and LANs after the
            // count are dropped.
            _model.MyIP = new List<IpAddress2>();
            for (int i = 0; i < BkvConstants.MyIP_count((BkvVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); ++i)
            {
                IpAddress2 adr = new IpAddress2();
                if ((_viewModel.Network.NetWorkLans.Count > i))
                {
                    adr.IP = _viewModel.Network.NetWorkLans[i].MyIP.IP;
                }
                _model.MyIP.Add(adr);
            }

        }

        public virtual 
        void VModelToModelGlobalEnableDisable()
        {
            // Starts from a new flag set, so any flag the three steps below do not write keeps its
            // default; those steps must run after this assignment.
            _model.GlobalEnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableCommon();
            VModelToModelGlobalEnableDisableNetwork();
            VModelToModelGlobalEnableDisableSynchUarts();
        }

        public virtual
        void VModelToModelGlobalEnableDisableCommon()
        {
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = _viewModel.Common.OutputPortSignalType;
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = _viewModel.Common.OutputPortSignalIrigType;
            _model.GlobalEnableDisable.Synh_time_without_Satellite = Convert.ToByte(_viewModel.Common.SynhTimeWithoutSatellite);
            _model.GlobalEnableDisable.synh_ft3_in_local_time = _viewModel.Common.synh_ft3_in_local_time;
        }

        public virtual 
        void VModelToModelGlobalEnableDisableNetwork()
        {
            // Only the first two LANs have flags in the model: LAN 1 writes the ...1 set, LAN 2
            // writes the ...2 set, and any further LAN is ignored.
            for (int i = 0; i < _viewModel.Network.NetWorkLans.Count; ++i)
            {
                if (i == 0)
                {
                    _model.GlobalEnableDisable.IP_ENABLE_NBNS1 = _viewModel.Network.NetWorkLans[i].EnableNetBiosName;
                    _model.GlobalEnableDisable.IP_DEFAULT_NAME1 = _viewModel.Network.NetWorkLans[i].DefaultNetBiosName;
                    _model.GlobalEnableDisable.IP_ENABLE_DHCP1 = _viewModel.Network.NetWorkLans[i].EnableDHCP;
                }
                else if (i == 1)
                {
                    _model.GlobalEnableDisable.IP_ENABLE_NBNS2 = _viewModel.Network.NetWorkLans[i].EnableNetBiosName;
                    _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = _viewModel.Network.NetWorkLans[i].DefaultNetBiosName;
                    _model.GlobalEnableDisable.IP_ENABLE_DHCP2 = _viewModel.Network.NetWorkLans[i].EnableDHCP;
                }
            }
        }

        public virtual 
        void VModelToModelGlobalEnableDisableSynchUarts()
        {
            // Первый UART
            var list = _viewModel.UartPorts.Where(p => p.Interface == InterfaceTypeEnum.RS232_1).ToList();
            if (list.Count > 0)
            {
                _model.GlobalEnableDisable.Send_FT3_synh_on_port1 = list.First().Synch.SynchFT3;
                _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port1 = list.First().Synch.SynhIec101Broadcast;
                _model.GlobalEnableDisable.broadcast_232_on_port1 = (byte)list.First().Synch.Iec101Options.BlockDataStructure;
            }
            // Третий UART
            list = _viewModel.UartPorts.Where(p => p.Interface == InterfaceTypeEnum.RS485_1).ToList();
            if (list.Count > 0)
            {
                _model.GlobalEnableDisable.Send_FT3_synh_on_port2 = list.First().Synch.SynchFT3;
                _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port2 = list.First().Synch.SynhIec101Broadcast;
                _model.GlobalEnableDisable.broadcast_232_on_port2 = (byte)list.First().Synch.Iec101Options.BlockDataStructure;
            }
        }

        public virtual 
        void VModelToModelPassword()
        {
            _model.password = _viewModel.Common.Password;
        }

        public virtual 
        void VModelToModelInfoString()
        {
            _model.info_string = _viewModel.Common.Info;
        }

        public virtual 
        void VModelToModelNetBios()
        {
            // Produces exactly MyIP_count names, and a missing LAN gets DEFAULT plus its
            // zero-based index. For example, with two slots and one LAN the list holds that LAN's
            // name and then DEFAULT1.
            _model.nb_name_lan = new List<string>();
            for (int i = 0; i < BkvConstants.MyIP_count((BkvVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); i++)
            {
                if ((_viewModel.Network.NetWorkLans.Count > i))
                {
                    _model.nb_name_lan.Add(_viewModel.Network.NetWorkLans[i].NetBiosName);
                }
                else
                {
                    _model.nb_name_lan.Add(string.Format("DEFAULT{0}", i));
                }
            }
        }

        public virtual 
        void VModelToModelIrig()
        {
            _model.shift_IRIGa_from_gps_PPS = _viewModel.Common.shift_IRIGa_from_gps_PPS;
            _model.shift_CPU_PPS_from_gps_PPS = _viewModel.Common.shift_CPU_PPS_from_gps_PPS;
            _model.length_of_CPU_GPS = _viewModel.Common.length_of_CPU_GPS;
            // The boolean becomes 1 or 0 through Convert.ToByte.
            _model.CPU_PPS_inverse = Convert.ToByte(_viewModel.Common.CPU_PPS_inverse);
        }

        public virtual 
        void VModelToModelIec104()
        {
            _model.global_104eth = new Global104Config();
            _model.global_104eth.WindowSize = _viewModel.Channels104Settings.K;
            _model.global_104eth.AckWindow = _viewModel.Channels104Settings.W;
            _model.global_104eth.ApduTimeout = _viewModel.Channels104Settings.T1;
            _model.global_104eth.AckTimeout = _viewModel.Channels104Settings.T2;
            _model.global_104eth.TestFrameTimeout = _viewModel.Channels104Settings.T3;
        }

        public virtual
        void VModelToModelTimeZone()
        {
            // Converts the displayed time zone back to the model's value with the same helper used
            // when loading.
            _model.time_zone = BkvFeatures.GetTimeZone(_viewModel, _viewModel.Common.TimeZone);
        }

        /// <summary>
        /// Always writes the override flag as on and stores the view model's port, so a port shown
        /// as the default 123 is written explicitly. Addresses and MACs are copied through their IP
        /// and MAC values into new objects, not through the string forms used when loading.
        /// </summary>
        public virtual void VModelToModelTimeNtpItem(NtpSettings ntpVM, TNtp ntp)
        {
            ntp.NtpEnableDisable = new TNtpEnableDisable();
            ntp.NtpEnableDisable.Enable_NTP_server = ntpVM.Enable_NTP_server;
            ntp.NtpEnableDisable.Overwrite_default_NTP_port = true;
            ntp.Overwrite_NTP_port = ntpVM.OverwriteNtpPort;
            ntp.NtpEnableDisable.Send_multicast_NTP_time = ntpVM.Send_multicast_NTP_time;
            ntp.NTP_multicast = new IpAddress2();
            ntp.NTP_multicast.IP = ntpVM.NTP_multicast.IP;
            ntp.MAC_multicast = new MAC_adr();
            ntp.MAC_multicast.MAC = ntpVM.MAC_multicast.MAC;
            ntp.time_to_send_multicast = ntpVM.TimeToSendMulticast;
            ntp.NtpEnableDisable.Recept_anycast_zapros = ntpVM.Recept_anycast_zapros;
            ntp.NTP_anycast = new IpAddress2();
            ntp.NTP_anycast.IP = ntpVM.NTP_anycast.IP;
            ntp.MAC_anycast = new MAC_adr();
            ntp.MAC_anycast.MAC = ntpVM.MAC_anycast.MAC;
        }

        public virtual 
        void VModelToModelTimeNtp()
        {
            _model.Ntp = new List<TNtp>();
            // Loops over MyIP_count slots but adds an entry only for existing LANs, so Ntp can be
            // shorter than MyIP: three slots and two LANs give two entries.
            for (int i = 0; i < BkvConstants.MyIP_count((BkvVersion)_viewModel.deviceInformation.firmwareVersion.ver_proshivka); ++i)
            {
                if ((_viewModel.Network.NetWorkLans.Count > i))
                {
                    TNtp ntp = new TNtp();
                    VModelToModelTimeNtpItem(_viewModel.Network.NetWorkLans[i].Ntp, ntp);
                    _model.Ntp.Add(ntp);
                }
            }
        }

        public virtual 
        void VModelToModelEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _viewModel.ClientsSettings.EphemeralPortStart;
            _model.EPHEMERAL_PORT_END = _viewModel.ClientsSettings.EphemeralPortEnd;
        }

        public virtual 
        void VModelToModelPortInterval()
        {
            // Always writes two intervals, in the order ModelToVModelPortUarts reads them: index 0
            // from RS-232-1 and index 1 from RS-485-1. A missing port gets 10.
            _model.interval_send_broadcast_synh101 = new List<ushort>();
            for (int i = 0; i < 2; ++i)
            {
                List<PortUart> list = new List<PortUart>();
                // Первый UART
                if (i == 0)
                {
                    list = _viewModel.UartPorts.Where(p => p.Interface == InterfaceTypeEnum.RS232_1).ToList();
                }
                // Третий UART
                else if (i == 1)
                {
                    list = _viewModel.UartPorts.Where(p => p.Interface == InterfaceTypeEnum.RS485_1).ToList();
                }
                if (list.Count > 0)
                {
                    _model.interval_send_broadcast_synh101.Add(list.First().Synch.Iec101Options.Interval);
                }
                else
                {
                    _model.interval_send_broadcast_synh101.Add(10);
                }
            }
        }

        public virtual
        void VModelToModelChannelInterface(Thead_chanel chanelM, BkvChannel channelVM)
        {
            // When no interface is selected, 0 is written.
            chanelM.enable.Select_eth_port = (channelVM.InterfacePort != null) ? channelVM.InterfacePort.Index : (byte)0;
        }

        public virtual 
        void VModelToModelChannel(Thead_chanel chanelM, BkvChannel channelVM)
        {
            chanelM.IP = new IpAddress2();
            chanelM.IP.IPstring = channelVM.IP.IPstring;
            // Socket options start from a new TEnableDisable with the default-port override always
            // set, so the channel's Port is the one used. VModelToModelChannelInterface must run
            // after this line because it writes into the new object.
            chanelM.enable = new TEnableDisable();
            chanelM.enable.disable_socket = channelVM.DisableSocket;
            chanelM.enable.overwrite_default_port = true;
            VModelToModelChannelInterface(chanelM, channelVM);
            chanelM.port = channelVM.Port;
            chanelM.chanel_address = channelVM.Address;
        }

        public virtual 
        void VModelToModelChannels()
        {
            // Writes every view-model channel in order; unlike loading, there is no limit of four
            // here.
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < _viewModel.Channels.Count; ++i)
            {
                Thead_chanel ch = new Thead_chanel();
                VModelToModelChannel(ch, _viewModel.Channels[i]);
                _model.head_chanels.Add(ch);
            }
        }

        public virtual 
        void VModelToModelPortUarts()
        {
            // Both lists are rebuilt. uart_roms gets exactly three entries indexed by port number
            // (0 RS-232-2, 1 RS-232-1, 2 RS-485-1), and heading_devices collects each port's
            // devices in that same order.
            _model.uart_roms = new List<TXR16L788_config>();
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < 3; ++i)
            {
                TXR16L788_config urom = new TXR16L788_config();
                Uart uart = new Uart();
                List<PortUart> list = new List<PortUart>();
                if (i == GetPortNumber(InterfaceTypeEnum.RS232_2))
                {
                    list = _viewModel.UartPorts.Where(u => u.Interface == InterfaceTypeEnum.RS232_2).ToList();
                }
                else if (i == GetPortNumber(InterfaceTypeEnum.RS232_1))
                {
                    list = _viewModel.UartPorts.Where(u => u.Interface == InterfaceTypeEnum.RS232_1).ToList();
                }
                else if (i == GetPortNumber(InterfaceTypeEnum.RS485_1))
                {
                    list = _viewModel.UartPorts.Where(u => u.Interface == InterfaceTypeEnum.RS485_1).ToList();
                }
                if (list.Count > 0)
                {
                    VModelToModelPortUart(urom, list.First().Uart);
                    // Devices are written only for ports present in the view model, and
                    // VModelToModelDevices itself skips RS-232-2.
                    VModelToModelDevices(i);
                }
                else
                {
                    // A port missing from the view model still gets an entry, so uart_roms keeps
                    // its three slots.
                    VModelToModelPortUartDefault(urom);
                }
                _model.uart_roms.Add(urom);
            }
        }

        public virtual 
        void VModelToModelPortUart(TXR16L788_config uart_rom, Uart uart)
        {
            // The rate is stored in hundreds with integer division, so 115200 becomes 1152 and
            // 2400 becomes 24.
            uart_rom.baudrate = (ushort)(uart.Baudrate / 100);
            uart_rom.option = new TXR16L788_config_option();
            // None clears both flags and Even sets both. Any other value enables parity with
            // even_parity false, which loads back as cast value 2.
            uart_rom.option.parity_enable = (uart.Parity != DeviceParityEnum.None);
            uart_rom.option.even_parity = (uart.Parity == DeviceParityEnum.Even);
            uart_rom.RS485_delay = uart.Rs485Delay;
            uart_rom.RxTRG = uart.RxTrg;
        }

        public virtual 
        void VModelToModelPortUartDefault(TXR16L788_config uart_rom)
        {
            // The default rate 192 loads back as 19200 through the scaling in ModelToVModelUarts.
            uart_rom.baudrate = 192;
            uart_rom.option.parity_enable = false;
            uart_rom.option.even_parity = true;
            uart_rom.RS485_delay = 3;
            uart_rom.RxTRG = 5;
        }

        public virtual 
        void VModelToModelDevices(int port)
        {
            // RS-232-2 never carries polled devices, so its number 0 is skipped.
            if (port == GetPortNumber(InterfaceTypeEnum.RS232_2)) return;
            VModelToModelPortDevices(port);
        }

        public virtual 
        void VModelToModelPortDevices(int port)
        {
            // Finds the view-model port for this number through GetPortInterface and appends its
            // devices to heading_devices, tagged with the port number.
            List<PortUart> list = _viewModel.UartPorts.Where(p => p.Interface == GetPortInterface(port)).ToList();
            if (list.Count > 0)
            {
                PortUart u = list.First();
                for (int i = 0; i < u.Devices.Count; i++)
                {
                    Theading_device dev = new Theading_device();
                    dev.port = new TDevice();
                    dev.port.port = ConvertVModelToModelDevicePort(port);
                    dev.port.disable_opros = u.Devices[i].DisablePoll;
                    dev.port.blockDataStructure = (byte)u.Devices[i].BlockDataStruct;
                    // Halves the displayed timeout with integer division, the reverse of the
                    // doubling in ModelToVModelDevice; both 14 and 15 become 7.
                    dev.port.timeout_after_receive = (byte)(u.Devices[i].TimeoutAfterReceive / 2);
                    dev.port.local_time = u.Devices[i].LocalTime;
                    dev.address_device = u.Devices[i].Address;
                    _model.heading_devices.Add(dev);
                }
            }
        }

        /// <summary>
        /// The stored device port number equals the uart_roms index; a derived parser can override
        /// this to store a different number.
        /// </summary>
        public virtual
        byte ConvertVModelToModelDevicePort(int port)
        {
            return (byte)port;
        }

        /// <summary>
        /// Maps each serial interface to its index in uart_roms and its device port number:
        /// RS-232-1 is 1, RS-232-2 is 0 and RS-485-1 is 2. Any other value falls back to 0.
        /// </summary>
        public virtual 
        int GetPortNumber(InterfaceTypeEnum type)
        {
            if (type == InterfaceTypeEnum.RS232_1) return 1;
            else if (type == InterfaceTypeEnum.RS232_2) return 0;
            else if (type == InterfaceTypeEnum.RS485_1) return 2;
            return 0;
        }

        /// <summary>
        /// Inverse of GetPortNumber for 0, 1 and 2; any other number is treated as RS-232-2.
        /// </summary>
        public virtual 
        InterfaceTypeEnum GetPortInterface(int port)
        {
            if (port == 1) return InterfaceTypeEnum.RS232_1;
            else if (port == 0) return InterfaceTypeEnum.RS232_2;
            else if (port == 2) return InterfaceTypeEnum.RS485_1;
            return InterfaceTypeEnum.RS232_2;
        }

    }
}

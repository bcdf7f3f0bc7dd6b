/*
 * Copies settings from the view model (_viewModel) into the device model (_model). It covers
 * channels, UART async ports, UDP ports, the common ask time and device headers. Each list-level
 * method (channels, UARTs, UDP) replaces its list on _model and then fills the entries one at a
 * time. Each field group is written by its own small virtual method, so a subclass can override a
 * single mapping without copying the rest. Nested objects (enable, option, tuning, link_tuning)
 * are created before the methods that write into them run. The start-address mappers read from a
 * separate mainDevice, which VModelToModelDeviceReserve can switch to the device being backed.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        #region viewModel to model
         // chanels
        public virtual void VModelToModelChannelInterface(Thead_chanel head_chanel, Channel Channel)
        {
            // A null interface stores 0; otherwise its Index is stored. Convert.ToByte throws
            // OverflowException rather than truncating if that index is above 255.
            head_chanel.enable.select_interface = Convert.ToByte(Channel.Interface == null ? 0 : Channel.Interface.Index);

            // The selected port counts only if it is found in InterfacePortList by ==. A selection
            // that is not in the current list is written as port 0.
            EnumDescriptor ifacePort = Channel.InterfacePortList.FirstOrDefault(x => x == Channel.InterfacePort);
            head_chanel.enable.Select_port = Convert.ToByte(ifacePort == null ? 0 : ifacePort.Index);
        }

        public virtual void VModelToModelChannelProtocol(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.select_protocol = Convert.ToByte(Channel.Protocol == null ? 0 : Channel.Protocol.Index);
        }

        public virtual void VModelToModelChannelAlgoritms(Thead_chanel head_chanel, Channel Channel)
        {
            // Three flags are written as the negation of their view-model property.
            // DisableBackgroundTi = true stores 0 in Disable_background_TI, and false stores 1.
            head_chanel.enable.Disable_background_TI = Convert.ToByte(!Channel.DisableBackgroundTi);
            head_chanel.enable.Disable_background_TC = Convert.ToByte(!Channel.DisableBackgroundTs);
            head_chanel.enable.Enable_compress_tx_algoritm = Convert.ToByte(Channel.EnableCompressTxAlgoritm);
            head_chanel.enable.enable_adaptive_tc_oprosa = Convert.ToByte(Channel.EnableAdaptiveTsOprosa);
            head_chanel.enable.Disable_background_quality = Convert.ToByte(!Channel.DisableBackgroundQuality);
        }

        public virtual void VModelToModelChannelAddressing(Thead_chanel head_chanel, Channel Channel)
        {
            // Start addresses are copied directly with no conversion or range check.
            head_chanel.start_adress_TC = Channel.StartAdressTs;
            head_chanel.start_adress_TI = Channel.StartAdressTi;
            head_chanel.start_adress_TC_oprosa = Channel.StartAdressTsOprosa;
            head_chanel.start_adress_TU = Channel.StartAdressTu;
            head_chanel.start_adress_SP = Channel.StartAdressSp;
        }

        public virtual void VModelToModelChannelFar(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.far_chanel_mask_AND = Convert.ToByte(Channel.FarChanelMaskAnd);
            head_chanel.enable.far_chanel_mask_OR = Convert.ToByte(Channel.FarChanelMaskOr);
        }

        public virtual void VModelToModelChannelModbus(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.modbus_long_send = Channel.ModbusLongSend;
        }

        public virtual void VModelToModelChannelCutTime(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.cut_time_from_TC_ti = Convert.ToByte(Channel.CutTimeFromTsTi);
            head_chanel.enable.cut_time_from_TII_ti = Convert.ToByte(Channel.CutTimeFromTiiTi);
        }

        public virtual void VModelToModelChannelSelectAdrOutTable(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.select_adr_out_table = Channel.SelectAdrOutTable;
        }

        public virtual void VModelToModelChannelArchiveTi(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.archive_TI_chanel = Convert.ToByte(Channel.ArchiveTi);
        }

        public virtual void VModelToModelChannelDisableFastIP(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.disableFastIP = Convert.ToByte(Channel.DisableFastIP);
        }

        /// <summary>
        /// Runs every per-channel mapper against the same header. The caller must already have
        /// created head_chanel.enable, because most of these mappers write into it.
        /// </summary>
        public virtual void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
            VModelToModelChannelCutTime(head_chanel, Channel);
            VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
            VModelToModelChannelArchiveTi(head_chanel, Channel);
            VModelToModelChannelDisableFastIP(head_chanel, Channel);
        }

        public virtual void VModelToModelChannels()
        {
            // The list is rebuilt from scratch, so entries from any earlier call are discarded.
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < Encs3mEXConstants.channel_number; i++)
            {
                // Only slots that have a view-model channel get an entry, so the list length is
                // min(channel_number, Channels.Count). With 3 view-model channels there are 3
                // entries, and channels beyond channel_number are dropped.
                if (i < _viewModel.ChannelsSetting.Channels.Count)
                {
                    _model.head_chanels.Add(new Thead_chanel());
                    var channel = _viewModel.ChannelsSetting.Channels[i];
                    // Entries are appended in order starting from an empty list, so index i is the
                    // entry just added.
                    var head_chanel = _model.head_chanels[i];
                    // enable must exist before VModelToModelChannelMain runs, since the
                    // sub-mappers set its fields.
                    head_chanel.enable = new TEnableDisable();
                    VModelToModelChannelMain(head_chanel, channel);
                    // Cleared after mapping, so every mapped channel ends up enabled whatever the
                    // sub-mappers wrote.
                    _model.head_chanels[i].enable.disable_chanel = 0;
                }
            }
        }

        // uart
        public virtual void VModelToModelUartBaudrate(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.baudrate = AsyncPort.Baudrate;
        }

        public virtual void VModelToModelUartParity(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // parity_enable is 1 for any parity whose underlying enum value is non-zero.
            // even_parity is 1 only for Even. So Even gives 1/1, another non-zero value gives 1/0,
            // and the zero value gives 0/0.
            uart_rom.option.parity_enable = Convert.ToByte((uint)AsyncPort.Parity != 0);
            uart_rom.option.even_parity = Convert.ToByte(AsyncPort.Parity == DeviceParityEnum.Even);
        }

        public virtual void VModelToModelUartSynch(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.send_synh_on_port = Convert.ToByte(AsyncPort.Synch);
        }

        public virtual void VModelToModelUartEnableSendOnSlave(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.enable_send_on_slave = Convert.ToByte(AsyncPort.EnableSendOnSlave);
        }

        public virtual void VModelToModelUartRs485Delay(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.RS485_delay = AsyncPort.Rs485Delay;
        }

        public virtual void VModelToModelUartRxTrg(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.RxTRG = AsyncPort.RxTrg;
        }

        public virtual void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // option is recreated on every call so the parity and slave flags start from a fresh
            // object.
            uart_rom.option = new TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartRs485Delay(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
        }

        public virtual void VModelToModelUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            // Sorting by Index keeps the append order aligned with the index arithmetic below.
            var supportUart = Encs3mEXFeatures.GetSupportUart(_viewModel).OrderBy(x => x.Index).ToList();
            foreach (var item in supportUart)
            {
                _model.uart_roms.Add(new TXR16L788_config());
                // The supported UART indices must be 1-based and consecutive, because exactly one
                // entry has been appended per item. For indices 1, 2, 3, positions 0, 1, 2 are
                // read, and a gap would index past the end of the list.
                var uart_rom = _model.uart_roms[item.Index - 1];
                // Async ports are matched by Index equal to the UART index minus one.
                var async = _viewModel.AsyncPorts.ListAsyncPorts.Where(x => x.Index == item.Index - 1).FirstOrDefault();
                // With no matching async port, the entry stays as freshly constructed.
                if (async != null)
                    VModelToModelUart(uart_rom, async);
            }
        }

        // udp
        public virtual void VModelToModelUdpPortMac(TPORT_udp udp, UdpPort udpPort)
        {
            udp.MAC_broadcast = new MAC_adr();
            // A null MAC in the view model is replaced by a new object stored back into the view
            // model. This means the mapper also changes its input.
            if (udpPort.MAC_broadcast == null)
                udpPort.MAC_broadcast = new MAC_adr();
            // Only the string form is copied, so the model and view model do not share a MAC
            // object.
            udp.MAC_broadcast.MACstring = udpPort.MAC_broadcast.MACstring;
        }

        public virtual void VModelToModelUdpPortVlan(TPORT_udp udp, UdpPort udpPort)
        {
            udp.use_vlan = Convert.ToByte(udpPort.UseVlan);
            udp.VLAN = udpPort.Vlan;
        }

        public virtual void VModelToModelUdpPortIp(TPORT_udp udp, UdpPort udpPort)
        {
            udp.IP_broadcast = new IpAddress2();
            // Same as the MAC case: a null broadcast IP is first created on the view-model port,
            // and then only its string is copied.
            if (udpPort.IP_broadcast == null)
                udpPort.IP_broadcast = new IpAddress2();
            udp.IP_broadcast.IPstring = udpPort.IP_broadcast.IPstring;
        }

        public virtual void VModelToModelUdpPortPortOpros(TPORT_udp udp, UdpPort udpPort)
        {
            udp.udp_remote_port_opros = udpPort.RemotePort;
            udp.udp_local_port_opros = udpPort.LocalPort;
        }

        public virtual void VModelToModelUdpPortSynh(TPORT_udp udp, UdpPort udpPort)
        {
            udp.send_synh_on_port = Convert.ToByte(udpPort.Synhronization);
        }

        public virtual void VModelToModelUdpPortTuning(TPORT_udp udp, UdpPort udpPort)
        {
            udp.tuning = new Ttuning();
            udp.tuning.Len_of_chanel_adress = Convert.ToByte(udpPort.LenChannelAddress);
            udp.tuning.Len_of_ASDU_adress = Convert.ToByte(udpPort.LenAsduAddress);
            udp.tuning.Len_of_COT = Convert.ToByte(udpPort.LenCOT);
            udp.tuning.Len_of_element_adress = Convert.ToByte(udpPort.LenElementAddress);
        }

        /// <summary>
        /// Applies the VLAN, poll ports and address-length tuning to one UDP slot.
        /// </summary>
        public virtual void VModelToModelUdpPort(TPORT_udp udp, UdpPort udpPort)
        {
            VModelToModelUdpPortVlan(udp, udpPort);
            VModelToModelUdpPortPortOpros(udp, udpPort);
            VModelToModelUdpPortTuning(udp, udpPort);
        }

        public virtual void VModelToModelUdp()
        {
            _model.Port_udp = new List<TPORT_udp>();
            // The slot count comes from Num_Ethernet for the current SettingsVersion, not from the
            // number of view-model ports.
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                _model.Port_udp.Add(new TPORT_udp());
                var udp = _model.Port_udp[i];
                if (i < _viewModel.UdpPorts.ListUdpPorts.Count)
                {
                    var udpPort = _viewModel.UdpPorts.ListUdpPorts[i];
                    VModelToModelUdpPort(udp, udpPort);
                }
                else
                {
                    // Slots beyond the listed ports repeat the last listed port. With 2 ports and
                    // 4 slots, slots 2 and 3 copy port 1. If ListUdpPorts is empty, Last() throws
                    // InvalidOperationException.
                    var emptyUdpPort = _viewModel.UdpPorts.ListUdpPorts.Last();
                    VModelToModelUdpPort(udp, emptyUdpPort);
                }
            }
        }

        // common
        public virtual void VModelToModelCommonAskTime()
        {
            _model.common_ask_time = _viewModel.Common.CommonAskTime;
        }

        // device
        public virtual void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            // The port list depends on both the view model and this device.
            var ifacePorts = Encs3mEXFeatures.GetListDeviceInterfacePort(_viewModel, device);
            var selectedIndex = ifacePorts.IndexOf(device.Port);
            // A port not found in the list is written as 0; otherwise the listed entry's Index is
            // written.
            heading_device.port.port = (byte)(selectedIndex >= 0 ? ifacePorts[selectedIndex].Index : 0);
        }

        public virtual void VModelToModelDeviceTimeoutAfterReceive(Theading_device heading_device, Device device)
        {
            heading_device.port.timeout_after_receive = device.TimeoutAfterReceiveModel;
        }

        public virtual void VModelToModelDeviceDisablePoll(Theading_device heading_device, Device device)
        {
            heading_device.port.disable_opros = Convert.ToByte(device.DisablePoll);
        }

        public virtual void VModelToModelDeviceEnable101(Theading_device heading_device, Device device)
        {
            heading_device.port.enable101 = Convert.ToByte(device.Enable101);
        }

        public virtual void VModelToModelDeviceType(Theading_device heading_device, Device device)
        {
            var listPollingDevices = Encs3mEXFeatures.GetListPollingDevices(_viewModel);
            // First() throws InvalidOperationException if no polling device in the list has this
            // Type.
            heading_device.type_device = listPollingDevices.Where(x => x.Type == device.Type).First().TypeIndex;
        }

        public virtual void VModelToModelDeviceSynch(Theading_device heading_device, Device device)
        {
            // Stored inverted: EnableSynch = true gives disable_synh = 0.
            heading_device.port.disable_synh = Convert.ToByte(!device.EnableSynch);
        }

        public virtual void VModelToModelDeviceFarDeviceMaskOr(Theading_device heading_device, Device device)
        {
            heading_device.port.far_device_mask_OR = Convert.ToByte(device.FarDeviceMaskOr);
        }

        public virtual void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
        {
            // For Sepam and Bmrz devices, polling is always disabled and DisableTsOprosa is
            // ignored.
            if (device.Type == TypePollingDeviceEnum.Sepam || device.Type == TypePollingDeviceEnum.Bmrz)
                heading_device.port.TC_opr_disable = 1;
            else
                heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
        }

        public virtual void VModelToModelDeviceDescription(Theading_device heading_device, Device device)
        {
            heading_device.Description = device.Description;
        }

        public virtual void VModelToModelDeviceIec101Address(Theading_device heading_device, Device device)
        {
            // Avr devices always store device address 0, whatever DeviceAddress holds.
            if (device.Type == TypePollingDeviceEnum.Avr)
            {
                heading_device.link_tuning.address_device = 0;
            }
            else
            {
                heading_device.link_tuning.address_device = device.DeviceAddress;
            }
        }

        public virtual void VModelToModelDeviceIec101AsduAddress(Theading_device heading_device, Device device)
        {
            // Only IEC 101 and IEC 103 devices keep their ASDU address; all other types store 0.
            if (device.Type == TypePollingDeviceEnum.Iec101Ied || device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                heading_device.link_tuning.ASDU_address = device.AsduAddress;
            }
            else
            {
                heading_device.link_tuning.ASDU_address = 0;
            }
        }

        public virtual void VModelToModelDeviceIec101LengthTuning(Theading_device heading_device, Device device)
        {
            // tuning is created here, so this method can run on its own after link_tuning exists.
            heading_device.link_tuning.tuning = new Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = Convert.ToByte(device.LenChannelAddress);
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = Convert.ToByte(device.LenAsduAddress);
            heading_device.link_tuning.tuning.Len_of_COT = Convert.ToByte(device.LenCOT);
            heading_device.link_tuning.tuning.Len_of_element_adress = Convert.ToByte(device.LenElementAddress);
        }

        public virtual void VModelToModelDeviceIec101(Theading_device heading_device, Device device)
        {
            // link_tuning is recreated first because the three mappers below write into it.
            heading_device.link_tuning = new Tlink_tuning();
            VModelToModelDeviceIec101Address(heading_device, device);
            VModelToModelDeviceIec101AsduAddress(heading_device, device);
            VModelToModelDeviceIec101LengthTuning(heading_device, device);
        }

        public virtual void VModelToModelDeviceReserve(Theading_device heading_device, Device device, ref Device mainDevice)
        {
            // The reserve device is used only when it is set and is still present in ListDevices.
            // Otherwise mainDevice keeps the value passed in through ref.
            if (device.ReserveDevice != null && _viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) >= 0)
            {
                // A reserve device is written with the start addresses and counts of the device
                // it backs.
                mainDevice = device.ReserveDevice;
            }
        }

        public virtual void VModelToModelDeviceStartAdrTs(Theading_device heading_device, Device device, Device mainDevice)
        {
            // Reads from mainDevice rather than device, so a reserve device gets the start
            // addresses of the device it backs.
            heading_device.TC_start_adr = mainDevice.StartAdrTs;
        }

        public virtual void VModelToModelDeviceStartAdrTsOprosa(Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TCoprosa_start_adr = mainDevice.StartAdrTsOprosa;
        }

        public virtual void VModelToModelDeviceStartAdrTi(Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TI_start_adr = mainDevice.StartAdrTi;
        }

        public virtual void VModelToModelDeviceStartAdrTu(Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TU_start_adr = mainDevice.StartAdrTu;
        }

        /// <summary>
        /// Expects mainDevice to be resolved already, for example by VModelToModelDeviceReserve.
        /// Passing the device itself writes its own start addresses.
        /// </summary>
        public virtual void VModelToModelDeviceStartAdrParameters(Theading_device heading_device, Device device, Device mainDevice)
        {
            VModelToModelDeviceStartAdrTs(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTsOprosa(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTi(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTu(heading_device, device, mainDevice);
        }
        #endregion
    }
}

/*
 * Copies the editor's view model (_viewModel) into the binary Encm3V5 device model (_model):
 * channel headers, UART settings, the UDP port, the common ask time and the per-device headings.
 * The list builders (VModelToModelChannels, VModelToModelUarts, VModelToModelUdp) each replace a
 * list on _model with new entries and pass each entry, with its view-model counterpart, to a
 * per-item mapper. Each per-item mapper runs a fixed series of small virtual steps that a subclass
 * can override one at a time. The parent mappers create the nested objects that the steps write
 * into, such as enable, option and link_tuning, so they must run before those steps. The device
 * heading methods fill a Theading_device that the caller supplies, and several take a separate
 * mainDevice that supplies start addresses and parameter counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {
        /// <summary>
        /// Stores the two far-channel masks in the channel's enable block as bytes, converted with
        /// Convert.ToByte.
        /// </summary>
        public virtual void VModelToModelChannelFar(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.far_chanel_mask_AND = Convert.ToByte(Channel.FarChanelMaskAnd);
            head_chanel.enable.far_chanel_mask_OR = Convert.ToByte(Channel.FarChanelMaskOr);
        }
        public virtual void VModelToModelChannelModbus(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.modbus_long_send = Channel.ModbusLongSend;
        }

        /// <summary>
        /// Converts both cut-time options with Convert.ToByte into the enable block, the TS option
        /// into cut_time_from_TC_ti and the TII option into cut_time_from_TII_ti.
        /// </summary>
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
        /// Runs every channel mapper, in this order, on the same header. The last six write into
        /// head_chanel.enable, so the caller must create that object first.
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
        /// <summary>
        /// Builds at most 16 channel headers, one for each view-model channel in order, so header i
        /// always matches channel i. With 3 channels the list holds 3 entries, and any channels
        /// past the sixteenth are ignored.
        /// </summary>
        public virtual void VModelToModelChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < 16; i++)
            {
                if (i < _viewModel.ChannelsSetting.Channels.Count)
                {
                    _model.head_chanels.Add(new Thead_chanel());
                    Channel Channel = _viewModel.ChannelsSetting.Channels[i];
                    Thead_chanel head_chanel = _model.head_chanels[i];
                    // The enable block is created here, before VModelToModelChannelMain, because
                    // the sub-mappers assign its fields without allocating it.
                    head_chanel.enable = new TEnableDisable();
                    VModelToModelChannelMain(head_chanel, Channel);
                    // Written after the mappers run, so every mapped channel ends up with
                    // disable_chanel at 0 whatever the mappers set.
                    _model.head_chanels[i].enable.disable_chanel = 0x0;
                }
            }
        }
        public virtual void VModelToModelUartBaudrate(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.baudrate = AsyncPort.Baudrate;
        }
        public virtual void VModelToModelUartParity(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // Encodes the parity enum into two flags. NotSetting gives enable 0 and even 0, Even
            // gives 1 and 1, and any other value (such as odd) gives 1 and 0.
            uart_rom.option.parity_enable = Convert.ToByte(AsyncPort.Parity != DeviceParityEnum.NotSetting);
            uart_rom.option.even_parity = Convert.ToByte(AsyncPort.Parity == DeviceParityEnum.Even);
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
        /// <summary>
        /// Allocates a new option block before the steps run, because the parity and send-on-slave
        /// steps write into uart_rom.option.
        /// </summary>
        public virtual void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option = new TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartRs485Delay(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
        }
        /// <summary>
        /// Always produces exactly three UART entries. Entries with a matching async port are
        /// filled through VModelToModelUart. The others keep whatever the TXR16L788_config
        /// constructor leaves, and this method allocates no option block for them.
        /// </summary>
        public virtual void VModelToModelUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < 3; i++)
            {
                _model.uart_roms.Add(new TXR16L788_config());
                if (i < _viewModel.AsyncPorts.ListAsyncPorts.Count)
                {
                    VModelToModelUart(_model.uart_roms[i], _viewModel.AsyncPorts.ListAsyncPorts[i]);
                }
            }
        }
        public virtual void VModelToModelUdpPortVlan(TPORT_udp udp, UdpPort udpPort)
        {
            // The VLAN flag is converted with Convert.ToByte, and the VLAN number is copied as is.
            udp.use_vlan = Convert.ToByte(udpPort.UseVlan);
            udp.VLAN = udpPort.Vlan;
        }
        public virtual void VModelToModelUdpPortPortOpros(TPORT_udp udp, UdpPort udpPort)
        {
            udp.udp_remote_port_opros = udpPort.RemotePort;
            udp.udp_local_port_opros = udpPort.LocalPort;
        }
        /// <summary>
        /// Replaces any existing tuning block, then writes the four field-length settings, each
        /// converted with Convert.ToByte.
        /// </summary>
        public virtual void VModelToModelUdpPortTuning(TPORT_udp udp, UdpPort udpPort)
        {
            udp.tuning = new Ttuning();
            udp.tuning.Len_of_chanel_adress = Convert.ToByte(udpPort.LenChannelAddress);
            udp.tuning.Len_of_ASDU_adress = Convert.ToByte(udpPort.LenAsduAddress);
            udp.tuning.Len_of_COT = Convert.ToByte(udpPort.LenCOT);
            udp.tuning.Len_of_element_adress = Convert.ToByte(udpPort.LenElementAddress);
        }
        public virtual void VModelToModelUdpPort(TPORT_udp udp, UdpPort udpPort)
        {
            VModelToModelUdpPortVlan(udp, udpPort);
            VModelToModelUdpPortPortOpros(udp, udpPort);
            VModelToModelUdpPortTuning(udp, udpPort);
        }
        /// <summary>
        /// Always builds exactly one UDP port entry. It is filled only when the view model lists at
        /// least one UDP port, and only the first listed port is used.
        /// </summary>
        public virtual void VModelToModelUdp()
        {
            _model.Port_udp = new List<TPORT_udp>();
            for (int i = 0; i < 1; i++)
            {
                _model.Port_udp.Add(new TPORT_udp());
                TPORT_udp udp =  _model.Port_udp[i];
                if (i < _viewModel.UdpPorts.ListUdpPorts.Count)
                {
                    UdpPort udpPort = _viewModel.UdpPorts.ListUdpPorts[i];
                    VModelToModelUdpPort(udp, udpPort);
                }
            }
        }
        public virtual void VModelToModelCommonAskTime()
        {
            _model.common_ask_time = _viewModel.Common.CommonAskTime;
        }
        public virtual void VModelToModelDeviceDescription(Theading_device heading_device, Device device)
        {
            heading_device.Description = device.Description;
        }
        /// <summary>
        /// Looks up the device's port among the interfaces offered for this device. It stores the
        /// matching descriptor's Index, not its list position, and stores 0 when the port is not in
        /// the list. Internal devices then have the result overwritten with 6, whatever port was
        /// selected.
        /// </summary>
        public virtual void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            List<EnumDescriptor > listInterfaces = Encm3V5Features.GetListDeviceInterfacePort(_viewModel, device);
            int indexPortInt = listInterfaces.IndexOf(device.Port);
            heading_device.port.port = (byte)(indexPortInt >= 0 ? listInterfaces[indexPortInt].Index : 0);
            if (device.Type == TypePollingDeviceEnum.Internal)
            {
                heading_device.port.port = 6;
            }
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
        /// <summary>
        /// Maps the device type to the first polling-device descriptor with the same Type and
        /// stores its TypeIndex. First() throws InvalidOperationException when no descriptor
        /// matches.
        /// </summary>
        public virtual void VModelToModelDeviceType(Theading_device heading_device, Device device)
        {
            List<PollingDeviceDescriptor> listPollingDevices = Encm3V5Features.GetListPollingDevices(_viewModel);
            heading_device.type_device = listPollingDevices.Where(x => x.Type == device.Type).First().TypeIndex;

        }
        public virtual void VModelToModelDeviceSynch(Theading_device heading_device, Device device)
        {
            // Inverted flag: EnableSynch true stores 0 in disable_synh, and false stores 1.
            heading_device.port.disable_synh = Convert.ToByte(!device.EnableSynch);
        }
        public virtual void VModelToModelDeviceFarDeviceMaskOr(Theading_device heading_device, Device device)
        {
            heading_device.port.far_device_mask_OR = Convert.ToByte(device.FarDeviceMaskOr);
        }
        public virtual void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
        {
            heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
        }
        public virtual void VModelToModelDeviceReserve(Theading_device heading_device, Device device, Device mainDevice)
        {
            if ((device.ReserveDevice != null) && (_viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) >= 0))
            {
                mainDevice = device.ReserveDevice;
            }
        }
        /// <summary>
        /// Reads from mainDevice rather than device, so the start address comes from whichever
        /// device the caller passes as main.
        /// </summary>
        public virtual void VModelToModelDeviceStartAdrTs(Theading_device heading_device, Device device, Device mainDevice)
        {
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
        /// <summary>
        /// Writes the TS, TS-poll and TI start addresses, all taken from mainDevice.
        /// </summary>
        public virtual void VModelToModelDeviceStartAdrParameters(Theading_device heading_device, Device device, Device mainDevice)
        {
            VModelToModelDeviceStartAdrTs(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTsOprosa(heading_device, device, mainDevice);
            VModelToModelDeviceStartAdrTi(heading_device, device, mainDevice);
        }
        /// <summary>
        /// Each count takes only the parameters of one type whose IsUse is set, and always reads
        /// mainDevice. For example, 5 Ts parameters with 3 in use give num_TC 3, and 4 used
        /// TsOprosa entries give num_TCoprosa 3.
        /// </summary>
        public virtual void VModelToModelDeviceNumParameters(Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.num_TC = (ushort)(mainDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).Where(p => p.IsUse).ToList().Count);
            ushort tcOpros = (ushort)(mainDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList().Count);
            // The TsOprosa count is written as the used count minus one. Zero entries also give
            // 0, so one entry and none produce the same value.
            heading_device.num_TCoprosa = (ushort)(tcOpros == 0 ? 0 : tcOpros - 1);
            heading_device.num_TI = (ushort)(mainDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList().Count);
            heading_device.num_TU = (ushort)(mainDevice.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Tu).Where(p => p.IsUse).ToList().Count);
        }
        /// <summary>
        /// Keeps an existing EthernetDevice and creates one only when it is missing, but always
        /// replaces its IP with a new IpAddress2 built from the device's IP string.
        /// </summary>
        public virtual void VModelToModelDeviceIP(Theading_device heading_device, Device device)
        {
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new TEthernetDevice();
            }
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;
        }
        /// <summary>
        /// Clears the heading's password and writes exactly 8 bytes: the device's bytes, then zero
        /// padding, with anything past eight dropped. A 5-byte password becomes those 5 bytes
        /// followed by three 0 bytes, and a 10-byte password keeps only its first 8.
        /// </summary>
        public virtual void VModelToModelDevicePassword(Theading_device heading_device, Device device)
        {
            heading_device.password.Clear();
            for (int j = 0; j < 8; j++)
            {
                if (j < device.Password.Count)
                {
                    heading_device.password.Add(device.Password[j]);
                }
                else
                {
                    heading_device.password.Add(0x0);
                }
            }
        }
        /// <summary>
        /// Writes one byte per TS parameter and then one per TI parameter, in list order: 1 when
        /// the parameter is in use and 0 otherwise. Unused parameters still take a slot, so list
        /// length equals the parameter count. Unlike the count and start-address steps, this reads
        /// from device, not a mainDevice.
        /// </summary>
        public virtual void VModelToModelDeviceParameters(Theading_device heading_device, Device device)
        {
            List<ParameterAddress> listTs = device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ts).ToList();
            heading_device.select_TC.Clear();
            for (int k = 0; k < listTs.Count; k++)
            {
                if (listTs[k].IsUse == true)
                {
                    heading_device.select_TC.Add(0x1);
                }
                else
                {
                    heading_device.select_TC.Add(0x0);
                }
            }

            List<ParameterAddress> listTi = device.Parameters.Where(x => x.ParameterType == ParameterTypeEnum.Ti).ToList();
            heading_device.select_TI.Clear();
            for (int k = 0; k < listTi.Count; k++)
            {
                if (listTi[k].IsUse == true)
                {
                    heading_device.select_TI.Add(0x1);
                }
                else
                {
                    heading_device.select_TI.Add(0x0);
                }
            }
        }
        /// <summary>
        /// AVR devices always get link address 0, and every other type takes the configured
        /// DeviceAddress.
        /// </summary>
        public virtual void VModelToModelDeviceIec101Address(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr)
            {
                heading_device.link_tuning.address_device = 0;
            }
            else
            {
                heading_device.link_tuning.address_device = device.DeviceAddress;
            }
        }
        /// <summary>
        /// Only IEC 101 and IEC 103 IED devices carry their configured ASDU address, and all other
        /// types get 0.
        /// </summary>
        public virtual void VModelToModelDeviceIec101AsduAddress(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Iec101 || device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                heading_device.link_tuning.ASDU_address = device.AsduAddress;
            }
            else
            {
                heading_device.link_tuning.ASDU_address = 0;
            }
        }
        /// <summary>
        /// TCP-port devices get length 1 for all four fields whatever is configured. Other devices
        /// take their settings, converted to byte and then widened to ushort.
        /// </summary>
        public virtual void VModelToModelDeviceIec101LengthTuning(Theading_device heading_device, Device device)
        {
            heading_device.link_tuning.tuning = new Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = (ushort)(device.IsTcpPort ? 1 : Convert.ToByte(device.LenChannelAddress));
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = (ushort)(device.IsTcpPort ? 1 : Convert.ToByte(device.LenAsduAddress));
            heading_device.link_tuning.tuning.Len_of_COT = (ushort)(device.IsTcpPort ? 1 : Convert.ToByte(device.LenCOT));
            heading_device.link_tuning.tuning.Len_of_element_adress = (ushort)(device.IsTcpPort ? 1 : Convert.ToByte(device.LenElementAddress));
        }
        /// <summary>
        /// Allocates link_tuning first, because the address, ASDU and length steps all write into
        /// it.
        /// </summary>
        public virtual void VModelToModelDeviceIec101(Theading_device heading_device, Device device)
        {
            heading_device.link_tuning = new Tlink_tuning();
            VModelToModelDeviceIec101Address(heading_device, device);
            VModelToModelDeviceIec101AsduAddress(heading_device, device);
            VModelToModelDeviceIec101LengthTuning(heading_device, device);
        }
        /// <summary>
        /// Stores the group number minus one, so group 1 is written as nomer100_gr 0 and group 2 as
        /// 1.
        /// </summary>
        public virtual void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
        {
            heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
            heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);
        }
        /// <summary>
        /// Replaces the heading's GOOSE subscriber with a new one filled from the GOOSE device:
        /// control block identity, destination address, VLAN/priority and the behaviour flags.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriber(Theading_device heading_device, GooseDevice device)
        {

            heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.Ied = device.Ied;
            heading_device.GooseSubscriber.Ld = device.Ld;
            heading_device.GooseSubscriber.Name = device.GoCBName;
            heading_device.GooseSubscriber.DataSet = device.DataSet;
            heading_device.GooseSubscriber.GoID = device.GoID;
            heading_device.GooseSubscriber.ConfRev = device.ConfRev;
            heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            // Reads a ushort from bytes 4 and 5 of the destination MAC, so the array needs at
            // least six bytes. BitConverter uses machine byte order, so on a little-endian
            // platform a MAC ending in 01:02 gives 0x0201.
            heading_device.GooseSubscriber.DstAddress.Addr = BitConverter.ToUInt16(device.DstAddressAddr.MAC.ToArray(),4);

            heading_device.GooseSubscriber.DstAddress.VLAN = device.DstAddressVLAN;
            // Adds the priority shifted left by 13, placing it in bits 13 to 15 above the VLAN ID.
            // VLAN 100 with priority 4 gives 100 + 32768 = 32868 (0x8064).
            heading_device.GooseSubscriber.DstAddress.VLAN += (ushort)(device.DstAddressPriority<<13);

            heading_device.GooseSubscriber.DstAddress.APPID = device.DstAddressAPPID;
            heading_device.GooseSubscriber.ignorVLAN = Convert.ToByte(device.IgnoreVlan);
            heading_device.GooseSubscriber.useSrcAddr = Convert.ToByte(device.UseSrcAddr);
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr();
            // A new MAC_adr is created and filled from the source MAC string, so the subscriber
            // does not share the view model's MAC object.
            heading_device.GooseSubscriber.SrcAddr.MACstring = device.SrcAddr.MACstring;
            heading_device.GooseSubscriber.enableTestMode = Convert.ToByte(device.EnableTestMode);
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(device.CheckTime);
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(device.CheckTest);

        }

    }
}

/*
 * Maps a device's stored configuration to and from its editing view model, extending the previous
 * parser with more settings. It adds a UART send-on-slave flag, IEC 101 length-field flags for UDP
 * ports, channels and devices, and device descriptions. It also adds GOOSE subscriber settings
 * with their external parameters, and extra settings for ModbusIed and A1800 devices.
 * ModelToVModel and VModelToModel run fixed sequences of per-section steps, and the device, UART
 * and UDP overrides chain into the new virtual helpers. Each save-side override creates a fresh
 * model sub-object before its helpers fill it, so no value from an earlier save survives.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Every helper is public virtual and takes the view-model and model objects as arguments, so a
    /// later parser can override one field group without repeating its caller's sequence.
    /// </summary>
    public class Encs3mV2V4Parser : Encs3mV2V3Parser
    {
        #region Overrides of Encs3mParserBase

        /// <inheritdoc />
        public override void ModelToVModel(ViewModel.Encs3mV2ViewModel viewModel)
        {
            // Only the final AVR step receives the view model; the earlier steps take no
            // arguments, so they work on state held by the parser instance.
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            ModelToVModelAvr(viewModel);
        }

        /// <inheritdoc />
        public override void VModelToModel(ViewModel.Encs3mV2ViewModel viewModel)
        {
            // Save mirrors load but in its own order, ending with AVR; reordering is only safe
            // where a step does not read model fields written by an earlier one.
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelIec104();
            VModelToModelTuWaitRingModem();
            VModelToModelEphemeralPort();
            VModelToModelChannels();
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelGroupTsOprosa();
            VModelToModelNtp();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelAvr();
        }

        #endregion

        #region Uart

        /// <summary>
        /// Convert.ToBoolean on the stored byte treats any nonzero value as enabled. A stored 2
        /// reads as true and is written back as 1 by the matching save helper.
        /// </summary>
        public virtual void ModelToVModelUartEnableSendOnSlave(ViewModel.AsyncPort AsyncPort, Model.TXR16L788_config uart_rom)
        {
            AsyncPort.EnableSendOnSlave = Convert.ToBoolean(uart_rom.option.enable_send_on_slave);
        }

        /// <inheritdoc />
        public override void ModelToVModelUart(ViewModel.AsyncPort AsyncPort, Model.TXR16L788_config uart_rom)
        {
            // The send-on-slave flag is read between parity and RS-485 delay, matching the order
            // of VModelToModelUart.
            ModelToVModelUartBaudrate(AsyncPort,uart_rom);
            ModelToVModelUartParity(AsyncPort,uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort,uart_rom);
            ModelToVModelUartRs485Delay(AsyncPort,uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
        }

        #endregion

        #region Udp

        /// <summary>
        /// Each stored byte becomes a boolean flag, with nonzero meaning true. The same four flags
        /// exist on channels and devices, read from their own tuning blocks.
        /// </summary>
        public virtual void ModelToVModelUdpPortTuning(ViewModel.UdpPort udpPort, Model.TPORT_udp udp)
        {
            udpPort.LenChannelAddress = Convert.ToBoolean(udp.tuning.Len_of_chanel_adress);
            udpPort.LenAsduAddress = Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress);
            udpPort.LenCOT = Convert.ToBoolean(udp.tuning.Len_of_COT);
            udpPort.LenElementAddress = Convert.ToBoolean(udp.tuning.Len_of_element_adress);
        }

        /// <inheritdoc />
        public override void ModelToVModelUdpPort(ViewModel.UdpPort udpPort, Model.TPORT_udp udp)
        {
            // Tuning is read last, after the VLAN and polling-port fields inherited from the base
            // parser.
            ModelToVModelUdpPortVlan(udpPort,udp);
            ModelToVModelUdpPortPortOpros(udpPort,udp);
            ModelToVModelUdpPortTuning(udpPort,udp);
        }

        #endregion

        #region Channel

        /// <inheritdoc />
        public override void ModelToVModelChannelIec101Len(ViewModel.Channel Channel, Model.Thead_chanel head_chanel)
        {
            // These are the channel's own tuning bytes. On save the last three are forced to 1
            // when the interface port index is 0, so they read back as true in that case.
            Channel.LenChannelAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress);
            Channel.LenAsduAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress);
            Channel.LenCOT = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT);
            Channel.LenElementAddress = Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress);
        }

        #endregion

        #region Device

        /// <summary>
        /// Description is copied as is, with no null or length handling here.
        /// </summary>
        public virtual void ModelToVModelDeviceDescription(ViewModel.Device device, Model.Theading_device heading_device)
        {
            device.Description = heading_device.Description;
        }

        /// <inheritdoc />
        public override void ModelToVModelDeviceIec101(ViewModel.Device device, Model.Theading_device heading_device)
        {
            // Without a link-tuning block the method returns early, leaving the device's addresses
            // and length flags at whatever values they already held.
            if (heading_device.link_tuning == null)
            {
                return;
            }
            device.DeviceAddress = heading_device.link_tuning.address_device;
            device.AsduAddress = heading_device.link_tuning.ASDU_address;
            device.LenChannelAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_chanel_adress);
            device.LenAsduAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_ASDU_adress);
            device.LenCOT = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_COT);
            device.LenElementAddress = Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_element_adress);
        }

        /// <summary>
        /// This is only called for Goose devices, and it does nothing when the stored header has no
        /// subscriber block.
        /// </summary>
        public virtual void ModelToVModelDeviceGooseSubscriber(ViewModel.GooseDevice device, Model.Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }
            device.Ied = heading_device.GooseSubscriber.Ied;
            device.Ld = heading_device.GooseSubscriber.LogicalDevice;
            device.GoCBName = heading_device.GooseSubscriber.Name;
            device.DataSet = heading_device.GooseSubscriber.DataSet;
            device.GoID = heading_device.GooseSubscriber.GooseId;
            device.ConfRev = heading_device.GooseSubscriber.ConfRev;
            // The destination MAC is rebuilt from these four fixed leading bytes followed by the
            // bytes of Addr. Only the tail is stored: the save side keeps just MAC bytes 4 and 5,
            // and BitConverter uses the same byte order both ways.
            byte[] magicMAC = {0x01, 0x0C, 0xCD, 0x01};
            device.DstAddressAddr.MACstring =
                new MAC_adr(
                    magicMAC.Concat(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.Addr)).ToArray()
                ).MACstring;
            // The stored VLAN word packs the VLAN id into its low 12 bits and the priority into
            // bits 13 to 15; bit 12 is not read. For example, 0x8064 gives VLAN 100 and priority
            // 4.
            device.DstAddressVLAN = (ushort)(heading_device.GooseSubscriber.DstAddress.VLAN & 0xFFF);
            device.DstAddressPriority = (byte)((heading_device.GooseSubscriber.DstAddress.VLAN >> 13) & 0b111);
            device.DstAddressAPPID = heading_device.GooseSubscriber.DstAddress.APPID;
            device.IgnoreVlan = Convert.ToBoolean(heading_device.GooseSubscriber.ignorVLAN);
            device.UseSrcAddr = Convert.ToBoolean(heading_device.GooseSubscriber.useSrcAddr);
            device.SrcAddr.MACstring = heading_device.GooseSubscriber.SrcAddr.MACstring;
            device.EnableTestMode = Convert.ToBoolean(heading_device.GooseSubscriber.enableTestMode);
        }

        /// <summary>
        /// A dataset index of 255 marks a part (structure, value, quality or time) as unused. The
        /// raw index is still copied even when it is 255, so the editor keeps it while the enable
        /// flag is false.
        /// </summary>
        public virtual void ModelToVModelDeviceGooseSubscriberExternalParameter(ViewModel.GooseSubscriberParameterAddress ExtParameter, Model.TExternalParameter ExternalParameter)
        {
            ExtParameter.Id = ViewModel.Encs3mV2Features.GetGooseSubscriberIdExternalParameter(ExternalParameter.Id);
            ExtParameter.ObjectPath = ExternalParameter.ObjectPath;
            ExtParameter.StructureDataSetIndexEnable = ExternalParameter.Structure_DataSetParameterIndex != 255;
            ExtParameter.StructureDataSetIndex = ExternalParameter.Structure_DataSetParameterIndex;
            ExtParameter.ValuePath = ExternalParameter.ValuePath;
            ExtParameter.StValDataSetIndexEnable = ExternalParameter.StVal_DataSetParameterIndex != 255;
            ExtParameter.StValDataSetIndex = ExternalParameter.StVal_DataSetParameterIndex;
            ExtParameter.QualityPath = ExternalParameter.QualityPath;
            ExtParameter.qDataSetIndexEnable = ExternalParameter.q_DataSetParameterIndex != 255;
            ExtParameter.qDataSetIndex = ExternalParameter.q_DataSetParameterIndex;
            ExtParameter.TimePath = ExternalParameter.TimePath;
            ExtParameter.tDataSetIndexEnable = ExternalParameter.t_DataSetParameterIndex != 255;
            ExtParameter.tDataSetIndex = ExternalParameter.t_DataSetParameterIndex;
        }

        /// <summary>
        /// View-model Ts parameters are paired by position with the stored ExternalDI list.
        /// Parameters beyond the stored count keep their current values, and stored entries beyond
        /// the Ts count are ignored.
        /// </summary>
        public virtual void ModelToVModelDeviceGooseSubscriberExternalParameters(ViewModel.GooseDevice device, Model.Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }
            // Every Ts parameter of a Goose device must be a GooseSubscriberParameterAddress,
            // otherwise the cast below throws InvalidCastException.
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts).ToList();
            for (var i = 0; i < parameters.Count; i++)
            {
                var param = (ViewModel.GooseSubscriberParameterAddress) parameters[i];
                if (heading_device.GooseSubscriber.ExternalDI.Count <= i)
                {
                    continue;
                }
                var externalParameter = heading_device.GooseSubscriber.ExternalDI[i];
                ModelToVModelDeviceGooseSubscriberExternalParameter(param, externalParameter);
            }
        }

        /// <summary>
        /// ModbusIed devices keep their settings in the port fields named ignorVLAN, useSrcAddr and
        /// enableTestMode. The meaning of those bytes therefore depends on the device type. Only
        /// TuMode goes through a boolean conversion; the other two are assigned directly.
        /// </summary>
        public virtual void ModelToVModelDeviceModbusIed(ViewModel.ModbusDevice device, Model.Theading_device heading_device)
        {
            device.TuType = heading_device.port.ignorVLAN;
            device.TuMode = Convert.ToBoolean(heading_device.port.useSrcAddr);
            device.TuInverse = heading_device.port.enableTestMode;
        }
        /// <summary>
        /// A1800 devices reuse the port's ignorVLAN byte as the synchronisation-mode flag, with
        /// nonzero meaning true.
        /// </summary>
        public virtual void ModelToVModelDeviceA1800(ViewModel.A1800Device device, Model.Theading_device heading_device)
        {
            device.A1800SynchMode = Convert.ToBoolean(heading_device.port.ignorVLAN);
        }

        /// <inheritdoc />
        public override void ModelToVModelDeviceMain(ViewModel.Device device, Model.Theading_device heading_device)
        {
            // Common fields are read first, then the type-specific block, then the reserve,
            // parameter counts, start addresses, IP and password.
            ModelToVModelDeviceDescription(device, heading_device);
            ModelToVModelDevicePort(device,heading_device);
            ModelToVModelDeviceTimeoutAfterReceive(device,heading_device);
            ModelToVModelDeviceDisablePoll(device,heading_device);
            ModelToVModelDeviceEnable101(device,heading_device);
            ModelToVModelDeviceSynch(device,heading_device);
            ModelToVModelDeviceFarDeviceMaskOr(device,heading_device);
            ModelToVModelDeviceDisableTsOprosa(device,heading_device);
            ModelToVModelDeviceIec101(device,heading_device);
            // The casts assume a device's Type matches its view-model class; a Goose type on a
            // device that is not a GooseDevice throws.
            if (device.Type == ViewModel.TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((ViewModel.GooseDevice)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed((ViewModel.ModbusDevice)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((ViewModel.A1800Device)device, heading_device);
            }
            ModelToVModelDeviceReserve(device,heading_device);
            // Parameter counts are read back only for ModbusRtu, ModbusIed and Goose devices.
            // Other types keep the counts they already have.
            if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusRtu ||
                device.Type == ViewModel.TypePollingDeviceEnum.ModbusIed ||
                device.Type == ViewModel.TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceNumParameters(device,heading_device);
            }
            ModelToVModelDeviceStartAdrParameters(device,heading_device);
            // Goose devices are identified by their subscriber settings, so no IP address is read
            // for them.
            if (device.Type != ViewModel.TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceIP(device, heading_device);
            }
            ModelToVModelDevicePassword(device,heading_device);
            // External parameters come after the count and start-address steps, because they pair
            // with the device's Parameters list as it stands at that point.
            if (device.Type == ViewModel.TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriberExternalParameters((ViewModel.GooseDevice)device, heading_device);
            }
            // UpdateParameters is called last, after every field that can affect the parameter
            // list has been set.
            device.UpdateParameters();
        }

        #endregion

        #region VModelToModel

        #region Uart

        /// <summary>
        /// Convert.ToByte on a boolean writes 1 for true and 0 for false.
        /// </summary>
        public virtual void VModelToModelUartEnableSendOnSlave(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            uart_rom.option.enable_send_on_slave = Convert.ToByte(AsyncPort.EnableSendOnSlave);
        }

        /// <inheritdoc />
        public override void VModelToModelUart(Model.TXR16L788_config uart_rom, ViewModel.AsyncPort AsyncPort)
        {
            // A fresh option object is created before the helpers run, so any option field that
            // none of them sets is saved at its default value rather than kept from an earlier
            // save.
            uart_rom.option = new Model.TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartRs485Delay(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
        }

        #endregion

        #region Udp

        public virtual void VModelToModelUdpPortTuning(Model.TPORT_udp udp, ViewModel.UdpPort udpPort)
        {
            // A new Ttuning replaces any existing block, so all four length bytes always come from
            // the view model as 0 or 1.
            udp.tuning = new Model.Ttuning();
            udp.tuning.Len_of_chanel_adress = Convert.ToByte(udpPort.LenChannelAddress);
            udp.tuning.Len_of_ASDU_adress = Convert.ToByte(udpPort.LenAsduAddress);
            udp.tuning.Len_of_COT = Convert.ToByte(udpPort.LenCOT);
            udp.tuning.Len_of_element_adress = Convert.ToByte(udpPort.LenElementAddress);
        }

        /// <inheritdoc />
        public override void VModelToModelUdpPort(Model.TPORT_udp udp, ViewModel.UdpPort udpPort)
        {
            VModelToModelUdpPortVlan(udp, udpPort);
            VModelToModelUdpPortPortOpros(udp, udpPort);
            VModelToModelUdpPortTuning(udp,udpPort);
        }

        #endregion

        #region Channel

        /// <inheritdoc />
        public override void VModelToModelChannelIec101Len(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            // The channel-address length is written before the branch, so it always comes from the
            // view model. A null InterfacePort falls through to the view-model values for the
            // other three lengths.
            head_chanel.chanel_tuning.tuning = new Model.Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = Convert.ToByte(Channel.LenChannelAddress);
            if (Channel.InterfacePort != null && Channel.InterfacePort.EnumIndex == 0)
            {
                //Так по умолчанию указаны длины в микропрограмме, раз не растройки формата, то они и указаны в микропрограмме.
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = 1;
                head_chanel.chanel_tuning.tuning.Len_of_COT = 1;
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = 1;
                // Returning here skips the view-model values for the ASDU, COT and element
                // lengths.
                return;
            }
            head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = Convert.ToByte(Channel.LenAsduAddress);
            head_chanel.chanel_tuning.tuning.Len_of_COT = Convert.ToByte(Channel.LenCOT);
            head_chanel.chanel_tuning.tuning.Len_of_element_adress = Convert.ToByte(Channel.LenElementAddress);
        }

        #endregion

        #region Device

        /// <summary>
        /// Runs right after the port block is recreated in VModelToModelDeviceMain.
        /// </summary>
        public virtual void VModelToModelDeviceDescription(Model.Theading_device heading_device, ViewModel.Device device)
        {
            heading_device.Description = device.Description;
        }

        /// <inheritdoc />
        public override void VModelToModelDeviceIec101Address(Model.Theading_device heading_device, ViewModel.Device device)
        {
            // AVR devices always get device address 0, whatever the view model holds.
            if (device.Type == ViewModel.TypePollingDeviceEnum.Avr)
            {
                heading_device.link_tuning.address_device = 0;   
            }
            else
            {
                heading_device.link_tuning.address_device = device.DeviceAddress;   
            }
        }

        /// <summary>
        /// Only ModbusRtu and Iec103Ied devices keep their ASDU address; every other type is saved
        /// with 0.
        /// </summary>
        public virtual void VModelToModelDeviceIec101AsduAddress(Model.Theading_device heading_device, ViewModel.Device device)
        {
            if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusRtu ||
                device.Type == ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                heading_device.link_tuning.ASDU_address = device.AsduAddress;
            }
            else
            {
                heading_device.link_tuning.ASDU_address = 0;
            }
        }

        /// <summary>
        /// Unlike the channel version, the device version writes all four flags straight from the
        /// view model, with no interface-port special case.
        /// </summary>
        public virtual void VModelToModelDeviceIec101LengthTuning(Model.Theading_device heading_device, ViewModel.Device device)
        {
            heading_device.link_tuning.tuning = new Model.Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = Convert.ToByte(device.LenChannelAddress);
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = Convert.ToByte(device.LenAsduAddress);
            heading_device.link_tuning.tuning.Len_of_COT = Convert.ToByte(device.LenCOT);
            heading_device.link_tuning.tuning.Len_of_element_adress = Convert.ToByte(device.LenElementAddress);
        }

        /// <inheritdoc />
        public override void VModelToModelDeviceIec101(Model.Theading_device heading_device, ViewModel.Device device)
        {
            // The link-tuning block is recreated before the three helpers run, because they write
            // into it without a null check.
            heading_device.link_tuning = new Model.Tlink_tuning();
            VModelToModelDeviceIec101Address(heading_device,device);
            VModelToModelDeviceIec101AsduAddress(heading_device,device);
            VModelToModelDeviceIec101LengthTuning(heading_device,device);
        }

        /// <summary>
        /// A new subscriber block replaces any existing one, so the external-parameter step that
        /// follows always finds it non-null.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriber(Model.Theading_device heading_device, ViewModel.GooseDevice device)
        {
            heading_device.GooseSubscriber = new Model.TGooseSubscriber();
            heading_device.GooseSubscriber.Ied = device.Ied;
            heading_device.GooseSubscriber.LogicalDevice = device.Ld;
            heading_device.GooseSubscriber.Name = device.GoCBName;
            heading_device.GooseSubscriber.DataSet = device.DataSet;
            heading_device.GooseSubscriber.GooseId = device.GoID;
            heading_device.GooseSubscriber.ConfRev = device.ConfRev;
            heading_device.GooseSubscriber.DstAddress = new Model.TDstAddress();
            // Only bytes 4 and 5 of the six-byte MAC are stored. The first four are dropped and
            // restored as a fixed prefix when loading, so any different leading bytes entered in
            // the editor are lost.
            heading_device.GooseSubscriber.DstAddress.Addr =
                BitConverter.ToUInt16(device.DstAddressAddr.MAC.ToArray(), 4);
            heading_device.GooseSubscriber.DstAddress.VLAN = device.DstAddressVLAN;
            // The priority is added in at bit 13 above the VLAN id. For example, VLAN 100 with
            // priority 4 stores 100 + 32768 = 32868 (0x8064).
            heading_device.GooseSubscriber.DstAddress.VLAN += (ushort)(device.DstAddressPriority << 13);
            heading_device.GooseSubscriber.DstAddress.APPID = device.DstAddressAPPID;
            heading_device.GooseSubscriber.ignorVLAN = Convert.ToByte(device.IgnoreVlan);
            heading_device.GooseSubscriber.useSrcAddr = Convert.ToByte(device.UseSrcAddr);
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr();
            heading_device.GooseSubscriber.SrcAddr.MACstring = device.SrcAddr.MACstring;
            heading_device.GooseSubscriber.enableTestMode = Convert.ToByte(device.EnableTestMode);
        }

        /// <summary>
        /// Each of the four parts is saved only when its enable flag is set. A disabled part is
        /// written as index 0xFF with an empty path, which the load side reads back as disabled.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriberExternalParameter(ViewModel.GooseSubscriberParameterAddress ExtDI, Model.TExternalParameter ExternalDI)
        {
            ExternalDI.Id = ExtDI.Id.EnumIndex;
            if (ExtDI.StructureDataSetIndexEnable)
            {
                ExternalDI.Structure_DataSetParameterIndex = ExtDI.StructureDataSetIndex;
                ExternalDI.ObjectPath = ExtDI.ObjectPath;
            }
            else
            {
                ExternalDI.Structure_DataSetParameterIndex = 0xFF;
                ExternalDI.ObjectPath = string.Empty;
            }
            if (ExtDI.StValDataSetIndexEnable)
            {
                ExternalDI.StVal_DataSetParameterIndex = ExtDI.StValDataSetIndex;
                ExternalDI.ValuePath = ExtDI.ValuePath;
            }
            else
            {
                ExternalDI.StVal_DataSetParameterIndex = 0xFF;
                ExternalDI.ValuePath = string.Empty;
            }
            if (ExtDI.qDataSetIndexEnable)
            {
                ExternalDI.q_DataSetParameterIndex = ExtDI.qDataSetIndex;
                ExternalDI.QualityPath = ExtDI.QualityPath;
            }
            else
            {
                ExternalDI.q_DataSetParameterIndex = 0xFF;
                ExternalDI.QualityPath = string.Empty;
            }
            if (ExtDI.tDataSetIndexEnable)
            {
                ExternalDI.t_DataSetParameterIndex = ExtDI.tDataSetIndex;
                ExternalDI.TimePath = ExtDI.TimePath;
            }
            else
            {
                ExternalDI.t_DataSetParameterIndex = 0xFF;
                ExternalDI.TimePath = string.Empty;
            }
        }

        /// <summary>
        /// The ExternalDI list is rebuilt from scratch on each save.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriberExternalParameters(Model.Theading_device heading_device, ViewModel.GooseDevice device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                return;
            }
            heading_device.GooseSubscriber.ExternalDI = new List<Model.TExternalParameter>();
            // Only Ts parameters marked IsUse are written, in list order. Loading pairs stored
            // entries with all Ts parameters by position, so saved entries line up with the first
            // used ones.
            var parameters = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts)
                .Where(p => p.IsUse).ToList();
            for (var i = 0; i < parameters.Count; i++)
            {
                var param = (ViewModel.GooseSubscriberParameterAddress) parameters[i];
                var externalParameter = new Model.TExternalParameter();
                VModelToModelDeviceGooseSubscriberExternalParameter(param, externalParameter);
                heading_device.GooseSubscriber.ExternalDI.Add(externalParameter);
            }
        }

        /// <summary>
        /// The same three port bytes that the load side reads for ModbusIed devices are written
        /// here. The port block is new at this point, so fields not written stay at their defaults.
        /// </summary>
        public virtual void VModelToModelDeviceModbusIed(Model.Theading_device heading_device, ViewModel.ModbusDevice device)
        {
            heading_device.port.ignorVLAN = Convert.ToByte(device.TuType);
            heading_device.port.useSrcAddr = Convert.ToByte(device.TuMode);
            heading_device.port.enableTestMode = Convert.ToByte(device.TuInverse);
        }
        /// <summary>
        /// Only ignorVLAN is written for A1800 devices; the other port bytes keep their defaults
        /// from the new port block.
        /// </summary>
        public virtual void VModelToModelDeviceA1800(Model.Theading_device heading_device, ViewModel.A1800Device device)
        {
            heading_device.port.ignorVLAN = Convert.ToByte(device.A1800SynchMode);
        }

        /// <inheritdoc />
        public override void VModelToModelDeviceSpecific(Model.Theading_device heading_device,
            ViewModel.Device device)
        {
            // For Goose devices the subscriber block must be written before the external
            // parameters, since the second step returns early when the block is null.
            if (device.Type == ViewModel.TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (ViewModel.GooseDevice) device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (ViewModel.GooseDevice)device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ViewModel.ModbusDevice) device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (ViewModel.A1800Device) device);
            }
            // Every device type except ModbusRtu has its parameters written here; ModbusRtu
            // parameters are not written by this method.
            if(device.Type!=ViewModel.TypePollingDeviceEnum.ModbusRtu)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }

        /// <inheritdoc />
        public override void VModelToModelDeviceMain(Model.Theading_device heading_device, ViewModel.Device device)
        {
            // The port block is recreated first so that the common helpers and the type-specific
            // writes in VModelToModelDeviceSpecific all land on the same fresh object.
            heading_device.port = new Model.TDevice();
            VModelToModelDeviceDescription(heading_device, device);
            VModelToModelDevicePort(heading_device,device);
            VModelToModelDeviceTimeoutAfterReceive(heading_device,device);
            VModelToModelDeviceDisablePoll(heading_device,device);
            VModelToModelDeviceEnable101(heading_device,device);
            VModelToModelDeviceSynch(heading_device,device);
            VModelToModelDeviceFarDeviceMaskOr(heading_device,device);
            VModelToModelDeviceDisableTsOprosa(heading_device,device);
            // The type is written before the IEC 101 block, although the address helpers decide
            // from the view model's Type rather than the stored one.
            VModelToModelDeviceType(heading_device,device);
            VModelToModelDeviceIec101(heading_device,device);
            // A reserve device reads its start addresses and counts from the device it backs.
            ViewModel.Device intDevice = device;
            // The reserve step may replace intDevice through the ref argument, and the next two
            // steps read their values from whatever device it leaves there.
            VModelToModelDeviceReserve(heading_device,device, ref intDevice);
            VModelToModelDeviceStartAdrParameters(heading_device,device, intDevice);
            VModelToModelDeviceNumParameters(heading_device,device, intDevice);
            VModelToModelDeviceIP(heading_device,device);
            VModelToModelDevicePassword(heading_device,device);
            // The type-specific step runs last, after the port block and the common fields have
            // been filled in.
            VModelToModelDeviceSpecific(heading_device,device);
        }

        #endregion

        #endregion


    }
}

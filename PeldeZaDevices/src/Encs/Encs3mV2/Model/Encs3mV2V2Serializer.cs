/*
 * Converts a device configuration model to and from a fixed-layout binary image in the V02 format.
 * Deserialize and Serialize first set the shared fields (the reader or writer, the model and the
 * byte buffer). They then call DeserializeList or SerializeList, which walk the same sections in
 * the same order, and each UnPack method consumes exactly the bytes its matching Pack method
 * produces. When packing, lists shorter than their fixed slot count are padded with filler bytes,
 * and several sections expand bit fields into per-flag properties or 0/1 byte lists. Because every
 * step is virtual, a subclass can override one section while the rest of the layout stays the
 * same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Bradalia.Common;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// The fields _reader, _writer, _model, _bytes and _heapClass hold the state of a single call
    /// and are not passed between steps, so each Deserialize or Serialize call overwrites whatever
    /// the previous call left in them.
    /// </summary>
    public class Encs3mV2V2Serializer : Encs3mV2BinarySerializer
    {
        /// <summary>
        /// Sets the sizes wherever the layout depends on the version.
        /// Encs3mV2Constants.max_support_device decides how many device slots are read and written,
        /// and TGroup_descriptor_length decides the filler size of an unused group slot.
        /// </summary>
        protected override Encs3mV2Version Version => Encs3mV2Version.V02;

        #region Public methods

        /// <summary>
        /// Reads the whole image, section by section, from the current reader position into a new
        /// model. Nothing here checks the total length of the input against the layout.
        /// </summary>
        public override Encs3mV2Model Deserialize(ByteReader reader)
        {
            // These fields are set before DeserializeList because every UnPack method reads from
            // _reader and writes into _model instead of taking them as parameters.
            _reader = reader;
            _model = new Encs3mV2Model();
            _heapClass = new HeapClass();

            DeserializeList();
            return _model;
        }

        /// <summary>
        /// Packs the model into an in-memory list first and hands the writer one array at the end,
        /// so nothing reaches the writer if a Pack step throws part way through. The call also
        /// changes the model it is given: heap is replaced by an empty list, and a null info_string
        /// becomes an empty string.
        /// </summary>
        public override void Serialize(ByteWriter writer, Encs3mV2Model model)
        {
            _writer = writer;
            _model = model;
            // _bytes must start empty, because PackPassword computes its checksum over _bytes from
            // offset 8 and so assumes the buffer begins with this call's device info.
            _bytes = new List<byte>();
            _heapClass = new HeapClass();

            _model.heap = new List<byte>();

            SerializeList();
            _writer.Write(_bytes.ToArray());
        }

        #endregion

        #region Pack and unpack methods

        #region Serialize

        /// <summary>
        /// The order of these calls is the binary layout itself and must stay identical to
        /// SerializeList. UnPackDevices must also run before UnPackParametersTu, because that step
        /// adjusts each TU local address using the device list already read into the model.
        /// </summary>
        public virtual void DeserializeList()
        {
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackInfoString();
            UnPackNetBiosNames();
            UnPackGlobal104();
            UnPackTuWaitRingModem();
            UnPackEphemeralPort();
            UnPackChannels();
            UnPackUarts();
            UnPackUdp();
            UnPackCommonAskTime();
            UnPackDevices();
            UnPackTsOprosDescripter();
            UnPackNtp();
            UnPackParametersTi();
            UnPackParametersTs();
            UnPackParametersTsOprosa();
            UnPackParametersTu();
            UnPackGroupTiParameters();
            UnPackGroupTsParameters();
            UnPackGroups();
        }

        /// <summary>
        /// Mirror of DeserializeList. Inserting, removing or reordering a step here without making
        /// the same change there shifts every later field, and the image no longer reads back.
        /// </summary>
        public virtual void SerializeList()
        {
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackInfoString();
            PackNetBiosNames();
            PackGlobal104();
            PackTuWaitRingModem();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackUdp();
            PackCommonAskTime();
            PackDevices();
            PackTsOprosDescripter();
            PackNtp();
            PackParametersTi();
            PackParametersTs();
            PackParametersTsOprosa();
            PackParametersTu();
            PackGroupTiParameters();
            PackGroupTsParameters();
            PackGroups();
        }

        #endregion

        #region Deserialize methods

        /// <summary>
        /// Eight bytes: a version word and then a date word, each read as a UInt32 and wrapped in
        /// its own type. PackPassword skips exactly these first 8 bytes when it computes its
        /// checksum.
        /// </summary>
        public virtual void UnPackDeviceInfo()
        {
            _model.deviceInfo = new DeviceInfo(
                    new DeviceVersion(_reader.ReadUInt32()),
                    new DeviceDate(_reader.ReadUInt32())
                );
        }

        /// <summary>
        /// Two 4-byte addresses back to back, 8 bytes in all. The model list gets exactly two
        /// entries here, while PackMyIp accepts fewer and fills the gap.
        /// </summary>
        public virtual void UnPackMyIp()
        {
            var ipList = new IpAddress2[2];
            for (int i = 0; i < 2; i++)
            {
                ipList[i] = new IpAddress2(_reader.ReadBytes(4));
            }

            _model.MyIP = new List<IpAddress2>(ipList);
        }

        /// <summary>
        /// One UInt32 whose bits 0 to 6 carry seven flags, each stored as 0 or 1. Bits 7 to 31 are
        /// ignored on read and written as zero by PackGlobalEnableDisable. Example: a word of 0x22
        /// sets IP_ENABLE_DHCP1 (bit 1) and IP_ENABLE_NBNS2 (bit 5) and clears the other five.
        /// </summary>
        public virtual void UnPackGlobalEnableDisable()
        {
            var enableDisable = _reader.ReadUInt32();

            _model.EnableDisable = new TGlobalEnableDisable();

            _model.EnableDisable.select_GPS_104 = Convert.ToByte((enableDisable >> 0) & 0x1);
            _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte((enableDisable >> 1) & 0x1);
            _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte((enableDisable >> 2) & 0x1);
            _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte((enableDisable >> 3) & 0x1);
            _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte((enableDisable >> 4) & 0x1);
            _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte((enableDisable >> 5) & 0x1);
            _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte((enableDisable >> 6) & 0x1);
        }

        /// <summary>
        /// The layout is a length byte, a 31-byte text field in code page 1251 and a 2-byte
        /// checksum. The text is the first length bytes of the field, cut at the first zero byte.
        /// Example: length 3 with a field starting "abc" and then zeros gives "abc", and length 0
        /// gives an empty string. A length above 31 simply takes the whole field.
        /// </summary>
        public virtual void UnPackPassword()
        {
            var passwordLength = _reader.ReadByte();

            _model.password = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(31)
                .Take(passwordLength).TakeWhile(x => x != 0).ToArray());

            var crc = _reader.ReadUInt16();
        }

        /// <summary>
        /// A fixed field of Encs3mV2Constants.length_of_info bytes in code page 1251. The string
        /// ends at the first zero byte, so a field of all zeros gives an empty string.
        /// </summary>
        public virtual void UnPackInfoString()
        {
            _model.info_string = Encoding.GetEncoding(1251)
                .GetString(_reader.ReadBytes(Encs3mV2Constants.length_of_info)
                    .TakeWhile(x => x != 0).ToArray());
        }

        /// <summary>
        /// Two fixed fields of nb_name_lan_maxLength bytes each, decoded like the info string and
        /// cut at the first zero. The list holds exactly two names, either of which can be empty.
        /// </summary>
        public virtual void UnPackNetBiosNames()
        {
            var netBiosNames = new string[2];
            for (int i = 0; i < 2; i++)
            {
                netBiosNames[i] = Encoding.GetEncoding(1251)
                    .GetString(_reader.ReadBytes(Encs3mV2Constants.nb_name_lan_maxLength)
                    .TakeWhile(x => x != 0).ToArray());
            }

            _model.nb_name_lan = new List<string>(netBiosNames);
        }

        /// <summary>
        /// Two 8-byte blocks with the same layout (k, w, then three UInt16 timeouts), Ethernet
        /// first and GPRS second. They are followed by 2 filler bytes that are skipped, 18 bytes in
        /// all.
        /// </summary>
        public virtual void UnPackGlobal104()
        {
            _model.global_104eth = new Iec104GlobalSettings();
            _model.global_104eth.k = _reader.ReadByte();
            _model.global_104eth.w = _reader.ReadByte();
            _model.global_104eth.Timeout1 = _reader.ReadUInt16();
            _model.global_104eth.Timeout2 = _reader.ReadUInt16();
            _model.global_104eth.Timeout3 = _reader.ReadUInt16();

            _model.global_104gprs = new Iec104GlobalSettings();
            _model.global_104gprs.k = _reader.ReadByte();
            _model.global_104gprs.w = _reader.ReadByte();
            _model.global_104gprs.Timeout1 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout2 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout3 = _reader.ReadUInt16();

            _reader.ReadBytes(2);
        }

        public virtual void UnPackTuWaitRingModem()
        {
            _model.TU_wait_ring_modem = _reader.ReadUInt32();
        }

        public virtual void UnPackEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _reader.ReadUInt16();
            _model.EPHEMERAL_PORT_END = _reader.ReadUInt16();
        }

        /// <summary>
        /// The first 6 bytes of a 32-byte channel record: a 4-byte IP and then a 2-byte port. The
        /// record continues with 4 bytes of addresses, a 2-byte tuning word, a 4-byte enable word
        /// and 16 bytes of start addresses.
        /// </summary>
        public virtual void UnPackChannelEthernet(Thead_chanel head_chanel)
        {
            head_chanel.IP = new IpAddress2(_reader.ReadBytes(4));
            head_chanel.port = _reader.ReadUInt16();
        }

        public virtual void UnPackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            head_chanel.chanel_tuning.address_device = _reader.ReadUInt16();
            head_chanel.chanel_tuning.ASDU_address = _reader.ReadUInt16();
        }

        /// <summary>
        /// Only bits 0 to 3 of the word are used, and each becomes a 0/1 length flag. Example:
        /// 0x0005 sets Len_of_chanel_adress and Len_of_COT to 1 and the other two flags to 0.
        /// </summary>
        public virtual void UnPackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            var tuning = _reader.ReadUInt16();
            head_chanel.chanel_tuning.Len_of_chanel_adress = (byte)((tuning >> 0) & 0x01);
            head_chanel.chanel_tuning.Len_of_ASDU_adress = (byte)((tuning >> 1) & 0x01);
            head_chanel.chanel_tuning.Len_of_COT = (byte)((tuning >> 2) & 0x01);
            head_chanel.chanel_tuning.Len_of_element_adress = (byte)((tuning >> 3) & 0x01);
        }

        /// <summary>
        /// The tuning object must exist before the helpers run, because both of them write into
        /// head_chanel.chanel_tuning. In the image the address pair comes before the flag word.
        /// </summary>
        public virtual void UnPackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            head_chanel.chanel_tuning = new Tlink_tuning();
            UnPackChannelTlinkTuningAddress(head_chanel);
            UnPackChannelTlinkTuningTuning(head_chanel);
        }

        /// <summary>
        /// Bits 0 to 7 of the 32-bit channel word hold one flag each, from enable_TU at bit 0 to IV
        /// at bit 7.
        /// </summary>
        public virtual void UnPackChannelEnabledisableFirstByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_TU = (enabledisable >> 0) & 0x01;
            head_chanel.enable.enable_programming = (enabledisable >> 1) & 0x01;
            head_chanel.enable.enable_synh_time = (enabledisable >> 2) & 0x01;
            head_chanel.enable.enable_sverhadaptive = (enabledisable >> 3) & 0x01;
            head_chanel.enable.overwrite_default_port = (enabledisable >> 4) & 0x01;
            head_chanel.enable.active_socket = (enabledisable >> 5) & 0x01;
            head_chanel.enable.NT = (enabledisable >> 6) & 0x01;
            head_chanel.enable.IV = (enabledisable >> 7) & 0x01;
        }

        /// <summary>
        /// Bits 8 to 13 hold a 3-bit protocol number, the disable flag at bit 11 and a 2-bit port
        /// selector at bits 12 and 13. Example: the word 0x2500 gives select_protocol 5,
        /// disable_chanel 0 and Select_port 2.
        /// </summary>
        public virtual void UnPackChannelEnabledisableSecondByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.select_protocol = (enabledisable >> 8) & 0x07;
            head_chanel.enable.disable_chanel = (enabledisable >> 11) & 0x01;
            head_chanel.enable.Select_port = (enabledisable >> 12) & 0x03;
        }

        /// <summary>
        /// Bits 16 to 19 carry four more flags. Bits 14, 15 and 20 to 31 are not decoded by any of
        /// the byte helpers.
        /// </summary>
        public virtual void UnPackChannelEnabledisableThirdByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.Disable_background_TI = (enabledisable >> 16) & 0x01;
            head_chanel.enable.Disable_background_TC = (enabledisable >> 17) & 0x01;
            head_chanel.enable.Enable_compress_tx_algoritm = (enabledisable >> 18) & 0x01;
            head_chanel.enable.enable_adaptive_tc_oprosa = (enabledisable >> 19) & 0x01;
        }

        /// <summary>
        /// Decodes nothing from bits 24 to 31. A subclass can override it to decode that byte.
        /// </summary>
        public virtual void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel, uint enabledisable)
        {

        }

        /// <summary>
        /// The word is read once and passed to every byte helper, so all of them pick their bits
        /// from the same value and none of them moves the reader. The enable object is replaced
        /// before the helpers run.
        /// </summary>
        public virtual void UnPackChannelEnabledisable(Thead_chanel head_chanel)
        {
            var enabledisable = _reader.ReadUInt32();
            head_chanel.enable = new TEnableDisable();

            UnPackChannelEnabledisableFirstByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableSecondByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableThirdByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableFourthByte(head_chanel, enabledisable);
        }

        /// <summary>
        /// The last 16 bytes of the channel record: four UInt32 start addresses in the order TI,
        /// TC, TC_oprosa, TU.
        /// </summary>
        public virtual void UnPackChannelAddressing(Thead_chanel head_chanel)
        {
            head_chanel.start_adress_TI = _reader.ReadUInt32();
            head_chanel.start_adress_TC = _reader.ReadUInt32();
            head_chanel.start_adress_TC_oprosa = _reader.ReadUInt32();
            head_chanel.start_adress_TU = _reader.ReadUInt32();
        }

        /// <summary>
        /// The four parts are read in the same order PackChannel writes them, 32 bytes per channel.
        /// </summary>
        public virtual void UnPackChannel(Thead_chanel head_chanel)
        {
            UnPackChannelEthernet(head_chanel);
            UnPackChannelTlinkTuning(head_chanel);
            UnPackChannelEnabledisable(head_chanel);
            UnPackChannelAddressing(head_chanel);
        }

        /// <summary>
        /// Reads every one of the channel_number slots, including the disabled placeholders written
        /// by PackChannelEmpty, so the list length equals channel_number.
        /// </summary>
        public virtual void UnPackChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < Encs3mV2Constants.channel_number; i++)
            {
                var item = new Thead_chanel();
                UnPackChannel(item);
                _model.head_chanels.Add(item);
            }
        }

        /// <summary>
        /// Bit 0 of the option byte is parity_enable and bit 1 is even_parity. UnPackUartSynch
        /// takes bit 2 of the same byte.
        /// </summary>
        public virtual void UnPackUartMain(TXR16L788_config_option config_option, byte option)
        {
            config_option.parity_enable = (byte)((option >> 0) & 0x01);
            config_option.even_parity = (byte)((option >> 1) & 0x01);
        }

        public virtual void UnPackUartSynch(TXR16L788_config_option config_option, byte option)
        {
            config_option.send_synh_on_port = (byte)((option >> 2) & 0x01);
        }

        public virtual void UnPackUartOption(TXR16L788_config_option config_option, byte option)
        {
            UnPackUartMain(config_option, option);
            UnPackUartSynch(config_option, option);
        }

        /// <summary>
        /// An 8-byte UART record: a UInt32 baud rate, a delay byte, an RxTRG byte, an option byte
        /// and one alignment byte that is skipped.
        /// </summary>
        public virtual void UnPackUart(TXR16L788_config config)
        {
            config.baudrate = _reader.ReadUInt32();
            config.RS485_delay = _reader.ReadByte();
            config.RxTRG = _reader.ReadByte();
            var option = _reader.ReadByte();
            config.option = new TXR16L788_config_option();
            UnPackUartOption(config.option, option);
            _reader.ReadBytes(1);
        }

        /// <summary>
        /// Reads all uart_number records. A slot that PackUarts filled with eight 0xFF bytes comes
        /// back as an entry with baud rate 0xFFFFFFFF and all three option bits set.
        /// </summary>
        public virtual void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < Encs3mV2Constants.uart_number; i++)
            {
                var item = new TXR16L788_config();
                UnPackUart(item);
                _model.uart_roms.Add(item);
            }
        }

        public virtual void UnPackUdpPortMac(TPORT_udp udp)
        {
            udp.MAC_broadcast = new MAC_adr(_reader.ReadBytes(6));
        }

        public virtual void UnPackUdpPortVlan(TPORT_udp udp)
        {
            udp.VLAN = _reader.ReadUInt16();
        }

        public virtual void UnPackUdpPortIp(TPORT_udp udp)
        {
            udp.IP_broadcast = new IpAddress2(_reader.ReadBytes(4));
        }

        public virtual void UnPackUdpPortPortOpros(TPORT_udp udp)
        {
            udp.udp_remote_port_opros = _reader.ReadUInt16();
            udp.udp_local_port_opros = _reader.ReadUInt16();
        }

        public virtual void UnPackUdpPortUseVlan(TPORT_udp udp, byte enable)
        {
            udp.use_vlan = (byte)((enable >> 0) & 0x01);
        }

        public virtual void UnPackUdpPortSynh(TPORT_udp udp, byte enable)
        {
            udp.send_synh_on_port = (byte)((enable >> 1) & 0x01);
        }

        /// <summary>
        /// The flag byte holds use_vlan in bit 0 and send_synh_on_port in bit 1. The other bits are
        /// ignored.
        /// </summary>
        public virtual void UnPackUdpPortEnable(TPORT_udp udp)
        {
            var enable = _reader.ReadByte();

            UnPackUdpPortUseVlan(udp, enable);
            UnPackUdpPortSynh(udp, enable);
        }

        /// <summary>
        /// An 18-byte UDP port record: MAC 6 bytes, VLAN 2, IP 4, the remote and local poll ports 2
        /// each, a flag byte and one filler byte that is skipped.
        /// </summary>
        public virtual void UnPackUdpPort(TPORT_udp udp)
        {
            UnPackUdpPortMac(udp);
            UnPackUdpPortVlan(udp);
            UnPackUdpPortIp(udp);
            UnPackUdpPortPortOpros(udp);
            UnPackUdpPortEnable(udp);
            _reader.ReadBytes(1);
        }

        /// <summary>
        /// Two UDP records, 36 bytes. Both slots are read even when they hold filler.
        /// </summary>
        public virtual void UnPackUdp()
        {
            _model.Port_udp = new List<TPORT_udp>();
            for (int i = 0; i < 2; i++)
            {
                var item = new TPORT_udp();
                UnPackUdpPort(item);
                _model.Port_udp.Add(item);
            }
        }

        /// <summary>
        /// Two bytes that sit between the UDP block and the device count.
        /// </summary>
        public virtual void UnPackCommonAskTime()
        {
            _model.common_ask_time = _reader.ReadUInt16();
        }

        public virtual void UnPackDevicePortPort(Theading_device heading_device, byte value)
        {
            heading_device.port.Port = (byte)((value >> 0) & 0x0f);
        }

        public virtual void UnPackDevicePortTimeoutAfterReceive(Theading_device heading_device, byte value)
        {
            heading_device.port.timeout_after_receive = (byte)((value >> 4) & 0x0f);
        }

        /// <summary>
        /// The low nibble of the first device byte is the port number (0 to 15), and the high
        /// nibble is timeout_after_receive. Example: 0x53 gives Port 3 and timeout 5.
        /// </summary>
        public virtual void UnPackDevicePortFirstByte(Theading_device heading_device)
        {
            var port = _reader.ReadByte();
            heading_device.port = new TDevice();

            UnPackDevicePortPort(heading_device, port);
            UnPackDevicePortTimeoutAfterReceive(heading_device, port);
        }

        public virtual void UnPackDevicePortDisableOpros(Theading_device heading_device, byte value)
        {
            heading_device.port.disable_opros = (byte)((value >> 0) & 0x01);
            
        }

        public virtual void UnPackDevicePortEnable101(Theading_device heading_device, byte value)
        {
            heading_device.port.enable101 = (byte)((value >> 1) & 0x01);
        }

        public virtual void UnPackDevicePortSynch(Theading_device heading_device, byte value)
        {
            heading_device.port.disable_synh = (byte)((value >> 2) & 0x01);
        }

        /// <summary>
        /// The second device byte holds disable_opros in bit 0, enable101 in bit 1 and disable_synh
        /// in bit 2. The upper five bits are ignored.
        /// </summary>
        public virtual void UnPackDevicePortSecondByte(Theading_device heading_device)
        {
            var value = _reader.ReadByte();

            UnPackDevicePortDisableOpros(heading_device, value);
            UnPackDevicePortEnable101(heading_device, value);
            UnPackDevicePortSynch(heading_device, value);
        }

        public virtual void UnPackDevicePort(Theading_device heading_device)
        {
            UnPackDevicePortFirstByte(heading_device);
            UnPackDevicePortSecondByte(heading_device);
        }

        public virtual void UnPackDeviceType(Theading_device heading_device)
        {
            heading_device.type_device = _reader.ReadByte();
        }

        public virtual void UnPackDeviceTuningAddress(Theading_device heading_device)
        {
            heading_device.link_tuning.address_device = _reader.ReadUInt16();
            heading_device.link_tuning.ASDU_address = _reader.ReadUInt16();
        }

        /// <summary>
        /// The same 4-bit length word as in the channel tuning, split into four 0/1 flags.
        /// </summary>
        public virtual void UnPackDeviceTuningLen(Theading_device heading_device)
        {
            var lens = _reader.ReadUInt16();
            heading_device.link_tuning.Len_of_chanel_adress = (byte)((lens >> 0) & 0x01);
            heading_device.link_tuning.Len_of_ASDU_adress = (byte)((lens >> 1) & 0x01);
            heading_device.link_tuning.Len_of_COT = (byte)((lens >> 2) & 0x01);
            heading_device.link_tuning.Len_of_element_adress = (byte)((lens >> 3) & 0x01);
        }

        public virtual void UnPackDeviceTuning(Theading_device heading_device)
        {
            // link_tuning must be created before the two helpers, which both write into it.
            heading_device.link_tuning = new Tlink_tuning();
            UnPackDeviceTuningAddress(heading_device);
            UnPackDeviceTuningLen(heading_device);
        }

        public virtual void UnPackDeviceNameDevice(Theading_device heading_device)
        {
            heading_device.name_device = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTsStartAddress(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTsOprosaStartAddress(Theading_device heading_device)
        {
            heading_device.TCoprosa_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTiStartAddress(Theading_device heading_device)
        {
            heading_device.TI_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTuStartAddress(Theading_device heading_device)
        {
            heading_device.TU_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTs(Theading_device heading_device)
        {
            heading_device.num_TC = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTsOprosa(Theading_device heading_device)
        {
            heading_device.num_TCoprosa = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTi(Theading_device heading_device)
        {
            heading_device.num_TI = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTu(Theading_device heading_device)
        {
            heading_device.num_TU = _reader.ReadUInt16();
        }

        /// <summary>
        /// Eight UInt16 values: the four start addresses first and then the four counts. Both
        /// groups use the order TC, TC_oprosa, TI, TU, which differs from the TI-first order of the
        /// channel start addresses. Together they take 16 bytes.
        /// </summary>
        public virtual void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            UnPackDeviceParametersTsStartAddress(heading_device);
            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            UnPackDeviceParametersTiStartAddress(heading_device);
            UnPackDeviceParametersTuStartAddress(heading_device);
            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }

        /// <summary>
        /// An existing EthernetDevice is kept and only its IP is replaced. One is created when it
        /// is missing so that the IP has an object to go into.
        /// </summary>
        public virtual void UnPackDeviceIp(Theading_device heading_device)
        {
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new TEthernetDevice();
            }

            heading_device.EthernetDevice.IP = new IpAddress2(_reader.ReadBytes(4));
        }

        /// <summary>
        /// Eight raw bytes, kept as they are with no decoding or trimming.
        /// </summary>
        public virtual void UnPackDevicePassword(Theading_device heading_device)
        {
            heading_device.password = new System.Collections.ObjectModel.ObservableCollection<byte>();
            for (int i = 0; i < 8; i++)
            {
                heading_device.password.Add(_reader.ReadByte());
            }
        }

        /// <summary>
        /// Two UInt64 masks, TC then TI, each expanded into 64 entries of 0 or 1, where entry i
        /// comes from bit i. Example: a TC word of 5 sets entries 0 and 2 to 1 and the other 62
        /// entries to 0.
        /// </summary>
        public virtual void UnPackDeviceSelectedParameters(Theading_device heading_device)
        {
            heading_device.select_TC =
                    new System.Collections.ObjectModel.ObservableCollection<byte>();
            var select_TC = _reader.ReadUInt64();

            for (int i = 0; i < 64; i++)
            {
                heading_device.select_TC.Add((byte)((select_TC >> i) & 0x01));
            }

            heading_device.select_TI =
                    new System.Collections.ObjectModel.ObservableCollection<byte>();

            var select_TI = _reader.ReadUInt64();
            for (int i = 0; i < 64; i++)
            {
                heading_device.select_TI.Add((byte)((select_TI >> i) & 0x01));
            }
        }

        /// <summary>
        /// A 56-byte device record: port byte, flag byte, type byte, one skipped filler byte, 6
        /// bytes of link tuning, a 2-byte name, 16 bytes of start addresses and counts, a 4-byte
        /// IP, an 8-byte password and 16 bytes of TC and TI selection masks.
        /// </summary>
        public virtual void UnPackDevice(Theading_device heading_device)
        {
            UnPackDevicePort(heading_device);
            UnPackDeviceType(heading_device);
            _reader.ReadBytes(1);

            UnPackDeviceTuning(heading_device);
            UnPackDeviceNameDevice(heading_device);
            UnPackDeviceParametersStartAndCountAddress(heading_device);
            UnPackDeviceIp(heading_device);
            UnPackDevicePassword(heading_device);
            UnPackDeviceSelectedParameters(heading_device);
        }

        /// <summary>
        /// A UInt16 count comes before max_support_device(Version) fixed slots of 56 bytes each.
        /// Only the first count slots are decoded and the rest are skipped whole. Example: count 3
        /// with 10 slots reads 3 devices and skips 7 × 56 = 392 bytes. A count above the slot
        /// number still stops at the last slot.
        /// </summary>
        public virtual void UnPackDevices()
        {
            var numSupportDevices = _reader.ReadUInt16();
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < Encs3mV2Constants.max_support_device(Version); i++)
            {
                if (i < numSupportDevices)
                {
                    var item = new Theading_device();
                    UnPackDevice(item);
                    _model.heading_devices.Add(item);
                }
                else
                {
                    _reader.ReadBytes(56);
                }
            }
        }

        /// <summary>
        /// 12 bytes: two periodic entries, each a UInt16 transmit time plus a UInt16 channel mask,
        /// then the adaptive mask and mask100. Each mask is expanded by UnPackChannelMask into one
        /// 0/1 entry per channel.
        /// </summary>
        public virtual void UnPackTsOprosDescripter()
        {
            _model.TC_opr_descriptor = new TTC_opr_descriptor();
            _model.TC_opr_descriptor.periodic_algoritm = new List<Tperiodic_algoritm>();

            for (int i = 0; i < 2; i++)
            {
                var item = new Tperiodic_algoritm();

                item.time_transmit = _reader.ReadUInt16();

                item.mask = new List<byte>();
                var maska = _reader.ReadUInt16();
                UnPackChannelMask(item.mask, maska);

                _model.TC_opr_descriptor.periodic_algoritm.Add(item);
            }

            _model.TC_opr_descriptor.mask_adaptive = new List<byte>();
            var mask_adaptive = _reader.ReadUInt16();
            UnPackChannelMask(_model.TC_opr_descriptor.mask_adaptive, mask_adaptive);

            _model.TC_opr_descriptor.mask100 = new List<byte>();
            var mask100 = _reader.ReadUInt16();
            UnPackChannelMask(_model.TC_opr_descriptor.mask100, mask100);
        }

        /// <summary>
        /// A 24-byte NTP block. The first UInt32 holds four flags in bits 0 to 3 and a signed UTC
        /// shift in bits 8 to 15. After it come the multicast IP, the multicast MAC, the request
        /// interval, the server IP, the port override and 2 filler bytes that are skipped.
        /// </summary>
        public virtual void UnPackNtp()
        {
            _model.NTP_adj = new TNTP_adj();
            _model.NTP_adj.NTPEnableDisable = new TNTPEnableDisable();
            var NTPEnableDisable = _reader.ReadUInt32();
            _model.NTP_adj.NTPEnableDisable.Send_time_request = (byte)((NTPEnableDisable >> 0) & 0x01);
            _model.NTP_adj.NTPEnableDisable.Receive_multicast_NTP_time = (byte)((NTPEnableDisable >> 1) & 0x01);
            _model.NTP_adj.NTPEnableDisable.eth1 = (byte)((NTPEnableDisable >> 2) & 0x01);
            _model.NTP_adj.NTPEnableDisable.Overwrite_default_NTP_port = (byte)((NTPEnableDisable >> 3) & 0x01);
            // The byte is reinterpreted as signed. Example: bits 8 to 15 equal to 0xFD give 253,
            // and the sbyte cast turns that into -3.
            _model.NTP_adj.NTPEnableDisable.shift_from_UTC = (sbyte)((NTPEnableDisable >> 8) & 0xFF);

            _model.NTP_adj.NTP_multicast = new IpAddress2(_reader.ReadBytes(4));
            _model.NTP_adj.MAC_multicast = new MAC_adr(_reader.ReadBytes(6));
            _model.NTP_adj.time_to_send_time_request = _reader.ReadUInt16();
            _model.NTP_adj.NTP_server = new IpAddress2(_reader.ReadBytes(4));
            _model.NTP_adj.Overwrite_NTP_port = _reader.ReadUInt16();
            _reader.ReadBytes(2);
        }

        /// <summary>
        /// Each of the max_TI_parameters entries is 4 bytes: a UInt16 address and then a UInt16
        /// channel mask. Every slot is kept, including filler slots, which read back as address
        /// 0xFFFF with every channel bit set.
        /// </summary>
        public virtual void UnPackParametersTi()
        {
            _model.convert_table_TI = new Tconvert_table();
            _model.convert_table_TI.convert_adress_mask = new List<Tconvert_adress_mask>();

            for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i++)
            {
                var item = new Tconvert_adress_mask();
                item.adress = _reader.ReadUInt16();
                item.mask = new List<byte>();
                var maska = _reader.ReadUInt16();
                UnPackChannelMask(item.mask, maska);

                _model.convert_table_TI.convert_adress_mask.Add(item);
            }
        }

        /// <summary>
        /// The same 4-byte entry layout as the TI table, repeated for max_TC_parameters entries.
        /// </summary>
        public virtual void UnPackParametersTs()
        {
            _model.convert_table_TC = new Tconvert_table();
            _model.convert_table_TC.convert_adress_mask = new List<Tconvert_adress_mask>();

            for (int i = 0; i < Encs3mV2Constants.max_TC_parameters; i++)
            {
                var item = new Tconvert_adress_mask();
                item.adress = _reader.ReadUInt16();
                item.mask = new List<byte>();
                var maska = _reader.ReadUInt16();
                UnPackChannelMask(item.mask, maska);


                _model.convert_table_TC.convert_adress_mask.Add(item);
            }
        }

        /// <summary>
        /// The same 4-byte entry layout again, repeated for max_TC_opr_parameters entries.
        /// </summary>
        public virtual void UnPackParametersTsOprosa()
        {
            _model.convert_table_TC_opr = new Tconvert_table();
            _model.convert_table_TC_opr.convert_adress_mask = new List<Tconvert_adress_mask>();
            for (int i = 0; i < Encs3mV2Constants.max_TC_opr_parameters; i++)
            {
                var item = new Tconvert_adress_mask();
                item.adress = _reader.ReadUInt16();
                item.mask = new List<byte>();
                var maska = _reader.ReadUInt16();
                UnPackChannelMask(item.mask, maska);

                _model.convert_table_TC_opr.convert_adress_mask.Add(item);
            }
        }

        /// <summary>
        /// Turns the stored address into the model's local address. It subtracts one for each of
        /// the first adress devices whose name_device is nonzero and differs from its 1-based slot
        /// number. The loop bound uses the unchanged stored value. Example: a stored 3 with device
        /// names 1, 5, 3 gives 2, because only slot 2 (name 5) counts. The value 0xFFFF marks an
        /// unused entry and is kept as it is.
        /// </summary>
        public virtual void UnPackParameterTu(
                                                  Tconvert_adress_TU convert_adress_TU)
        {
            ushort adress = _reader.ReadUInt16();

            if (adress != 0xFFFF)
            {
                convert_adress_TU.lokal_adr = adress;
                for (int i = 0; i < adress; i++)
                {
                    // Relies on heading_devices already being filled by UnPackDevices. When there
                    // are fewer devices than the address, the scan stops at the end of the list.
                    if (_model.heading_devices.Count <= i)
                    {
                        break;
                    }

                    if ((_model.heading_devices[i].name_device != 0) &&
                            (_model.heading_devices[i].name_device != (i + 1)))
                    {
                        convert_adress_TU.lokal_adr--;
                    }

                }

            }
            else
            {
                convert_adress_TU.lokal_adr = adress;
            }

            // The TU address that follows is stored as read, with no adjustment.
            convert_adress_TU.adress_TU = _reader.ReadUInt16();

        }

        /// <summary>
        /// Reads all max_TU_parameters 4-byte entries into a new collection, which replaces
        /// whatever the table held before.
        /// </summary>
        public virtual void UnPackParametersTu(Tconvert_table_TU convert_table_TU)
        {
            convert_table_TU.convert_adress_TU = new
                    System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU>();
            for (int i = 0; i < Encs3mV2Constants.max_TU_parameters; i++)
            {
                var item = new Tconvert_adress_TU();
                UnPackParameterTu(item);
                convert_table_TU.convert_adress_TU.Add(item);
            }
        }

        public virtual void UnPackParametersTu()
        {
            _model.convert_table_TU = new Tconvert_table_TU();
            UnPackParametersTu(_model.convert_table_TU);
        }

        /// <summary>
        /// Bit i of the word becomes entry i, for every i below channel_number. The list is
        /// appended to, so callers pass a fresh one. Example: 0x000D gives entries 1, 0, 1, 1
        /// followed by zeros.
        /// </summary>
        public virtual void UnPackChannelMask(List<byte> groupMask, ushort mask)
        {
            for (int i = 0; i < Encs3mV2Constants.channel_number; i++)
            {
                groupMask.Add(Convert.ToByte((mask >> i) & 0x01));
            }
        }

        /// <summary>
        /// One byte per TI parameter, max_TI_parameters bytes in all, copied as they are.
        /// </summary>
        public virtual void UnPackGroupTiParameters()
        {
            _model.groupTI_parameters = new List<byte>();

            for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i++)
            {
                _model.groupTI_parameters.Add(_reader.ReadByte());
            }
        }

        /// <summary>
        /// One byte per TC parameter, max_TC_parameters bytes in all, copied as they are.
        /// </summary>
        public virtual void UnPackGroupTsParameters()
        {
            _model.groupTC_parameters = new List<byte>();

            for (int i = 0; i < Encs3mV2Constants.max_TC_parameters; i++)
            {
                _model.groupTC_parameters.Add(_reader.ReadByte());
            }
        }

        #region Group_descriptor

        /// <summary>
        /// The first UInt16 of a group record holds type in bits 0 and 1, then sign,
        /// use_float_to_transmit, not_copmress_algoritm, use_2bit_TC and gruop_in_use in bits 2 to
        /// 6. Example: 70 (0x46) gives type 2, sign 1, gruop_in_use 1 and 0 for the rest.
        /// </summary>
        public virtual void UnPackGroupFirstUshort(TGroup_descriptor group)
        {
            var first = _reader.ReadUInt16();
            UnPackGroupType(group, first);
            UnPackGroupSign(group, first);
            UnPackGroupUseFloatToTransmit(group, first);
            UnPackGroupNotCopmressAlgoritm(group, first);
            UnPackGroupUse2BitTs(group, first);
            UnPackGroupGroupInUse(group, first);
        }

        public virtual void UnPackGroupType(TGroup_descriptor group, ushort type)
        {
            group.type = (byte)((type >> 0) & 0x03);
        }

        public virtual void UnPackGroupSign(TGroup_descriptor group, ushort sign)
        {
            group.sign = (byte)((sign >> 2) & 0x01);
        }

        public virtual void UnPackGroupUseFloatToTransmit(TGroup_descriptor group, ushort useFloatToTransmit)
        {
            group.use_float_to_transmit = (byte)((useFloatToTransmit >> 3) & 0x01);
        }

        public virtual void UnPackGroupNotCopmressAlgoritm(TGroup_descriptor group, ushort notCopmressAlgoritm)
        {
            group.not_copmress_algoritm = (byte)((notCopmressAlgoritm >> 4) & 0x01);
        }

        public virtual void UnPackGroupUse2BitTs(TGroup_descriptor group, ushort use2BitTs)
        {
            group.use_2bit_TC = (byte)((use2BitTs >> 5) & 0x01);
        }

        public virtual void UnPackGroupGroupInUse(TGroup_descriptor group, ushort groupInUse)
        {
            group.gruop_in_use = (byte)((groupInUse >> 6) & 0x01);
        }

        /// <summary>
        /// Unlike UnPackChannelMask, this expands all 16 bits, so the list grows by 16 entries of 0
        /// or 1.
        /// </summary>
        public virtual void UnPackGroupMask(List<byte> groupMask)
        {
            var mask = _reader.ReadUInt16();
            for (int i = 0; i < 16; i++)
            {
                groupMask.Add(Convert.ToByte((mask >> i) & 0x01));
            }
        }

        /// <summary>
        /// The absolute, relative and limit flags sit in bits 0 to 2 of the first byte.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmFirstByte(Tadaptive_algoritm adaptive)
        {
            var first = _reader.ReadByte();
            adaptive.absolut_adaptiv_algoritm = (byte)((first >> 0) & 0x01);
            adaptive.relative_adaptiv_algoritm = (byte)((first >> 1) & 0x01);
            adaptive.limit_adaptiv_algoritm = (byte)((first >> 2) & 0x01);
        }

        public virtual void UnPackGroupAdaptiveAlgoritmDeltaAbsolut(
                                                                               TGroup_descriptor group,
                                                                               Tadaptive_algoritm adaptive)
        {
            adaptive.delta_absolut = _reader.ReadUInt16();
        }

        public virtual void UnPackGroupAdaptiveAlgoritmDeltaRelative(
                                                                                TGroup_descriptor group,
                                                                                Tadaptive_algoritm adaptive)
        {
            adaptive.delta_relative = _reader.ReadUInt16();
        }

        public virtual void UnPackGroupAdaptiveAlgoritmUpperBound(
                                                                             TGroup_descriptor group,
                                                                             Tadaptive_algoritm adaptive)
        {
            adaptive.upper_bound = _reader.ReadUInt16();
        }

        public virtual void UnPackGroupAdaptiveAlgoritmLowerBound(
                                                                             TGroup_descriptor group,
                                                                             Tadaptive_algoritm adaptive)
        {
            adaptive.lower_bound = _reader.ReadUInt16();
        }

        public virtual void UnPackGroupAdaptiveAlgoritmMask(Tadaptive_algoritm adaptive)
        {
            adaptive.mask = new List<byte>();
            UnPackGroupMask(adaptive.mask);
        }

        /// <summary>
        /// A 12-byte adaptive entry: a flag byte, one skipped filler byte, four UInt16 values
        /// (absolute delta, relative delta, upper bound, lower bound) and a 16-bit mask. The entry
        /// is appended to group.adaptive_algoritm, so UnPackGroupAdaptiveAlgoritms must create that
        /// list first.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritm(TGroup_descriptor group)
        {
            var item = new Tadaptive_algoritm();
            UnPackGroupAdaptiveAlgoritmFirstByte(item);
            _reader.ReadBytes(1);
            UnPackGroupAdaptiveAlgoritmDeltaAbsolut(group, item);
            UnPackGroupAdaptiveAlgoritmDeltaRelative(group, item);
            UnPackGroupAdaptiveAlgoritmUpperBound(group, item);
            UnPackGroupAdaptiveAlgoritmLowerBound(group, item);
            UnPackGroupAdaptiveAlgoritmMask(item);
            group.adaptive_algoritm.Add(item);
        }

        public virtual void UnPackGroupAdaptiveAlgoritms(TGroup_descriptor group)
        {
            group.adaptive_algoritm = new List<Tadaptive_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                UnPackGroupAdaptiveAlgoritm(group);
            }
        }

        /// <summary>
        /// A 4-byte periodic entry: a UInt16 transmit time and a 16-bit mask. It is appended to the
        /// list set up by UnPackGroupPeriodicAlgoritms.
        /// </summary>
        public virtual void UnPackGroupPeriodicAlgoritm(TGroup_descriptor group)
        {
            var item = new Tperiodic_algoritm();
            item.time_transmit = _reader.ReadUInt16();
            item.mask = new List<byte>();
            UnPackGroupMask(item.mask);

            group.periodic_algoritm.Add(item);
        }

        public virtual void UnPackGroupPeriodicAlgoritms(TGroup_descriptor group)
        {
            group.periodic_algoritm = new List<Tperiodic_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                UnPackGroupPeriodicAlgoritm(group);
            }
        }

        /// <summary>
        /// Five raw bytes appended to the given list.
        /// </summary>
        public virtual void UnPackGroupTIArray(List<byte> TI)
        {
            for (int i = 0; i < 5; i++)
            {
                TI.Add(_reader.ReadByte());
            }
        }

        public virtual void UnPackGroupTI(TGroup_descriptor group)
        {
            group.TI = new List<byte>();
            UnPackGroupTIArray(group.TI);
        }

        public virtual void UnPackGroupMaskBackground(TGroup_descriptor group)
        {
            group.mask_background = new List<byte>();
            UnPackGroupMask(group.mask_background);
        }

        public virtual void UnPackGroupMask100(TGroup_descriptor group)
        {
            group.mask100 = new List<byte>();
            UnPackGroupMask(group.mask100);
        }

        public virtual void UnPackGroupMask101(TGroup_descriptor group)
        {
            group.mask101 = new List<byte>();
            UnPackGroupMask(group.mask101);
        }

        /// <summary>
        /// K is read as a 4-byte single-precision float.
        /// </summary>
        public virtual void UnPackGroupK(TGroup_descriptor group)
        {
            group.K = _reader.ReadSingle();
        }

        /// <summary>
        /// A field of string_group_descriptor_max_length bytes where every byte is 0xFF, as written
        /// for an unused group slot, gives an empty string. Any other field is decoded by
        /// StringHelper. An empty result makes UnPackGroups drop the group.
        /// </summary>
        public virtual void UnPackGroupStringGroupDescriptor(TGroup_descriptor group)
        {
            var item = _reader.ReadBytes(Encs3mV2Constants.string_group_descriptor_max_length);
            if (item.Where(n => n != 0xFF).ToList().Count == 0)
            {
                group.string_group_descriptor = string.Empty;
                return;
            }
            group.string_group_descriptor = StringHelper.GetString(item,16);
        }

        /// <summary>
        /// The group record order is: flag word 2 bytes, two adaptive entries 24, two periodic
        /// entries 8, TI 5, filler 1, three 16-bit masks 6, filler 2, K 4, then the descriptor
        /// string. That is 52 bytes plus the string field.
        /// </summary>
        public virtual void UnPackGroup(TGroup_descriptor group)
        {
            UnPackGroupFirstUshort(group);
            UnPackGroupAdaptiveAlgoritms(group);
            UnPackGroupPeriodicAlgoritms(group);
            UnPackGroupTI(group);
            _reader.ReadBytes(1);
            UnPackGroupMaskBackground(group);
            UnPackGroupMask100(group);
            UnPackGroupMask101(group);
            _reader.ReadBytes(2);

            UnPackGroupK(group);
            UnPackGroupStringGroupDescriptor(group);
        }

        /// <summary>
        /// Reads all maximum_group slots but keeps only groups with a non-empty descriptor string,
        /// so filler slots and unnamed groups disappear and the groups after them move down.
        /// PackGroups writes the list from slot 0 onward. Example: a group read from slot 5 after
        /// two dropped slots is written back in slot 3.
        /// </summary>
        public virtual void UnPackGroups()
        {
            _model.Group_descriptor = new List<TGroup_descriptor>();
            for (int i = 0; i < Encs3mV2Constants.maximum_group; i++)
            {
                TGroup_descriptor group = new TGroup_descriptor();
                UnPackGroup(group);
                if (!string.IsNullOrEmpty(group.string_group_descriptor))
                {
                    _model.Group_descriptor.Add(group);
                }

            }
        }

        #endregion

        #endregion

        #region Serialize methods

        /// <summary>
        /// Writes DeviceInfo.GetBytes as it is. The reader expects 8 bytes here, and PackPassword's
        /// checksum offset depends on that same count.
        /// </summary>
        public virtual void PackDeviceInfo()
        {
            _bytes.AddRange(_model.deviceInfo.GetBytes());
        }

        /// <summary>
        /// A list with fewer than two addresses gets 4 bytes of 0xFF for each missing one, which
        /// keeps the section at 8 bytes. Entries after the second are ignored.
        /// </summary>
        public virtual void PackMyIp()
        {
            for (int i = 0; i < 2; i++)
            {
                if (_model.MyIP.Count > i)
                {
                    _bytes.AddRange(_model.MyIP[i].GetBytes());
                    continue;
                }

                _bytes.AddRangeMask(4, 0xFF);
            }
        }

        /// <summary>
        /// Adds each flag shifted to its own bit. Because the bits do not overlap, the sum equals a
        /// bitwise OR as long as each flag is 0 or 1. Example: DHCP1 = 1 and NBNS2 = 1 give 2 + 32
        /// = 34. BitConverter writes the 4 bytes in the host byte order.
        /// </summary>
        public virtual void PackGlobalEnableDisable()
        {
            uint EnableDisable = 0;
            EnableDisable += Convert.ToByte(_model.EnableDisable.select_GPS_104);
            EnableDisable += (uint)(Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP1)) << 1;
            EnableDisable += (uint)(Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS1)) << 2;
            EnableDisable += (uint)(Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME1)) << 3;
            EnableDisable += (uint)(Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP2)) << 4;
            EnableDisable += (uint)(Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS2)) << 5;
            EnableDisable += (uint)(Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME2)) << 6;
            _bytes.AddRange(BitConverter.GetBytes(EnableDisable));
        }
      
        /// <summary>
        /// Writes the length byte capped at 31, the password in code page 1251 cut to 31 bytes,
        /// zero padding up to 31 bytes, and then the checksum. Code page 1251 encodes one byte per
        /// character, so the character count used for the padding matches the encoded length.
        /// Example: a 5-character password gives length 5, 5 text bytes and 26 zeros.
        /// </summary>
        public virtual void PackPassword()
        {
            var passwordLength = _model.password.Length < 31 ? Convert.ToByte(_model.password.Length)
                                        : (byte)31;
            _bytes.Add(passwordLength);
            _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.password).Take(31));
            
            if (_model.password.Length < 31)
            {
                _bytes.AddRangeMask(31 - _model.password.Length, 0);
            }
            // The checksum covers _bytes from offset 8 up to this point, which is everything after
            // the 8-byte device info: the two IPs (8 bytes), the global flag word (4), the length
            // byte and the 31-byte field, 44 bytes in all. It fills the field that UnPackPassword
            // reads as a UInt16. Adding or moving any section before this point changes what the
            // checksum covers.
            _bytes.AddRange(BitConverter
                .GetBytes(DeviceHelper.CalcCRC(_bytes.Skip(8).ToArray())));

        }

        /// <summary>
        /// A null info_string is replaced in the model itself by an empty string, which gives a
        /// field of length_of_info zero bytes.
        /// </summary>
        public virtual void PackInfoString()
        {
            if (_model.info_string == null)
            {
                _model.info_string = "";
            }
            
            // Text longer than length_of_info is cut, and shorter text is zero-padded, so the
            // field is exactly length_of_info bytes.
            _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.info_string).Take(Encs3mV2Constants.length_of_info));
            if (_model.info_string.Length < Encs3mV2Constants.length_of_info)
            {
                _bytes.AddRangeMask(Encs3mV2Constants.length_of_info - _model.info_string.Length, 0);
            }
        }

        /// <summary>
        /// Both names must be present and non-null, because the loop indexes entries 0 and 1
        /// directly. Each name is cut or zero-padded to nb_name_lan_maxLength bytes.
        /// </summary>
        public virtual void PackNetBiosNames()
        {
            for (int i = 0; i < 2; i++)
            {
                _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.nb_name_lan[i])
                          .Take(Encs3mV2Constants.nb_name_lan_maxLength).ToArray());
                if (_model.nb_name_lan[i].Length < Encs3mV2Constants.nb_name_lan_maxLength)
                {
                    _bytes.AddRangeMask(Encs3mV2Constants.nb_name_lan_maxLength - _model.nb_name_lan[i].Length, 0);
                }
            }
        }

        /// <summary>
        /// Writes the two 8-byte blocks in the order UnPackGlobal104 reads them, followed by 2
        /// filler bytes of 0xFF. Both settings objects must be non-null.
        /// </summary>
        public virtual void PackGlobal104()
        {
            _bytes.Add(_model.global_104eth.k);
            _bytes.Add(_model.global_104eth.w);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout3));

            _bytes.Add(_model.global_104gprs.k);
            _bytes.Add(_model.global_104gprs.w);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout3));

            _bytes.AddRangeMask(2, 0xFF);
        }

        /// <summary>
        /// Writes the constant 254 as a UInt32 in this position instead of the model's
        /// TU_wait_ring_modem, so a value read by UnPackTuWaitRingModem is not written back.
        /// </summary>
        public virtual void PackTuWaitRingModem()
        {
            _bytes.AddRange(BitConverter.GetBytes((uint)254));
        }

        public virtual void PackEphemeralPort()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_START));
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_END));
        }

        public virtual void PackChannelEthernet(Thead_chanel head_chanel)
        {
            _bytes.AddRange(head_chanel.IP.GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.port));
        }

        public virtual void PackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning.address_device));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning.ASDU_address));
        }

        /// <summary>
        /// Builds the 4-bit word that UnPackChannelTlinkTuningTuning splits, adding 1, 2, 4 and 8
        /// for flags that are nonzero. Any nonzero value counts as set. Example:
        /// Len_of_chanel_adress 1 and Len_of_COT 1 give 5.
        /// </summary>
        public virtual void PackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            ushort tuning = 0;
            if (Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_chanel_adress))
            {
                tuning++;
            }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_ASDU_adress))
            {
                tuning += 2;
            }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_COT))
            {
                tuning += 4;
            }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.Len_of_element_adress))
            {
                tuning += 8;
            }

            _bytes.AddRange(BitConverter.GetBytes(tuning));
        }

        public virtual void PackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            PackChannelTlinkTuningAddress(head_chanel);
            PackChannelTlinkTuningTuning(head_chanel);
        }

        /// <summary>
        /// Returns bits 0 to 7. Most flags count as set when nonzero, but active_socket is masked
        /// with 1, so only its low bit is used. Example: enable_TU, enable_synh_time and IV set
        /// give 1 + 4 + 128 = 133.
        /// </summary>
        public virtual uint PackChannelEnabledisableFirstByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;
            if (Convert.ToBoolean(head_chanel.enable.enable_TU))
            {
                enabledisable++;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_programming))
            {
                enabledisable += 2;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_synh_time))
            {
                enabledisable += 4;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive))
            {
                enabledisable += 8;
            }
            if (Convert.ToBoolean(head_chanel.enable.overwrite_default_port))
            {
                enabledisable += 16;
            }
            enabledisable += (uint)((head_chanel.enable.active_socket & 1) << 5);
            if (Convert.ToBoolean(head_chanel.enable.NT))
            {
                enabledisable += 64;
            }
            if (Convert.ToBoolean(head_chanel.enable.IV))
            {
                enabledisable += 128;
            }

            return enabledisable;
        }

        /// <summary>
        /// Returns bits 8 to 13: the protocol masked to 3 bits, the disable flag as 2048 (bit 11)
        /// and the port selector masked to 2 bits. Example: select_protocol 5 and Select_port 2
        /// give 1280 + 8192 = 9472, which is 0x2500.
        /// </summary>
        public virtual uint PackChannelEnabledisableSecondByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;
            enabledisable += (uint)((head_chanel.enable.select_protocol & 7) << 8);
            if (Convert.ToBoolean(head_chanel.enable.disable_chanel))
            {
                enabledisable += 2048;
            }
            enabledisable += (uint)((head_chanel.enable.Select_port & 3) << 12);

            return enabledisable;
        }

        /// <summary>
        /// Returns bits 16 to 19 for the four background and compression flags. The values 65536,
        /// 131072, 262144 and 524288 are 1 shifted left by 16 to 19.
        /// </summary>
        public virtual uint PackChannelEnabledisableThirdByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TI))
            {
                enabledisable += 65536;
            }
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TC))
            {
                enabledisable += 131072;
            }
            if (Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm))
            {
                enabledisable += 262144;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa))
            {
                enabledisable += 524288;
            }

            return enabledisable;
        }


        /// <summary>
        /// Contributes no bits. A subclass can override it to fill bits 24 to 31.
        /// </summary>
        public virtual uint PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;

            return enabledisable;
        }

        /// <summary>
        /// The four parts use separate bit ranges, so adding them gives the same word as combining
        /// them with OR, as long as each part stays within its own range.
        /// </summary>
        public virtual void PackChannelEnabledisable(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;
            enabledisable += PackChannelEnabledisableFirstByte(head_chanel);
            enabledisable += PackChannelEnabledisableSecondByte(head_chanel);
            enabledisable += PackChannelEnabledisableThirdByte(head_chanel);
            enabledisable += PackChannelEnabledisableFourthByte(head_chanel);

            _bytes.AddRange(BitConverter.GetBytes(enabledisable));
        }

        /// <summary>
        /// Four UInt32 start addresses in the order TI, TC, TC_oprosa, TU, matching
        /// UnPackChannelAddressing.
        /// </summary>
        public virtual void PackChannelAddressing(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TI));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC_oprosa));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TU));
        }

        public virtual void PackChannel(Thead_chanel head_chanel)
        {
            PackChannelEthernet(head_chanel);
            PackChannelTlinkTuning(head_chanel);
            PackChannelEnabledisable(head_chanel);
            PackChannelAddressing(head_chanel);
        }

        public virtual void PackChannelEmpty()
        {
            var headChanel = new Thead_chanel();
            headChanel.IP = new IpAddress2(new byte[] {255, 255, 255, 255});
            headChanel.chanel_tuning = new Tlink_tuning();
            headChanel.chanel_tuning.address_device = 1;
            headChanel.chanel_tuning.ASDU_address = 1;
            headChanel.chanel_tuning.tuning = new Ttuning();
            headChanel.enable = new TEnableDisable();
            headChanel.enable.disable_chanel = 1;
            PackChannel(headChanel);
        }

        /// <summary>
        /// Every one of the channel_number slots gets a full 32-byte record. A model channel is
        /// written only when it exists and its disable_chanel is 0. A disabled or null entry, or a
        /// slot past the end of the list, gets the placeholder, so a disabled channel's own
        /// settings do not reach the image. A non-null entry must have a non-null enable, because
        /// the null-conditional covers only the entry itself.
        /// </summary>
        public virtual void PackChannels()
        {
            for (int i = 0; i < Encs3mV2Constants.channel_number; i++)
            {
                if (i < _model.head_chanels.Count)
                {
                    if (_model.head_chanels[i]?.enable.disable_chanel == 0)
                    {
                        PackChannel(_model.head_chanels[i]);
                        continue;
                    }
                }

                PackChannelEmpty();
            }
        }

        /// <summary>
        /// The eighth byte of a UART record, written as 0xFF and skipped on read.
        /// </summary>
        public virtual void PackUartAllignment()
        {
            _bytes.AddRangeMask(1, 0xFF);
        }

        /// <summary>
        /// Unlike the channel flags, these tests compare with exactly 1, so any other value leaves
        /// the bit clear. Example: parity_enable 1 and even_parity 1 give an option value of 3.
        /// </summary>
        public virtual void PackUartMain(TXR16L788_config_option config_option,
                                                ref byte option)
        {
            if (config_option.parity_enable == 1)
            {
                option += 1;
            }
            if (config_option.even_parity == 1)
            {
                option += 2;
            }
        }

        public virtual void PackUartSynch(TXR16L788_config_option config_option,
                                                 ref byte option)
        {
            if (config_option.send_synh_on_port == 1)
            {
                option += 4;
            }
        }

        public virtual void PackUartOption(TXR16L788_config_option config_option, ref byte option)
        {
            PackUartMain(config_option, ref option);
            PackUartSynch(config_option, ref option);
        }

        /// <summary>
        /// Writes the 8-byte record that UnPackUart reads. option starts at 0 and collects bits 0
        /// to 2 through the ref helpers before it is appended.
        /// </summary>
        public virtual void PackUart(TXR16L788_config uart)
        {
            _bytes.AddRange(BitConverter.GetBytes(uart.baudrate));
            _bytes.Add(uart.RS485_delay);
            _bytes.Add(uart.RxTRG);
            byte option = 0;
            PackUartOption(uart.option, ref option);
            _bytes.Add(option);
            PackUartAllignment();
        }

        /// <summary>
        /// Pack Com ports
        /// </summary>
        public virtual void PackUarts()
        {
            // A missing UART entry becomes 8 bytes of 0xFF. Entries beyond uart_number are
            // ignored.
            for (int i = 0; i < Encs3mV2Constants.uart_number; i++)
            {
                if (_model.uart_roms.Count > i)
                {
                    PackUart(_model.uart_roms[i]);
                    continue;
                }

                _bytes.AddRangeMask(8, 0xFF);
            }
        }

        public virtual void PackUdpPortMac(TPORT_udp udp)
        {
            _bytes.AddRange(udp.MAC_broadcast.GetBytes());
        }

        public virtual void PackUdpPortVlan(TPORT_udp udp)
        {
            _bytes.AddRange(BitConverter.GetBytes(udp.VLAN));
        }

        public virtual void PackUdpPortIp(TPORT_udp udp)
        {
            _bytes.AddRange(udp.IP_broadcast.GetBytes());
        }

        public virtual void PackUdpPortPortsOpros(TPORT_udp udp)
        {
            _bytes.AddRange(BitConverter.GetBytes(udp.udp_remote_port_opros));
            _bytes.AddRange(BitConverter.GetBytes(udp.udp_local_port_opros));
        }

        public virtual void PackUdpPortEnableUseVlan(TPORT_udp udp, ref byte enable)
        {
            if (Convert.ToBoolean(udp.use_vlan))
            {
                enable += 1;
            }
        }

        public virtual void PackUdpPortEnableSynch(TPORT_udp udp, ref byte enable)
        {
            if (Convert.ToBoolean(udp.send_synh_on_port))
            {
                enable += 2;
            }
        }

        /// <summary>
        /// Collects use_vlan as bit 0 and send_synh_on_port as bit 1, and any nonzero field counts
        /// as set.
        /// </summary>
        public virtual void PackUdpPortEnable(TPORT_udp udp)
        {
            byte enable = 0;
            PackUdpPortEnableUseVlan(udp, ref enable);
            PackUdpPortEnableSynch(udp, ref enable);
            _bytes.Add(enable);
        }

        /// <summary>
        /// Writes the 18-byte record that UnPackUdpPort reads. The trailing filler byte is 0x00
        /// here, while a missing port is filled with 0xFF.
        /// </summary>
        public virtual void PackUdpPort(TPORT_udp udp)
        {
            PackUdpPortMac(udp);
            PackUdpPortVlan(udp);
            PackUdpPortIp(udp);
            PackUdpPortPortsOpros(udp);
            PackUdpPortEnable(udp);
            _bytes.AddRangeMask(1, 0x00);
        }

        /// <summary>
        /// Two slots. A missing port becomes 18 bytes of 255, which UnPackUdp reads back as a port
        /// whose fields are all ones and whose two flags are both set.
        /// </summary>
        public virtual void PackUdp()
        {
            for (int i = 0; i < 2; i++)
            {
                if (_model.Port_udp.Count > i)
                {
                    PackUdpPort(_model.Port_udp[i]);
                    continue;
                }

                _bytes.AddRangeMask(18, 255);
            }
        }

        public virtual void PackCommonAskTime()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.common_ask_time));
        }

        /// <summary>
        /// Adds the port number masked to the low nibble. Example: Port 3 with
        /// timeout_after_receive 5 gives 3 + (5 &lt;&lt; 4) = 83, which is 0x53.
        /// </summary>
        public virtual void PackDevicePortPort(Theading_device heading_device, ref byte value)
        {
            value = (byte)(value + Convert.ToByte(heading_device.port.Port & 0x0F));
        }

        public virtual void PackDevicePortTimeoutAfterReceive(Theading_device heading_device,
                                                              ref byte value)
        {
            // The timeout is masked to 4 bits before the shift, so a value above 15 loses its
            // upper bits instead of spilling into a ninth bit.
            value = (byte) (value + Convert.ToByte((heading_device.port.timeout_after_receive & 0x0f) << 4));
        }

        public virtual void PackDevicePortFirstByte(Theading_device heading_device)
        {
            byte first = 0;
            PackDevicePortPort(heading_device, ref first);
            PackDevicePortTimeoutAfterReceive(heading_device, ref first);
            _bytes.Add(first);
        }

        /// <summary>
        /// Bits 0, 1 and 2 of the second device byte are set only when the matching field equals
        /// exactly 1.
        /// </summary>
        public virtual void PackDevicePortDisableOpros(Theading_device heading_device,
                                                       ref byte value)
        {
            if (heading_device.port.disable_opros == 1)
            {
                value += 1;
            }
        }

        public virtual void PackDevicePortEnable101(Theading_device heading_device,
                                                   ref byte value)
        {
            if (heading_device.port.enable101 == 1)
            {
                value += 2;
            }
        }

        public virtual void PackDevicePortSynch(Theading_device heading_device,
                                                         ref byte value)
        {
            if (heading_device.port.disable_synh == 1)
            {
                value += 4;
            }
        }

        public virtual void PackDevicePortSecondByte(Theading_device heading_device)
        {
            byte value = 0;

            PackDevicePortDisableOpros(heading_device, ref value);
            PackDevicePortEnable101(heading_device, ref value);
            PackDevicePortSynch(heading_device, ref value);

            _bytes.Add(value);
        }

        public virtual void PackDevicePort(Theading_device heading_device)
        {
            PackDevicePortFirstByte(heading_device);
            PackDevicePortSecondByte(heading_device);
        }

        public virtual void PackDeviceType(
                                                         Theading_device heading_device)
        {
            _bytes.Add(heading_device.type_device);
        }

        public virtual void PackDeviceTuningAddress(
                                                                  Theading_device heading_device)
        {
            _bytes.AddRange(
                BitConverter.GetBytes(heading_device.link_tuning.address_device));
            _bytes.AddRange(
                BitConverter.GetBytes(heading_device.link_tuning.ASDU_address));
        }

        /// <summary>
        /// The same 4-bit length word as the channel tuning, built by adding 1, 2, 4 and 8 for
        /// nonzero flags.
        /// </summary>
        public virtual void PackDeviceTuningLen(
                                                               Theading_device heading_device)
        {
            ushort len = 0;
            if (Convert.ToBoolean(heading_device.link_tuning.Len_of_chanel_adress))
            {
                len++;
            }
            if (Convert.ToBoolean(heading_device.link_tuning.Len_of_ASDU_adress))
            {
                len += 2;
            }
            if (Convert.ToBoolean(heading_device.link_tuning.Len_of_COT))
            {
                len += 4;
            }
            if (Convert.ToBoolean(heading_device.link_tuning.Len_of_element_adress))
            {
                len += 8;
            }
            _bytes.AddRange(
                BitConverter.GetBytes(len));
        }

        public virtual void PackDeviceTuning(
                                                           Theading_device heading_device)
        {
            PackDeviceTuningAddress(heading_device);
            PackDeviceTuningLen(heading_device);
        }

        public virtual void PackDeviceNameDevice(
                                                                Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.name_device));
        }

        public virtual void PackDeviceParametersTsStartAddress(
                                                                          Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }

        public virtual void PackDeviceParametersTsOprosaStartAddress(
                                                                                Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TCoprosa_start_adr));
        }

        public virtual void PackDeviceParametersTiStartAddress(
                                                                          Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TI_start_adr));
        }

        public virtual void PackDeviceParametersTuStartAddress(
                                                                          Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TU_start_adr));
        }

        public virtual void PackDeviceParametersNumTs(
                                                                 Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TC));
        }

        public virtual void PackDeviceParametersNumTsOprosa(
                                                                       Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TCoprosa));
        }

        public virtual void PackDeviceParametersNumTi(
                                                                 Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TI));
        }

        public virtual void PackDeviceParametersNumTu(
                                                                 Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TU));
        }

        /// <summary>
        /// The order must match UnPackDeviceParametersStartAndCountAddress: the four start
        /// addresses (TC, TC_oprosa, TI, TU) and then the four counts in that same order.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress(
                                                                                Theading_device heading_device)
        {
            PackDeviceParametersTsStartAddress(heading_device);
            PackDeviceParametersTsOprosaStartAddress(heading_device);
            PackDeviceParametersTiStartAddress(heading_device);
            PackDeviceParametersTuStartAddress(heading_device);
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }

        /// <summary>
        /// EthernetDevice must be set, because the null-conditional yields null when it is missing
        /// and List.AddRange rejects a null collection with ArgumentNullException.
        /// </summary>
        public virtual void PackDeviceIp(
                                                       Theading_device heading_device)
        {
            _bytes.AddRange(heading_device.EthernetDevice?.IP.GetBytes());
        }

        /// <summary>
        /// Writes exactly 8 bytes. A shorter password list is filled with 0xFF, and entries after
        /// the eighth are dropped. The list itself must not be null.
        /// </summary>
        public virtual void PackDevicePassword(
                                                             Theading_device heading_device)
        {
            for (int i = 0; i < 8; i++)
            {
                if (heading_device.password.Count > i)
                {
                    _bytes.Add(heading_device.password[i]);
                    continue;
                }

                _bytes.AddRangeMask(1, 0xFF);
            }
        }

        /// <summary>
        /// Folds each list back into a UInt64, setting bit i only when entry i equals exactly 1. A
        /// list shorter than 64 stops early and leaves the higher bits clear. Example: TC entries
        /// 1, 0, 1 give 5.
        /// </summary>
        public virtual void PackDeviceSelectedParameters(
                                                                        Theading_device heading_device)
        {
            ulong select_TC = 0;

            for (int i = 0; i < 64; i++)
            {
                if (heading_device.select_TC.Count <= i)
                {
                    break;
                }

                if (heading_device.select_TC[i] == 0x01)
                {
                    select_TC += (ulong)1 << i;
                }
            }

            _bytes.AddRange(BitConverter.GetBytes(select_TC));

            ulong select_TI = 0;

            for (int i = 0; i < 64; i++)
            {
                if (heading_device.select_TI.Count <= i)
                {
                    break;
                }

                if (heading_device.select_TI[i] == 0x01)
                {
                    select_TI += (ulong)1 << i;
                }
            }

            _bytes.AddRange(BitConverter.GetBytes(select_TI));
        }

        /// <summary>
        /// Writes the 56-byte record in the order UnPackDevice reads it, with a 0x00 filler byte
        /// after the type byte.
        /// </summary>
        public virtual void PackDevice(
                                                         Theading_device heading_device)
        {
            PackDevicePort(heading_device);
            PackDeviceType(heading_device);
            _bytes.AddRangeMask(1, 0x00);

            PackDeviceTuning(heading_device);
            PackDeviceNameDevice(heading_device);
            PackDeviceParametersStartAndCountAddress(heading_device);
            PackDeviceIp(heading_device);
            PackDevicePassword(heading_device);
            PackDeviceSelectedParameters(heading_device);
        }

        public virtual void PackDevices()
        {
            // The count written first is the list size capped at max_support_device(Version).
            // Example: 3 devices with 10 slots write count 3, three records and then 7 filler
            // records of 56 × 0xFF.
            ushort numSupportDevices = (ushort)(_model.heading_devices.Count < Encs3mV2Constants.max_support_device(Version) ? Convert.ToUInt16(_model.heading_devices.Count) : Encs3mV2Constants.max_support_device(Version));
            _bytes.AddRange(BitConverter.GetBytes(numSupportDevices));
            // Every slot is written. Devices beyond the slot limit are not written at all.
            for (int i = 0; i < Encs3mV2Constants.max_support_device(Version); i++)
            {
                if (_model.heading_devices.Count > i)
                {
                    PackDevice(_model.heading_devices[i]);
                    continue;
                }

                _bytes.AddRangeMask(56, 0xFF);
            }
        }

        /// <summary>
        /// Needs at least two periodic entries in TC_opr_descriptor, and each mask needs
        /// channel_number entries. Writes the same 12 bytes that UnPackTsOprosDescripter reads.
        /// </summary>
        public virtual void PackTsOprosDescripter()
        {
            for (int i = 0; i < 2; i++)
            {
                _bytes.AddRange(
                         BitConverter.GetBytes(
                            _model.TC_opr_descriptor.periodic_algoritm[i].time_transmit));
                PackChannelMask(_model.TC_opr_descriptor.periodic_algoritm[i].mask);
            }

            PackChannelMask(_model.TC_opr_descriptor.mask_adaptive);
            PackChannelMask(_model.TC_opr_descriptor.mask100);
        }

        public virtual void PackNtpEnableDisable(TNTP_adj NTP_adj)
        {
            uint NTPEnableDisable = 0;
            NTPEnableDisable += Convert.ToByte(_model.NTP_adj.NTPEnableDisable.Send_time_request);
            NTPEnableDisable += (uint)(Convert.ToByte(_model.NTP_adj.NTPEnableDisable.Receive_multicast_NTP_time)) << 1;
            NTPEnableDisable += (uint)(Convert.ToByte(_model.NTP_adj.NTPEnableDisable.eth1)) << 2;
            NTPEnableDisable += (uint)(Convert.ToByte(_model.NTP_adj.NTPEnableDisable.Overwrite_default_NTP_port)) << 3;
            // The UTC shift is cast to byte before the shift, so a negative value becomes its
            // two's-complement byte. Example: -3 becomes 253 and adds 0xFD00 to the word.
            NTPEnableDisable += (uint)(Convert.ToByte((byte)_model.NTP_adj.NTPEnableDisable.shift_from_UTC)) << 8;
            _bytes.AddRange(BitConverter.GetBytes(NTPEnableDisable));
        }

        /// <summary>
        /// Writes the 24-byte NTP block in read order. The 2 filler bytes at the end are zeros.
        /// </summary>
        public virtual void PackNtp()
        {
            PackNtpEnableDisable(_model.NTP_adj);
            _bytes.AddRange(_model.NTP_adj.NTP_multicast.GetBytes());
            _bytes.AddRange(_model.NTP_adj.MAC_multicast.GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(_model.NTP_adj.time_to_send_time_request));
            _bytes.AddRange(_model.NTP_adj.NTP_server.GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(_model.NTP_adj.Overwrite_NTP_port));
            _bytes.AddRangeMask(2,0);
        }

        /// <summary>
        /// Each entry is a UInt16 address followed by the packed channel mask. Table slots beyond
        /// the model list become 4 bytes of 0xFF, and model entries beyond max_TI_parameters are
        /// not written.
        /// </summary>
        public virtual void PackParametersTi()
        {
            for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i++)
            {
                if (_model.convert_table_TI.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TI
                        .convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TI.convert_adress_mask[i].mask);
                    continue;
                }

                _bytes.AddRangeMask(4, 0xFF);
            }
        }

        /// <summary>
        /// The same entry layout and 0xFF filler as PackParametersTi, sized by max_TC_parameters.
        /// </summary>
        public virtual void PackParametersTs()
        {
            for (int i = 0; i < Encs3mV2Constants.max_TC_parameters; i++)
            {
                if (_model.convert_table_TC.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC
                        .convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TC.convert_adress_mask[i].mask);
                    continue;
                }
                _bytes.AddRangeMask(4, 0xFF);    
            }
        }

        /// <summary>
        /// The same entry layout and 0xFF filler again, sized by max_TC_opr_parameters.
        /// </summary>
        public virtual void PackParametersTsOprosa()
        {
            for (int i = 0; i < Encs3mV2Constants.max_TC_opr_parameters; i++)
            {
                if (_model.convert_table_TC_opr.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC_opr
                        .convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TC_opr.convert_adress_mask[i].mask);
                    continue;
                }

                _bytes.AddRangeMask(4, 0xFF);
            }
        }

        /// <summary>
        /// Reverses the read-time adjustment of a local device address: every reserve slot
        /// (IsReserving) up to the address raises it by one, so it points at the same slot again.
        /// </summary>
        protected int PackLokalAdr(int adress)
        {
            // The loop condition reads adress again after each increment, so raising the address
            // also makes the scan one slot longer. The scan also ends at the end of the device
            // list.
            for (int i = 0; i <= adress && i < _model.heading_devices.Count; i++)
            {
                if (_model.heading_devices[i].IsReserving(i))
                {
                    adress++;
                }
            }
            return adress;
        }

        public virtual void PackParameterTu(
                                 Tconvert_adress_TU convert_adress)
        {
            // An unused entry (0xFFFF) is written as it is; any other lokal_adr gets the
            // read-time adjustment reversed.
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.lokal_adr == 0xFFFF ? convert_adress.lokal_adr : (ushort)PackLokalAdr(convert_adress.lokal_adr)));
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }

        /// <summary>
        /// Writes max_TU_parameters 4-byte entries. A missing entry becomes 0xFF filler, which
        /// reads back as the unused marker 0xFFFF.
        /// </summary>
        public virtual void PackParametersTu(Tconvert_table_TU convert_table_TU)
        {
            for (int i = 0; i < Encs3mV2Constants.max_TU_parameters; i++)
            {
                if (convert_table_TU.convert_adress_TU.Count > i)
                {
                    PackParameterTu(convert_table_TU.convert_adress_TU[i]);
                    continue;
                }

                _bytes.AddRangeMask(4, 0xFF);
            }
        }

        public virtual void PackParametersTu()
        {
            PackParametersTu(_model.convert_table_TU);
        }

        /// <summary>
        /// Mask needs at least channel_number entries. Entry i is shifted to bit i and added, so
        /// entries of 0 and 1 produce the bit mask. Example: entries 1, 0, 1, 1 followed by zeros
        /// give 13 (0x000D).
        /// </summary>
        public virtual void PackChannelMask(List<byte> Mask)
        {
            ushort mask = 0;
            for (int i = 0; i < Encs3mV2Constants.channel_number; i++)
            {
                mask += (Convert.ToUInt16((Mask[i] << i)));
            }

            _bytes.AddRange(BitConverter.GetBytes(mask));
        }

        /// <summary>
        /// One byte per TI parameter. Missing entries become 0xFF and extra entries are ignored.
        /// </summary>
        public virtual void PackGroupTiParameters()
        {
            for (int i = 0; i < Encs3mV2Constants.max_TI_parameters; i++)
            {
                if (_model.groupTI_parameters.Count > i)
                {
                    _bytes.Add(_model.groupTI_parameters[i]);
                    continue;
                }

                _bytes.AddRangeMask(1, 0xFF);
            }
        }

        /// <summary>
        /// One byte per TC parameter, filled with 0xFF in the same way.
        /// </summary>
        public virtual void PackGroupTsParameters()
        {
            for (int i = 0; i < Encs3mV2Constants.max_TC_parameters; i++)
            {
                if (_model.groupTC_parameters.Count > i)
                {
                    _bytes.Add(_model.groupTC_parameters[i]);
                    continue;
                }

                _bytes.AddRangeMask(1, 0xFF);
            }
        }

        /// <summary>
        /// Builds the flag word that UnPackGroupFirstUshort splits, with each helper adding its
        /// field at its bit position through the ref value. Example: type 2, sign 1 and
        /// gruop_in_use 1 give 2 + 4 + 64 = 70.
        /// </summary>
        public virtual void PackGroupFirstUshort(TGroup_descriptor group_descriptor)
        {
            ushort first = 0;
            PackGroupType(group_descriptor, ref first);
            PackGroupSign(group_descriptor, ref first);
            PackGroupUseFloatToTransmit(group_descriptor, ref first);
            PackGroupNotCopmressAlgoritm(group_descriptor, ref first);
            PackGroupUse2BitTs(group_descriptor, ref first);
            PackGroupGroupInUse(group_descriptor, ref first);
            _bytes.AddRange(BitConverter.GetBytes(first));
        }

        /// <summary>
        /// type is added without a mask, so it has to stay within 0 to 3 to fit in bits 0 and 1.
        /// </summary>
        public virtual void PackGroupType(TGroup_descriptor group_descriptor,
                                                 ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.type));
        }

        public virtual void PackGroupSign(TGroup_descriptor group_descriptor,
                                                 ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.sign << 2));
        }

        public virtual void PackGroupUseFloatToTransmit(TGroup_descriptor group_descriptor,
                                                               ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.use_float_to_transmit << 3));
        }

        public virtual void PackGroupNotCopmressAlgoritm(TGroup_descriptor group_descriptor,
                                                                ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.not_copmress_algoritm << 4));
        }

        public virtual void PackGroupUse2BitTs(TGroup_descriptor group_descriptor,
                                                      ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.use_2bit_TC << 5));
        }

        public virtual void PackGroupGroupInUse(TGroup_descriptor group_descriptor,
                                                       ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.gruop_in_use << 6));
        }

        /// <summary>
        /// Mask needs at least 16 entries. Entry i is shifted to bit i and added.
        /// </summary>
        public virtual void PackGroupMask(List<byte> Mask)
        {
            ushort mask = 0;
            for (int i = 0; i < 16; i++)
            {
                mask += Convert.ToUInt16(Mask[i] << i);
            }

            _bytes.AddRange(BitConverter.GetBytes(mask));
        }

        /// <summary>
        /// Writes the absolute, relative and limit flags as bits 0 to 2. Example: all three set to
        /// 1 give 7.
        /// </summary>
        public virtual void PackGroupAdaptiveAlgoritmFirstByte(
                                                                          TGroup_descriptor group_descriptor,
                                                                          Tadaptive_algoritm adaptive)
        {
            byte first = 0;
            first += Convert.ToByte(adaptive.absolut_adaptiv_algoritm);
            first += Convert.ToByte(adaptive.relative_adaptiv_algoritm << 1);
            first += Convert.ToByte(adaptive.limit_adaptiv_algoritm << 2);
            _bytes.Add(first);
        }

        public virtual void PackGroupAdaptiveAlgoritmDeltaAbsolute(
                                                                              TGroup_descriptor group_descriptor,
                                                                              Tadaptive_algoritm adaptive)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_absolut));
        }

        public virtual void PackGroupAdaptiveAlgoritmDeltaRelative(
                                                                              TGroup_descriptor group,
                                                                              Tadaptive_algoritm adaptive)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_relative));
        }

        public virtual void PackGroupAdaptiveAlgoritmUpperBound(
                                                                           TGroup_descriptor group,
                                                                           Tadaptive_algoritm adaptive)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.upper_bound));
        }

        public virtual void PackGroupAdaptiveAlgoritmLowerBound(
                                                                           TGroup_descriptor group,
                                                                           Tadaptive_algoritm adaptive)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.lower_bound));
        }

        /// <summary>
        /// Writes the 12-byte adaptive entry, with a 0x00 filler after the flag byte, matching
        /// UnPackGroupAdaptiveAlgoritm.
        /// </summary>
        public virtual void PackGroupAdaptiveAlgoritm(
                                                                 TGroup_descriptor group_descriptor,
                                                                 Tadaptive_algoritm adaptive)
        {
            PackGroupAdaptiveAlgoritmFirstByte(group_descriptor, adaptive);
            _bytes.AddRangeMask(1, 0x00);
            PackGroupAdaptiveAlgoritmDeltaAbsolute(group_descriptor, adaptive);
            PackGroupAdaptiveAlgoritmDeltaRelative(group_descriptor, adaptive);
            PackGroupAdaptiveAlgoritmUpperBound(group_descriptor, adaptive);
            PackGroupAdaptiveAlgoritmLowerBound(group_descriptor, adaptive);
            PackGroupMask(adaptive.mask);
        }

        /// <summary>
        /// Exactly two entries are written, so adaptive_algoritm must hold at least two.
        /// </summary>
        public virtual void PackGroupAdaptiveAlgoritms(TGroup_descriptor group_descriptor)
        {
            for (int i = 0; i < 2; i++)
            {
                PackGroupAdaptiveAlgoritm(group_descriptor, group_descriptor.adaptive_algoritm[i]);
            }
        }

        /// <summary>
        /// Exactly two periodic entries are written, each a UInt16 time and a 16-bit mask, so the
        /// list must hold at least two.
        /// </summary>
        public virtual void PackGroupPeriodicAlgoritms(TGroup_descriptor group_descriptor)
        {
            for (int i = 0; i < 2; i++)
            {
                _bytes.AddRange(BitConverter.GetBytes(group_descriptor.periodic_algoritm[i].time_transmit));
                PackGroupMask(group_descriptor.periodic_algoritm[i].mask);
            }
        }
        
        /// <summary>
        /// When type is 0, the five bytes are written as zeros whatever TI holds, and TI is not
        /// read. Otherwise TI needs at least five entries.
        /// </summary>
        public virtual void PackGroupTIArray(TGroup_descriptor group_descriptor,
                                                    List<byte> TI)
        {
            for (int i = 0; i < 5; i++)
            {
                _bytes.Add(group_descriptor.type == 0
                  ? (byte)0
                  : TI[i]);
            }
        }

        public virtual void PackGroupTI(TGroup_descriptor group_descriptor)
        {
            PackGroupTIArray(group_descriptor, group_descriptor.TI);
        }

        public virtual void PackGroupK(TGroup_descriptor group_descriptor)
        {
            _bytes.AddRange(BitConverter.GetBytes(group_descriptor.K));
        }

        /// <summary>
        /// The reader expects exactly string_group_descriptor_max_length bytes here, so the
        /// helper's output must have that length for the later group records to line up.
        /// </summary>
        public virtual void PackGroupStringGroupDescriptor(TGroup_descriptor group_descriptor)
        {
            _bytes.AddRange(StringHelper.GetBytes(group_descriptor.string_group_descriptor, Encs3mV2Constants.string_group_descriptor_max_length));
        }

        /// <summary>
        /// Writes the record in the order UnPackGroup reads it, with 0x00 filler after TI and after
        /// the three masks.
        /// </summary>
        public virtual void PackGroup(TGroup_descriptor group_descriptor)
        {
            PackGroupFirstUshort(group_descriptor);
            PackGroupAdaptiveAlgoritms(group_descriptor);
            PackGroupPeriodicAlgoritms(group_descriptor);
            PackGroupTI(group_descriptor);
            _bytes.AddRangeMask(1, 0x00);
            PackGroupMask(group_descriptor.mask_background);
            PackGroupMask(group_descriptor.mask100);
            PackGroupMask(group_descriptor.mask101);
            _bytes.AddRangeMask(2, 0x00);

            PackGroupK(group_descriptor);
            PackGroupStringGroupDescriptor(group_descriptor);
        }

        /// <summary>
        /// Groups are written from slot 0 onward. Each remaining slot gets
        /// TGroup_descriptor_length(Version) bytes of 0xFF, which must equal the size of a packed
        /// record; on reading, the all-0xFF string field makes UnPackGroups drop those slots.
        /// </summary>
        public virtual void PackGroups()
        {
            for (int i = 0; i < Encs3mV2Constants.maximum_group; i++)
            {
                if (i < _model.Group_descriptor.Count)
                {
                    PackGroup(_model.Group_descriptor[i]);
                    continue;
                }

                _bytes.AddRangeMask(Encs3mV2Constants.TGroup_descriptor_length(Version), 0xFF);
            }
        }

        #endregion

        #endregion
    }
}

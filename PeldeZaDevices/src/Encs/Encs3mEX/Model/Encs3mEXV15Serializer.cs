/*
 * Reads and writes the V15 binary configuration image of an Encs3mEX device, inheriting from the
 * V14 serializer and overriding the section order, the packed 32-bit global flag word, the first
 * channel flag byte, the summing-parameter heap record and the device start-address dispatch.
 * DeserializeList walks the image section by section from _reader into _model, then decodes the
 * heap structures that devices point to by heap word address. SerializeList appends the same
 * sections to _bytes in the same order and packs the heap after them. DNP3 polling devices carry
 * DI and AI address-pool lists, stored as heap records that begin with the 0x6405 marker and a
 * type byte and are found through each device's TC_start_adr and TI_start_adr. Packing such a
 * device registers its record with _heapClass and writes the returned address into the device
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Common;
using TDnp3_address_pool = PeldeZa.Devices.Encs.Encs3mV2.Model.TDnp3_address_pool;
using TDnp3_adressing = PeldeZa.Devices.Encs.Encs3mV2.Model.TDnp3_adressing;
using TDnp3Device = PeldeZa.Devices.Encs.Encs3mV2.Model.TDnp3Device;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV15Serializer : Encs3mEXV14Serializer
    {
        /// <summary>
        /// Passed to Encs3mEXConstants.max_heap_length in UnPackHeapStructures, so it selects how
        /// many heap bytes are skipped there.
        /// </summary>
        protected override Encs3mEXVersion Version
        {
            get { return Encs3mEXVersion.V15; }
        }

        /// <summary>
        /// Byte position in the image where the heap block starts; after UnPackHeapStructures,
        /// _reader sits at HeapOffset plus the V15 heap length.
        /// </summary>
        protected override int HeapOffset
        {
            get { return 0x2B538; }
        }

        /// <summary>
        /// The call order mirrors SerializeList section for section, because each reader consumes
        /// bytes from the shared _reader at its current position; moving or adding a section on one
        /// side only shifts every later field.
        /// </summary>
        public override void DeserializeList()
        {
            // UnPackHeap comes before the sections; the heap-structure readers later slice
            // _model.heap by word address.
            UnPackHeap();
            
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackInfoString();
            UnPackEthernetDefine();
            UnPackRoutingTable();
            UnPackNatTable();
            UnPackRstp();
            UnPackReserving();
            UnPackGlobal104();
            UnPackEphemeralPort();
            UnPackChannels();
            UnPackUarts();
            UnPackUdp();
            UnPackUdpSnmpPorts();
            UnPackUdpSnmp();
            UnPackCommonAskTime();
            UnPackDevices();
            UnPackTsOprosDescripter();
            UnPackNtp();
            UnPackAvr();
            UnPackParametersTi();
            UnPackParametersTs();
            UnPackParametersTsOprosa();
            UnPackParametersTu();
            UnPackParametersSp();
            UnPackGroupTiParameters();
            UnPackGroupTsParameters();
            UnPackGroups();
            UnPackReserveParametersAdressing();
            UnPackCoeff();
            UnPackTuChannels();

            // Heap structures are decoded after every section because the DNP3 reader walks
            // _model.heading_devices and follows the start addresses stored in those entries.
            UnPackHeapStructures();

            // UnPackHeapStructures has already moved _reader just past the heap block when this
            // runs.
            UnPackIec61850();
        }

        /// <summary>
        /// Writes the sections in the order DeserializeList reads them. PackHeap follows
        /// PackDevices and every other section packer, and the IEC 61850 block comes last on both
        /// sides.
        /// </summary>
        public override void SerializeList()
        {
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackInfoString();
            PackEthernetDefine();
            PackRoutingTable();
            PackNatTable();
            PackRstp();
            PackReserving();
            PackGlobal104();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackUdp();
            PackUdpSnmpPorts();
            PackUdpSnmp();
            PackCommonAskTime();
            PackDevices();
            PackTsOprosDescripter();
            PackNtp();
            PackAvr();
            PackParametersTi();
            PackParametersTs();
            PackParametersTsOprosa();
            PackParametersTu();
            PackParametersSp();
            PackGroupTiParameters();
            PackGroupTsParameters();
            PackGroups();
            PackReserveParametersAdressing();
            PackCoeff();
            PackTuChannels();

            PackHeap();

            PackIec61850();
        }

        /// <summary>
        /// Always replaces _model.BackUP and reads exactly four raw bytes into Remote_enks;
        /// PackReserving writes the same four bytes back in the same section slot.
        /// </summary>
        public virtual void UnPackReserving()
        {
            _model.BackUP = new TBackUP_IP();
            _model.BackUP.Remote_enks = new IpAddress2(_reader.ReadBytes(4));
        }

        public override void UnPackGlobalEnableDisable()
        {
            // One 32-bit word of packed flags. Bits 0–13 hold select_GPS_104, IP_ENABLE_DHCP1–4,
            // IP_ENABLE_NBNS1–4, IP_DEFAULT_NAME1–4 and MAIN. Bits 14–15 hold Lan2Channel, 16–17
            // the PRP bits, 18 RSTP, 19–20 Port_Lan_configuration, 21–22 BackUP_LAN, 23
            // Enable_backup_enks, 24–27 the Disable_eth*_in_Slave bits and 28–31 Hold_Chanel_On.
            // Example: 0x00008001 gives select_GPS_104 = 1 and Lan2Channel = (0x8001 >> 14) & 3 =
            // 2.
            var enableDisableAll = _reader.ReadUInt32();
            _model.EnableDisable = new TGlobalEnableDisable {
             select_GPS_104 =      Convert.ToByte((enableDisableAll >> 0) & 1),

             IP_ENABLE_DHCP1 = Convert.ToByte((enableDisableAll >> 1) & 1),
             IP_ENABLE_DHCP2 = Convert.ToByte((enableDisableAll >>2) & 1),
             IP_ENABLE_DHCP3 = Convert.ToByte((enableDisableAll >> 3) & 1),
             IP_ENABLE_DHCP4 = Convert.ToByte((enableDisableAll >> 4) & 1),

             IP_ENABLE_NBNS1 = Convert.ToByte((enableDisableAll >> 5) & 1),
             IP_ENABLE_NBNS2 = Convert.ToByte((enableDisableAll >> 6) & 1),
             IP_ENABLE_NBNS3 = Convert.ToByte((enableDisableAll >> 7) & 1),
             IP_ENABLE_NBNS4 = Convert.ToByte((enableDisableAll >> 8) & 1),

             IP_DEFAULT_NAME1 = Convert.ToByte((enableDisableAll >> 9) & 1),
             IP_DEFAULT_NAME2 = Convert.ToByte((enableDisableAll >> 10) & 1),
             IP_DEFAULT_NAME3 = Convert.ToByte((enableDisableAll >> 11) & 1),
             IP_DEFAULT_NAME4 = Convert.ToByte((enableDisableAll >> 12) & 1),

             MAIN =     Convert.ToByte((enableDisableAll >> 13) & 1),
             Lan2Channel =     Convert.ToByte((enableDisableAll >> 14)& 0x3),
             PRP_LAN1 =     Convert.ToByte((enableDisableAll >> 16)& 1),
             PRP_LAN2 =     Convert.ToByte((enableDisableAll >> 17)& 1),
             MYIP_ENABLE_RSTP= Convert.ToByte((enableDisableAll >> 18)& 1),

             Port_Lan_configuration = Convert.ToByte((enableDisableAll >> 19)& 0x3),
             BackUP_LAN = Convert.ToByte((enableDisableAll >> 21)& 0x3),

                Enable_backup_enks = Convert.ToByte((enableDisableAll >> 23) & 0x1),

            Disable_eth1_in_Slave = Convert.ToByte((enableDisableAll >> 24) & 0x1),
            Disable_eth2_in_Slave = Convert.ToByte((enableDisableAll >> 25) & 0x1),
            Disable_eth3_in_Slave = Convert.ToByte((enableDisableAll >> 26) & 0x1),
            Disable_eth4_in_Slave = Convert.ToByte((enableDisableAll >> 27) & 0x1),

            Hold_Chanel_On = Convert.ToByte((enableDisableAll >> 28) & 0xf)

            };
        }

        /// <summary>
        /// Takes one flag per bit, from enable_TU at bit 0 to disable_chanel_on_slave at bit 7,
        /// each stored as 0 or 1; bits above 7 of enabledisable are ignored here.
        /// </summary>
        public override void UnPackChannelEnabledisableFirstByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_TU = (enabledisable >> 0) & 1;
            head_chanel.enable.enable_programming = (enabledisable >> 1) & 1;
            head_chanel.enable.enable_synh_time = (enabledisable >> 2) & 1;
            head_chanel.enable.enable_sverhadaptive = (enabledisable >> 3) & 1;
            head_chanel.enable.overwrite_default_port = (enabledisable >> 4) & 1;
            head_chanel.enable.active_socket = (enabledisable >> 5) & 1;
            head_chanel.enable.enable_keep_alive = (enabledisable >> 6) & 1;

            head_chanel.enable.disable_chanel_on_slave = (enabledisable >> 7)& 1; 
            
        }

        /// <summary>
        /// Appends one summing-parameter record to
        /// summ_parameters.index_Sequence_internal_parameters. When the marker does not match,
        /// nothing is added and RefreshHeapOffsetFour is not called.
        /// </summary>
        public override void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, ushort heapAddress)
        {
            // Heap addresses count 4-byte words, so address 10 starts at byte 40 of _model.heap.
            var heapOffset = heapAddress * 4;
            // Copying from that byte onward lets the record be read from position 0, so the
            // reader's final position equals the record length.
            var byteReader = new ByteReader(_model.heap.Skip(heapOffset).ToArray());
            var sign = byteReader.ReadUInt16();
            if (sign != 0x6405)
            {
                return;
            }
            var num_internal_parameters = byteReader.ReadByte();
            // The index byte packs amount in bits 0–5, float_group in bit 6 and delitel in bit 7;
            // for example 0x50 gives amount 16, float_group 1, delitel 0.
            var index = byteReader.ReadByte();

            TSequence_internal_parameters parameter = new TSequence_internal_parameters();

            parameter.num_internal_parameters = num_internal_parameters;
            byte amount = (byte)(index & 0x3f);
            parameter.float_group = (byte)((index >> 6) & 0x1);
            parameter.delitel = (byte)((index >> 7) & 0x1);

            // float_group decides whether each coefficient is a 32-bit integer or a 32-bit float;
            // only the matching field is filled.
            if (parameter.float_group == 0)
                parameter.long_koeff = byteReader.ReadInt32();
            else
                parameter.float_koeff = byteReader.ReadSingle();

            // Only amount 16 is followed by a second coefficient. Any other amount, including the
            // 7 that PackDeviceSumInternalTiSetting writes, leaves the B fields at their defaults.
            if (amount == 16) { 
            if (parameter.float_group == 0)
                parameter.long_koeffB = byteReader.ReadInt32();
            else
                parameter.float_koeffB = byteReader.ReadSingle();            
            }

            if (parameter.Adr_element2 == null)
                parameter.Adr_element2 = new List<TSequence_internal_parameters_Adr_element>();
            // Each entry is one 16-bit word, with Adr_element in the low 13 bits (mask 8191) and
            // descriptor in the top 3; 0xA064 gives Adr_element 100 and descriptor 5.
            for (int j = 0; j < parameter.num_internal_parameters; j++)
            {
                TSequence_internal_parameters_Adr_element param = new TSequence_internal_parameters_Adr_element();
                var param1 = byteReader.ReadUInt16();
                param.Adr_element= (ushort)((param1)&8191);
                param.descriptor = (byte)((param1>>13) & 0x7);
                parameter.Adr_element2.Add(param);
            }
            summ_parameters.index_Sequence_internal_parameters.Add(parameter);

            // Passes the heap byte just past this record (start offset plus bytes consumed).
            RefreshHeapOffsetFour(heapOffset + (int)byteReader.BaseStream.Position);
        }

        
        public virtual void UnPackHeapDevice_Dnp3_ParametersRequestParametersCount(ByteReader byteReader, TDnp3_address_pool request)
        {
            var num = byteReader.ReadByte();
            request.num = num;
        }

        /// <summary>
        /// The low nibble is group and the high nibble is variation, so 0x23 gives group 3,
        /// variation 2; PackHeapDevice_Dnp3Settings_RequestDataType builds the byte the same way.
        /// </summary>
        public virtual void UnPackHeapDevice_Dnp3_ParametersRequestDataType(ByteReader byteReader, TDnp3_address_pool request)
        {
            var dataType = byteReader.ReadByte();
            request.group     = Convert.ToByte(dataType & 0xf);
            request.variation = Convert.ToByte((dataType >> 4) & 0xf);
        }

        public virtual void UnPackHeapDevice_Dnp3_ParametersRequestStartAddress(ByteReader byteReader, TDnp3_address_pool request)
        {
            var startAddress = byteReader.ReadUInt16();
            request.starting_address = startAddress;
        }

        /// <summary>
        /// One pool occupies four bytes: count, data-type byte, 16-bit starting address. The
        /// helpers must run in this order because each advances byteReader.
        /// </summary>
        public virtual void UnPackHeapDevice_Dnp3_ParametersRequest(ByteReader byteReader, TDnp3_address_pool request)
        {
            UnPackHeapDevice_Dnp3_ParametersRequestParametersCount(byteReader, request);
            UnPackHeapDevice_Dnp3_ParametersRequestDataType(byteReader, request);
            UnPackHeapDevice_Dnp3_ParametersRequestStartAddress(byteReader, request);
        }

        /// <summary>
        /// Appends count pools to device.address_pools, which must already exist; a count of 0 adds
        /// nothing.
        /// </summary>
        public virtual void UnPackHeapDevice_Dnp3_ParametersSettings(ByteReader byteReader, TDnp3_adressing device, byte count)
        {
            for (int i = 0; i < count; i++)
            {
                TDnp3_address_pool request = new TDnp3_address_pool();
                UnPackHeapDevice_Dnp3_ParametersRequest(byteReader, request);
                device.address_pools.Add(request);
            }
        }

        /// <summary>
        /// A DNP3 record is the 0x6405 marker, a pool count, a type byte, then the pools. It is
        /// ignored, leaving device unchanged and the heap offset unrefreshed, when the marker
        /// differs or the type byte is not 25 for Ts or 26 for Ti (0x19 and 0x1A in the packer).
        /// </summary>
        public virtual void UnPackHeapDevice_Dnp3_Parameters(TDnp3_adressing device, ushort heapAddress, ParameterTypeEnum type)
        {
            var heapOffset = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(heapOffset).ToArray());
            var sign = byteReader.ReadUInt16();
            if (sign != 0x6405)
            {
                return;
            }

            var count = byteReader.ReadByte();

            var type_param = byteReader.ReadByte();
            if ((type == ParameterTypeEnum.Ts) && (type_param != 25))
            {
                return;
            }

            if ((type == ParameterTypeEnum.Ti) && (type_param != 26))
            {
                return;
            }
            UnPackHeapDevice_Dnp3_ParametersSettings(byteReader, device, count);

            RefreshHeapOffsetFour(heapOffset + (int)byteReader.BaseStream.Position);
        }

        /// <summary>
        /// Handles only devices whose type_device is 36. It creates any missing Dnp3Device, DI or
        /// AI with empty pool lists, so the readers can append. A DI or AI that already exists
        /// keeps its pools, and new ones are added after them. DI is read at TC_start_adr and
        /// checked as Ts, AI at TI_start_adr and checked as Ti, matching PackDevice_Dnp3_DI and
        /// PackDevice_Dnp3_AI.
        /// </summary>
        public virtual void UnPackHeapDnp3Devices()
        {
            var devices = _model.heading_devices.Where(d => d.type_device == 36).ToList();
            foreach (var device in devices)
            {
                if (device.Dnp3Device == null)
                {
                    device.Dnp3Device = new TDnp3Device();
                }
                if (device.Dnp3Device.DI == null)
                {
                    device.Dnp3Device.DI = new TDnp3_adressing();
                    device.Dnp3Device.DI.address_pools = new List<TDnp3_address_pool>();
                }
                if (device.Dnp3Device.AI == null)
                {
                    device.Dnp3Device.AI = new TDnp3_adressing();
                    device.Dnp3Device.AI.address_pools = new List<TDnp3_address_pool>();
                }
                UnPackHeapDevice_Dnp3_Parameters(device.Dnp3Device.DI, device.TC_start_adr, ParameterTypeEnum.Ts);
                UnPackHeapDevice_Dnp3_Parameters(device.Dnp3Device.AI, device.TI_start_adr, ParameterTypeEnum.Ti);
            }
        }

        /// <summary>
        /// UnPackHeapDnp3Devices runs last. Like the summing reader, it seeks each record by
        /// absolute heap address rather than by a running stream position.
        /// </summary>
        public virtual void UnPackHeapStructuresDevices()
        {
            UnPackHeapGooseSubscribers();
            UnPackHeapIec61850Clients();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapLogicalDODevices();
            UnPackHeapModbusNewDevices();
            UnPackHeapIec101NewDevices();
            UnPackHeapSnmpDevices();
            UnPackHeapSpodesDevices();
            UnPackHeapSpaBusDevices();
            UnPackHeapDnp3Devices();               
        }

        public override void UnPackHeapStructures()
        {
            DebugByteReader(_reader, "UnPackHeapStructures");

            // The skip length depends on Version, so it must match the heap size written for this
            // layout. The heap starts at HeapOffset.
            _reader.BaseStream.Position = HeapOffset;
            _reader.ReadBytes(Encs3mEXConstants.max_heap_length(Version));

            // The DNP3 and summing readers take their bytes from _model.heap rather than _reader,
            // so the skip above does not affect them.
            UnPackHeapStructuresDevices();

            UnPackHeapStringsDevicesDescription();
        }

        /// <summary>
        /// _model.BackUP must be non-null here. UnPackReserving always leaves it set.
        /// </summary>
        public virtual void PackReserving()
        {
            _bytes.AddRange(_model.BackUP.Remote_enks.GetBytes());
        }

        /// <summary>
        /// Builds the word UnPackGlobalEnableDisable decodes, using the same bit positions. Fields
        /// are added without masking, so each round-trips only when it fits its width: one bit for
        /// most flags, two for Lan2Channel, Port_Lan_configuration and BackUP_LAN, four for
        /// Hold_Chanel_On. Example: Lan2Channel 2 and MAIN 1 give 0x8000 + 0x2000 = 0xA000.
        /// </summary>
        public override void PackGlobalEnableDisable()
        {
            uint globalEnableDisable = 0;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.select_GPS_104) << 0;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP1) << 1;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP2) << 2;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP3) << 3;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP4) << 4;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS1) << 5;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS2) << 6;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS3) << 7;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS4) << 8;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME1) << 9;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME2) << 10;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME3) << 11;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME4) << 12;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.MAIN) << 13;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Lan2Channel) << 14;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.PRP_LAN1) << 16;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.PRP_LAN2) << 17;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.MYIP_ENABLE_RSTP) << 18;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Port_Lan_configuration) << 19;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.BackUP_LAN) << 21;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Enable_backup_enks) << 23;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Disable_eth1_in_Slave) << 24;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Disable_eth2_in_Slave) << 25;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Disable_eth3_in_Slave) << 26;
            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Disable_eth4_in_Slave) << 27;

            globalEnableDisable += (uint)Convert.ToByte(_model.EnableDisable.Hold_Chanel_On) << 28;

            _bytes.AddRange(BitConverter.GetBytes(globalEnableDisable));
        }

        /// <summary>
        /// Sets bits 0–7 in the order UnPackChannelEnabledisableFirstByte reads them. Every flag
        /// except active_socket becomes 1 for any nonzero value, while active_socket keeps only its
        /// low bit, so active_socket 2 packs as 0 but enable_TU 2 packs as 1.
        /// </summary>
        public override uint PackChannelEnabledisableFirstByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;

            if (Convert.ToBoolean(head_chanel.enable.enable_TU))
                enabledisable += ((uint)1 << 0);
            if (Convert.ToBoolean(head_chanel.enable.enable_programming))
                enabledisable += ((uint)1 << 1);
            if (Convert.ToBoolean(head_chanel.enable.enable_synh_time))
                enabledisable += ((uint)1 << 2);
            if (Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive))
                enabledisable += ((uint)1 << 3);
            if (Convert.ToBoolean(head_chanel.enable.overwrite_default_port))
                enabledisable += ((uint)1 << 4);

            enabledisable += (uint)((head_chanel.enable.active_socket & 0x01) << 5);

            if (Convert.ToBoolean(head_chanel.enable.enable_keep_alive))
                enabledisable += ((uint)1 << 6);

            if (Convert.ToBoolean(head_chanel.enable.disable_chanel_on_slave))
                enabledisable += ((uint)1 << 7);

            return enabledisable;
        }


        public virtual byte PackHeapDevice_Dnp3Settings_RequestParametersCount(TDnp3_address_pool request)
        {
            return request.num;
        }

        /// <summary>
        /// Group goes in the low nibble and variation in the high nibble. The 0xff mask after
        /// shifting keeps only the low four bits of variation, so group 3 with variation 2 gives
        /// 0x03 + 0x20 = 0x23.
        /// </summary>
        public virtual byte PackHeapDevice_Dnp3Settings_RequestDataType(TDnp3_address_pool request)
        {
            byte dataType = 0;
            dataType = Convert.ToByte((request.group) & 0xf);
            dataType += Convert.ToByte(((request.variation << 4)) & 0xff);
            return dataType;
        }

        public virtual ushort PackHeapDevice_Dnp3Settings_RequestStartAddress(TDnp3_address_pool request)
        {
            return request.starting_address;
        }       

        /// <summary>
        /// Produces the four-byte pool layout read back by UnPackHeapDevice_Dnp3_ParametersRequest,
        /// with the start address in BitConverter's machine byte order.
        /// </summary>
        public virtual List<byte> PackHeapDevice_Dnp3Settings_Request(TDnp3_address_pool request)
        {
            var result = new List<byte>();

            result.Add(PackHeapDevice_Dnp3Settings_RequestParametersCount(request));
            result.Add(PackHeapDevice_Dnp3Settings_RequestDataType(request));
            result.AddRange(BitConverter.GetBytes(PackHeapDevice_Dnp3Settings_RequestStartAddress(request)));
            return result;
        }


        /// <summary>
        /// Concatenates the pools in list order and stops after the first 256 (indices 0–255).
        /// </summary>
        public virtual List<byte> PackDevice_Dnp3Settings_Parameters(TDnp3_adressing adressing)
        {
            var result = new List<byte>();
            for (int i = 0; i < adressing.address_pools.Count; i++)
            {
                if (i >= 256)
                    break;
                result.AddRange(PackHeapDevice_Dnp3Settings_Request(adressing.address_pools[i]));
            }
            return result;
        }

        /// <summary>
        /// The pool count is cast to one byte and the type byte is 0x19 (25) for Ts or 0x1A (26)
        /// for Ti. For three pools the record is 4 + 3 × 4 = 16 bytes.
        /// </summary>
        public virtual List<byte> PackDevice_Dnp3Settings_Structure(TDnp3_adressing adressing, ParameterTypeEnum type)
        {
            var bytes = new List<byte>();

            bytes.AddRange(BitConverter.GetBytes((ushort)0x6405));
            bytes.Add((byte)(adressing.address_pools.Count));
            if (type == ParameterTypeEnum.Ts) 
                bytes.Add(0x19);
            if (type == ParameterTypeEnum.Ti)
                bytes.Add(0x1A);

            bytes.AddRange(PackDevice_Dnp3Settings_Parameters(adressing));

            return bytes;
        }

        /// <summary>
        /// Mirrors UnPackDeviceSumInternalTiSettings field for field: marker, parameter count,
        /// index byte, first coefficient, optional second coefficient, then one word per address
        /// entry.
        /// </summary>
        public override List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            List<byte> bytes = new List<byte>();

            bytes.AddRange(BitConverter.GetBytes((ushort)0x6405));
            // The reader loops num_internal_parameters times, so this count must equal
            // Adr_element2.Count for the record to read back whole.
            bytes.Add(parameter.num_internal_parameters);

            // amount 16 means a second coefficient follows. It is chosen only when the B
            // coefficient of the active kind is nonzero, so a B of exactly 0 is not written and
            // reads back as the default. Example: float_group 1, delitel 1, float_koeffB 0 gives
            // index 7 + 64 + 128 = 199 (0xC7).
            byte amount=0;
            if (parameter.float_group == 0)
            {
                if (parameter.long_koeffB == 0)  amount=7; else amount=16;
            }

            else
            {
                if (parameter.float_koeffB == 0) amount=7; else amount=16;
            }

            byte index = amount;
            index += Convert.ToByte((parameter.float_group & 0x1) << 6);
            index += Convert.ToByte((parameter.delitel & 0x1) << 7);

            bytes.Add(index);

            if (parameter.float_group == 0)
                bytes.AddRange(BitConverter.GetBytes(parameter.long_koeff));
            else
                bytes.AddRange(BitConverter.GetBytes(parameter.float_koeff));

            if (amount == 16) { 
            if (parameter.float_group == 0)
                bytes.AddRange(BitConverter.GetBytes(parameter.long_koeffB));
            else
                bytes.AddRange(BitConverter.GetBytes(parameter.float_koeffB));            
            }

            // descriptor goes into bits 13–15 over an unmasked Adr_element, so entries round-trip
            // only when Adr_element is below 8192. Adr_element 100 with descriptor 5 gives 100 +
            // 40960 = 41060 (0xA064).
            foreach (var param in parameter.Adr_element2)
            {
                var param1 = param.Adr_element;  param1 += (ushort)((param.descriptor & 7) << 13);
                bytes.AddRange(BitConverter.GetBytes(param1));
            }

            return bytes;
        }


        /// <summary>
        /// Wraps the record in a HeapStructureLite, registers it with _heapClass.AddHeap and
        /// returns the address AddHeap gives back, which the caller stores in the device entry.
        /// </summary>
        public virtual ushort PackDevice_Dnp3Settings(TDnp3_adressing adressing, ParameterTypeEnum type)
        {
            var structure = new HeapStructureLite();
            structure.data.AddRange(PackDevice_Dnp3Settings_Structure(adressing, type));

            var startAdr = _heapClass.AddHeap(structure);

            return startAdr;
        }

        /// <summary>
        /// When DI pools exist, their record is added to the heap and TC_start_adr is overwritten
        /// with its address. Otherwise the stored TC_start_adr is written unchanged, and in both
        /// cases two bytes go to _bytes.
        /// </summary>
        public virtual void PackDevice_Dnp3_DI(Theading_device device)
        {
            if ((device.Dnp3Device != null) && (device.Dnp3Device.DI != null))
            {
                device.TC_start_adr = PackDevice_Dnp3Settings(device.Dnp3Device.DI, ParameterTypeEnum.Ts);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        /// <summary>
        /// Same as PackDevice_Dnp3_DI, for the AI pools, TI_start_adr and the Ti type byte.
        /// </summary>
        public virtual void PackDevice_Dnp3_AI(Theading_device device)
        {
            if ((device.Dnp3Device != null) && (device.Dnp3Device.AI != null))
            {
                device.TI_start_adr = PackDevice_Dnp3Settings(device.Dnp3Device.AI, ParameterTypeEnum.Ti);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// Writes the TS start-address field of a device entry. Types that keep TS settings in heap
        /// structures get their own packer, and every other type falls through to
        /// PackDeviceParametersTsStartAddress.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress_Ts(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Goose)
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec61850)
            {
                PackDeviceIec61850Client(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                PackDeviceIec103AsduTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SumInternal)
            {
                PackDeviceSumInternalTs(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                PackDeviceLogicDOLogicTuTs(heading_device);
            }            
            else if ((heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec101Ied)
                && (heading_device.password[0] == TEncsBinaryOutputStream.key_iec101_new[0])
                && (heading_device.password[1] == TEncsBinaryOutputStream.key_iec101_new[1]))
            {
                // Reached only for an Iec101Ied whose first two password bytes equal
                // key_iec101_new; other Iec101Ied devices take the default branch.
                PackDevice_Iec101New_DI(heading_device);
            }            
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SpaBus)
            {
               PackDeviceSpaBus(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Dnp3)
            {
                PackDevice_Dnp3_DI(heading_device);
            }
            else
            {
                PackDeviceParametersTsStartAddress(heading_device);
            }
        }

        /// <summary>
        /// There is no DNP3 branch here, so DNP3 devices get the default value from
        /// PackDeviceParametersTsOprosaStartAddress.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress_TsState(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                PackDeviceLogicDOTuTs(heading_device);
            }            
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.ModbusNew)
            {
                PackDeviceModbusNew(heading_device);
            }
            else if ((heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec101Ied)
                && (heading_device.password[0] == TEncsBinaryOutputStream.key_iec101_new[0])
                && (heading_device.password[1] == TEncsBinaryOutputStream.key_iec101_new[1]))
            {
                PackDevice_Iec101New_DIpoll(heading_device);
            }
            else
            {
                PackDeviceParametersTsOprosaStartAddress(heading_device);
            }
        }

        /// <summary>
        /// For DNP3 devices this field holds the heap address of the AI pool record, just as the TS
        /// dispatcher stores the DI record address.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress_Ti(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Goose)
            {
                PackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                PackDeviceIec103AsduTi(heading_device);
            }
            else if ((heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.SumInternal))
            {
                PackDeviceSumInternalTi(heading_device);
            }
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.LogicDO)
            {
                PackDeviceLogicDOTiTs(heading_device);
            }         
            else if ((heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Iec101Ied)
                && (heading_device.password[0] == TEncsBinaryOutputStream.key_iec101_new[0])
                && (heading_device.password[1] == TEncsBinaryOutputStream.key_iec101_new[1]))
            {
                PackDevice_Iec101New_AI(heading_device);
            }          
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Snmp)
            {
                PackDeviceSnmpTi(heading_device);
            }            
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Spodes)
            {
                PackDeviceSpodesSettings(heading_device);
            }         
            else if (heading_device.type_device == (byte)ViewModel.TypePollingDeviceEnum.Dnp3)
            {
                PackDevice_Dnp3_AI(heading_device);
            }
            else
            {
                PackDeviceParametersTiStartAddress(heading_device);
            }
        }

        /// <summary>
        /// Each call appends to _bytes, so the call order fixes the field order of the device
        /// entry: the TS, operational-poll TS and TI start addresses, then the four counts.
        /// </summary>
        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            // ТС
            PackDeviceParametersStartAndCountAddress_Ts(heading_device);

            // ТС оперативного опроса
            PackDeviceParametersStartAndCountAddress_TsState(heading_device);

            // ТИ
            PackDeviceParametersStartAndCountAddress_Ti(heading_device);

            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }

    }
}

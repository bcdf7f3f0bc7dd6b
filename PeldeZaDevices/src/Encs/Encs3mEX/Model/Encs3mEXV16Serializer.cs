/*
 * Converts a device configuration model to and from a flat byte image for the V16 layout,
 * extending the V15 serializer and overriding the UART, virtual UART, timer and device-heading
 * sections. DeserializeList walks a shared reader through the sections in a fixed order, and
 * SerializeList appends the same sections to a shared byte list. The call order in each list is
 * the byte layout, so the two lists must agree section by section. Several sections pad to a
 * 4-byte boundary before 32-bit data, and the pack side and unpack side make matching padding
 * decisions.
 */
using System;
using PeldeZa.Extensions;
using TVirtual_Uart_IP = PeldeZa.Devices.Encs.Encs3mV2.Model.TVirtual_Uart_IP;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV16Serializer : Encs3mEXV15Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V16;
        protected override int HeapOffset => 177544;

        /// <summary>
        /// Each UnPack call advances the shared reader past its own section, so inserting, dropping
        /// or reordering a call shifts every later section. The heap is unpacked first here, while
        /// SerializeList packs it after the TU channels.
        /// </summary>
        public override void DeserializeList()
        {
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
            UnPackVirtualUarts();
            UnPackUdp();
            UnPackUdpSnmpPorts(); //UDP Device reserve
            UnPackUdpSnmp();
            UnPackTimersToSynhOk(); //reserve

            UnPackCommonAskTime();
            UnPackDevices();
            UnPackTsOprosDescripter();

            UnPackNtp(); //reserve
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
            UnPackHeapStructures();
            UnPackIec61850();
        }

        /// <summary>
        /// Appends sections to the shared byte list in the layout DeserializeList reads back; the
        /// trailing comments name the device-side structure for each section.
        /// </summary>
        public override void SerializeList()
        {
            PackDeviceInfo();                               //EENP_DeviceInfo
            PackMyIp();                                     //TMyIp
            PackGlobalEnableDisable();                      //Tglobal_bit
            PackPassword();                                 //EENP_Password
            PackInfoString();                               //EENP_InfoStr
            PackEthernetDefine();                           //EENP_EthernetDefine
            PackRoutingTable();                             //EENP_RoutingTable
            PackNatTable();                                 //Tnat_table_v15_V46_t
            PackRstp();                                     //Trstp_bridge_info_v_2_t
            PackReserving();                                //uint bits[70];  // Резервирование 
            PackGlobal104();                                //EENP_Global104
            PackEphemeralPort();                            //Begin_End_port
            
            PackChannels();                                 //EENP_Channels
            PackUarts();                                    //EENP_UartConfigs
            PackVirtualUarts();                             //EENP_VirtualUart  
            PackUdp();                                      //EENP_UdpConfigs
            PackUdpSnmpPorts();                             //UDP Device reserve
            PackUdpSnmp();                                  //EENP_UdpSnmp
            PackTimersToSynhOk();                           //reserve
            PackCommonAskTime();                            //EENP_CommonAskTime
            PackDevices();                                  //EENP_HeadingDevices
            PackTsOprosDescripter();                        //EENP_TsOprosDescripter

            PackNtp();                                      // reserve
            PackAvr();                                      // AVR configure

            PackParametersTi();                             //EENP_ParametersTi
            PackParametersTs();                             //EENP_ParametersTs
            PackParametersTsOprosa();                       //EENP_ParametersTsOprosa
            PackParametersTu();                             //EENP_ParametersTu
            PackParametersSp();                             //EENP_ParametersSp

            PackGroupTiParameters();                        //EENP_GroupTiParameters
            PackGroupTsParameters();                        //EENP_GroupTsParameters

            PackGroups();                                   //EENP_Groups
            PackReserveParametersAdressing();               // EENP_ReserveParametersAdressing 
            PackCoeff();                                    //EENP_Coeff
            PackTuChannels();                               //EENP_TuChannels

            PackHeap();                                     //Heap
            PackIec61850();                                 // IEC61850
        }


        /// <summary>
        /// Replaces any existing list with exactly 14 entries, one per UnPackUart record, whatever
        /// the model held before.
        /// </summary>
        public override void UnPackUarts()
        {
            DebugByteReader(_reader, nameof(UnPackUarts));
            _model.uart_roms = new System.Collections.Generic.List<TXR16L788_config>();
            for(int i =0; i < 14; i ++)
            {
                TXR16L788_config config = new TXR16L788_config();
                UnPackUart(config);
                _model.uart_roms.Add(config);
            }
        }

        /// <summary>
        /// Reads an 8-byte record: 4 IP bytes, a 2-byte TCP port, then a 2-byte flags word. In the
        /// flags word, bit 0 is enable, bit 1 is active socket, bit 2 is keep-alive and bit 3 is
        /// disableFastIP. Bits 4–7 hold the frame gap, bits 8–9 the port select and bits 10–15 the
        /// keep-alive timeout. For example, 0x0C25 gives enable 1, active 0, keep-alive 1, fast IP
        /// 0, gap 2, select 0 and timeout 3.
        /// </summary>
        public virtual void UnPackVirtualUart(TVirtual_Uart_IP config)
        {
            config.IP = new IpAddress2(_reader.ReadBytes(4));
            config.tcp_port = _reader.ReadUInt16();
            var uartFlags = _reader.ReadUInt16();
            config.enable_uart = (byte)(uartFlags & 1);
            config.active_socket = (byte)((uartFlags >> 1) & 1);
            config.enable_keep_alive = (byte)((uartFlags >> 2) & 1);
            config.disableFastIP = (byte)((uartFlags >> 3) & 1);
            config.time_between_rx_tcp_frame = (byte)((uartFlags >> 4) & 0x0f);
            config.Select_port = (byte)((uartFlags >> 8) & 0x03);
            config.keep_alive_timeout = (byte)((uartFlags >> 10) & 0x3f);
        }

        /// <summary>
        /// Always builds four entries and consumes four 8-byte records.
        /// </summary>
        public virtual void UnPackVirtualUarts()
        {
            _model.Virtual_Uart_IP = new System.Collections.Generic.List<TVirtual_Uart_IP>();
            for (int i = 0; i < 4; i++)
            {
                var tvu = new TVirtual_Uart_IP();
                UnPackVirtualUart(tvu);
                _model.Virtual_Uart_IP.Add(tvu);
            }
        }

        public virtual void UnPackTimersToSynhOk()
        {
            DebugByteReader(_reader, nameof(UnPackTimersToSynhOk));
            // The record is realigned to 4 bytes by skipping only two bytes, so the preceding data
            // must end on a 2-byte boundary. For example, position 102 gives 102 % 4 = 2, and
            // reading resumes at 104. This mirrors the two padding bytes that PackTimersToSynhOk
            // writes.
            if (_reader.BaseStream.Position % 4 > 0)
                _reader.ReadBytes(2);
            _model.timers_to_synh_ok = new System.Collections.Generic.List<uint>();
            for (int i = 0; i < 4; i++)
            {
                _model.timers_to_synh_ok.Add(_reader.ReadUInt32());
            }
        }

        /// <summary>
        /// Reads the stored count first, then reads every one of the max_support_device slots. Only
        /// the first count slots become entries; the rest are skipped as 60-byte blocks. A count
        /// above the maximum is therefore limited to the maximum by the loop bound.
        /// </summary>
        public override void UnPackDevices()
        {
            DebugByteReader(_reader, nameof(UnPackDevices));
            var devices_count = _reader.ReadUInt16();
            // The 2-byte count leaves the stream misaligned, so the same 2-byte padding rule as
            // the timers applies before the device slots.
            if (_reader.BaseStream.Position % 4 > 0)
                _reader.ReadBytes(2);

            _model.heading_devices = new System.Collections.Generic.List<Theading_device>();
            for (int i = 0; i < Encs3mEXConstants.max_support_device(Version); i++)
            {
                if (i < devices_count)
                {
                    Theading_device struct1 = new Theading_device();
                    UnPackDevice(struct1);
                    _model.heading_devices.Add(struct1);
                }
                else
                {
                    _reader.ReadBytes(60);
                }
            }
        }

        /// <summary>
        /// Always writes 14 records, so the reader stays in step. Entries beyond 14 are dropped,
        /// and missing ones are filled with a default config at 19200 baud with an empty option.
        /// </summary>
        public override void PackUarts()
        {
            DebugByteWriter(_bytes.Count, nameof(PackUarts));
            for (int i =0; i < 14; i ++)
            {
                if (_model.uart_roms.Count > i)
                    PackUart(_model.uart_roms[i]);
                else
                    PackUart(new TXR16L788_config { baudrate = 19200, option = new TXR16L788_config_option() });
            }
        }

        /// <summary>
        /// Builds the flags word with the same bit layout UnPackVirtualUart decodes. Any non-zero
        /// byte in a boolean field sets its bit. The gap, select and timeout values must fit in 4,
        /// 2 and 6 bits to read back unchanged.
        /// </summary>
        public virtual void PackVirtualUart(TVirtual_Uart_IP config)
        {
            _bytes.AddRange(config.IP.GetBytes());
            _bytes.AddRange(System.BitConverter.GetBytes(config.tcp_port));
            ushort uartFlags = 0;
            if(System.Convert.ToBoolean(config.enable_uart)) 
                uartFlags ++;
            if(System.Convert.ToBoolean(config.active_socket)) 
                uartFlags += 2;
            if(System.Convert.ToBoolean(config.enable_keep_alive)) 
                uartFlags += 4;
            if(System.Convert.ToBoolean(config.disableFastIP)) 
                uartFlags += 8;
            uartFlags += (ushort)(config.time_between_rx_tcp_frame << 4);
            uartFlags += (ushort)(config.Select_port << 8);
            uartFlags += (ushort)(config.keep_alive_timeout << 10);
            _bytes.AddRange(BitConverter.GetBytes(uartFlags));
        }

        /// <summary>
        /// Always writes four 8-byte records; missing entries are written as zeros, and entries
        /// beyond four are not written.
        /// </summary>
        public virtual void PackVirtualUarts()
        {
            for (int i = 0; i < 4; i++)
            {
                if (_model.Virtual_Uart_IP.Count > i)
                    PackVirtualUart(_model.Virtual_Uart_IP[i]);
                else
                    _bytes.AddRangeMask(8, 0);
            }
        }

        public virtual void PackTimersToSynhOk()
        {
            DebugByteWriter(_bytes.Count, nameof(PackTimersToSynhOk));
            // The padding bytes are 0xFF; the reader skips them without checking their value.
            if (_bytes.Count % 4 > 0)
                _bytes.AddRangeMask(2, 0xff);
            for (int i = 0; i < 4; i++)
            {
                // Timers missing from the model are written as zero, so the section is always 16
                // bytes after any padding.
                if (i < _model.timers_to_synh_ok.Count)
                    _bytes.AddRange(BitConverter.GetBytes(_model.timers_to_synh_ok[i]));
                else
                    _bytes.AddRangeMask(4, 0);
            }
        }

        public override void PackDevices()
        {
            // The written count is the list size capped at max_support_device. For example, a list
            // longer than the maximum writes the maximum and drops the extra devices.
            ushort ucount = (ushort)(_model.heading_devices.Count < Encs3mEXConstants.max_support_device(Version) ? Convert.ToUInt16(_model.heading_devices.Count) : Encs3mEXConstants.max_support_device(Version));
            _bytes.AddRange(BitConverter.GetBytes(ucount));
            if (_bytes.Count % 4 > 0)
                _bytes.AddRangeMask(2, 0xff);
            // Every slot is written so that the section size stays fixed; unused slots are 60
            // bytes of 0xFF, which UnPackDevices skips because of the stored count.
            for (int i = 0; i < Encs3mEXConstants.max_support_device(Version); i++)
            {
                if (_model.heading_devices.Count > i)
                    PackDevice(_model.heading_devices[i]);
                else
                    _bytes.AddRangeMask(60, 0xff);
            }
        }
    }
}

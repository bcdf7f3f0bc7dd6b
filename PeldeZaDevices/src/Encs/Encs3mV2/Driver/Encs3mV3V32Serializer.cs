/*
 * Reads and writes the V32 configuration image on top of the V31 serializer. DeserializeList pulls
 * each section from _reader into _model, and SerializeList appends the same sections to _bytes in
 * the same order; the two lists must stay aligned for a written image to read back. Reading starts
 * with UnPackHeap and later calls UnPackHeapStructures just before IEC 61850, while writing has a
 * single PackHeap in that later slot. This version redefines the UART list, six virtual TCP UARTs
 * packed as 8-byte records, and four 32-bit timers aligned to four bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Driver
{
    public class Encs3mV3V32Serializer : Encs3mV3V31Serializer
    {
        #region Protected

        protected override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V32; }
        }

        /// <summary>
        /// Heap offset for the V32 layout, replacing the V31 value.
        /// </summary>
        protected override Int32 HeapOffset { get { return 177508; } }

        #endregion

        #region Public

        public override void DeserializeList()
        {
            // The heap is read before every other section, whereas packing writes it only after
            // the TU channels.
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
            UnPackPtp();
            UnPackGlobal104();
            UnPackTuWaitRingModem();
            UnPackEphemeralPort();
            UnPackChannels();
            UnPackUarts();
            UnPackVirtualUarts();
            UnPackUdp();
            UnPackUdpSnmpPorts();
            UnPackUdpSnmp();
            UnPackTimersToSynhOk();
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
            UnPackHeapStructures();
            UnPackIec61850();
        }

        /// <summary>
        /// Writes the sections in the order DeserializeList reads them, so adding, dropping or
        /// swapping a step here without the matching change there shifts every later field.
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
            PackPtp();
            PackGlobal104();
            PackTuWaitRingModem();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackVirtualUarts();
            PackUdp();
            PackUdpSnmpPorts();
            PackUdpSnmp();
            PackTimersToSynhOk();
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
        #endregion //  Public

        #region Deserialize
        public override void UnPackUarts()
        {
            // The list is replaced, so any UART settings already in the model are discarded.
            _model.uart_roms = new List<TXR16L788_config>();

            // The record count comes from Encs3mV3Constants for V32, not from the data.
            for (int i = 0; i < Encs3mV3Constants.uart_number(Version); i++)
            {
                TXR16L788_config unit = new TXR16L788_config();
                UnPackUart(unit);
                _model.uart_roms.Add(unit);
            }
        }

        public virtual void UnPackVirtualUart(TVirtual_Uart_IP config)
        {
            config.IP = new IpAddress2(_reader.ReadBytes(4));
            config.tcp_port = _reader.ReadUInt16();

            // One 16-bit word holds all the flags: bits 0 to 3 are single switches, bits 4 to 7
            // time_between_rx_tcp_frame, bits 8 and 9 Select_port and bits 10 to 15
            // keep_alive_timeout. For example, 0x1631 gives enable_uart 1, time 3, Select_port 2
            // and timeout 5.
            UInt16 flag = _reader.ReadUInt16();
            config.enable_uart = (byte)(flag & 1);
            config.active_socket = (byte)((flag >> 1) & 1);
            config.enable_keep_alive = (byte)((flag >> 2) & 1);
            config.disableFastIP = (byte)((flag >> 3) & 1); //  отключение быстрой реакции сокета TCP по началу приема пакета
            config.time_between_rx_tcp_frame = (byte)((flag >> 4) & 15);
            config.Select_port = (byte)((flag >> 8) & 3);
            config.keep_alive_timeout = (byte)((flag >> 10) & 63);
        }

        public virtual void UnPackVirtualUarts()
        {
            _model.Virtual_Uart_IP = new List<TVirtual_Uart_IP>();

            // Exactly six virtual UARTs are read, 8 bytes each (4 IP, 2 port, 2 flags), which
            // PackVirtualUarts mirrors.
            for (int i = 0; i < 6; i++)
            {
                TVirtual_Uart_IP unit = new TVirtual_Uart_IP();
                UnPackVirtualUart(unit);
                _model.Virtual_Uart_IP.Add(unit);
            }
        }

        public virtual void UnPackTimersToSynhOk()
        {
            // Aligns the timers to a 4-byte boundary by skipping two bytes. Only two are ever
            // skipped, so this relies on the stream being at an even offset, matching the two
            // filler bytes PackTimersToSynhOk writes.
            if (_reader.BaseStream.Position % 4 > 0)
            {
                _reader.ReadBytes(2);
            }

            _model.timers_to_synh_ok = new List<UInt32>();

            for (int i = 0; i < 4; i++)
            {
                _model.timers_to_synh_ok.Add(_reader.ReadUInt32());
            }
        }
        #endregion //  Deserialize

        #region Serialize

        public override void PackUarts()
        {
            // Always writes uart_number records, whatever the list length: extra entries are
            // ignored and missing ones are replaced by a filler record.
            for (int i = 0; i < Encs3mV3Constants.uart_number(Version); i++)
            {
                if (_model.uart_roms.Count > i)
                {
                    PackUart(_model.uart_roms[i]);
                }
                else
                {
                    // The filler UART is 19200 baud with a fresh option object; every other field
                    // keeps its default.
                    TXR16L788_config config = new TXR16L788_config();
                    config.baudrate = 19200;
                    config.option = new TXR16L788_config_option();
                    PackUart(config);
                }
            }
        }

        public virtual void PackVirtualUart(TVirtual_Uart_IP config)
        {
            _bytes.AddRange(config.IP.GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(config.tcp_port));

            UInt16 flag = 0;
            // Any non-zero switch byte sets its bit, so values other than 0 and 1 read back as 1.
            if (Convert.ToBoolean(config.enable_uart))
                flag++;
            if (Convert.ToBoolean(config.active_socket))
                flag += 2;
            if (Convert.ToBoolean(config.enable_keep_alive))
                flag += 4;
            if (Convert.ToBoolean(config.disableFastIP))
                flag += 8;
            // Fields are added, not masked, so time_between_rx_tcp_frame must stay within 0 to 15,
            // Select_port within 0 to 3 and keep_alive_timeout within 0 to 63, or they spill into
            // neighbouring bits. The 0x1631 example above is 1 + 48 + 512 + 5120.
            flag += (UInt16)(config.time_between_rx_tcp_frame << 4);
            flag += (UInt16)(config.Select_port << 8);
            flag += (UInt16)(config.keep_alive_timeout << 10);

            _bytes.AddRange(BitConverter.GetBytes(flag));
        }

        public virtual void PackVirtualUarts()
        {
            for (int i = 0; i < 6; i++)
            {
                // A null list makes this comparison false, so all six slots are then written as 8
                // zero bytes and the section length stays fixed.
                if (_model.Virtual_Uart_IP?.Count > i)
                {
                    PackVirtualUart(_model.Virtual_Uart_IP[i]);
                }
                else
                {
                    _bytes.AddRangeMask(8, 0);
                }
            }
        }

        public virtual void PackTimersToSynhOk()
        {
            // Pads to a 4-byte boundary with two 0xFF bytes, which the reader skips without
            // checking their value.
            if (_bytes.Count % 4 > 0)
            {
                _bytes.AddRangeMask(2, 0xFF);
            }

            for (int i = 0; i < 4; i++)
            {
                // A null or short list yields zero words for the missing timers, so four are
                // always written.
                if (i < _model.timers_to_synh_ok?.Count)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.timers_to_synh_ok[i]));
                }
                else
                {
                    _bytes.AddRangeMask(4, 0);
                }
            }
        }
        #endregion //  Serialize
    }
}

/*
 * Reads and writes the V1 layout by reusing every V0 step except for three changes. UART records
 * carry a 32-bit baud rate and grow to 8 bytes. A table of port_udp_number UDP records is inserted
 * after the UARTs. Device records lose their 2-byte tail and shrink to 22 bytes. Deserialize and
 * Serialize repeat the V0 sequences with the UDP step added, and the shorter device record comes
 * from empty overrides of the VLAN hooks that the inherited UnPackDevice and PackDevice call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    public class Encs3mV1Serializer : Encs3mV0Serializer
    {
        /// <summary>
        /// Makes max_support_device return the V1 device slot count for both device table methods.
        /// </summary>
        protected override Encs3mVersion Version
        {
            get { return Encs3mVersion.V1; }
        }

        #region Read

        /// <summary>
        /// The V0 sequence with UnPackUdp placed between the UART and common-ask-time blocks; it
        /// must stay in step with Serialize below.
        /// </summary>
        public override Encs3mModel Deserialize(ByteReader reader)
        {
            _reader = reader;
            _model = new Encs3mModel();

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
            UnPackAddressingTI();
            UnPackAddressingTS();

            return _model;
        }

        public override void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < Encs3mConstants.uart_rom_count; i++)
            {
                // V1 UART record: a 32-bit baud rate, RS485 delay, RxTRG, an option byte and a
                // padding byte, 8 bytes in all.
                var uart = new TXR16L788_config
                    {
                        baudrate = _reader.ReadUInt32(),
                        RS485_delay = _reader.ReadByte(),
                        RxTRG = _reader.ReadByte()
                    };
                var options = _reader.ReadByte();
                uart.option = new TXR16L788_config_option
                    {
                        parity_enable = Convert.ToBoolean(options & 1 << 0),
                        even_parity = Convert.ToBoolean(options & 1 << 1),
                        send_synh_on_port = Convert.ToBoolean(options & 1 << 2)
                    };
                _reader.ReadBytes(1);
                _model.uart_roms.Add(uart);
            }
        }

        /// <summary>
        /// Buffers in _bytes as V0 does, so PackPassword still finds the device info in the first
        /// eight bytes.
        /// </summary>
        public override void Serialize(ByteWriter writer, Encs3mModel model)
        {
            _writer = writer;
            _model = model;
            _bytes = new List<byte>();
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
            PackAddressingTI();
            PackAddressingTS();

            _writer.Write(_bytes.ToArray());
        }

        public override void PackUarts()
        {
            for (int i = 0; i < Encs3mConstants.uart_rom_count; i++)
            {
                if (_model.uart_roms.Count > i)
                {
                    // Written without the ushort cast V0 applies, to fill the wider V1 baud field.
                    _bytes.AddRange(BitConverter.GetBytes(_model.uart_roms[i].baudrate));
                    _bytes.Add(_model.uart_roms[i].RS485_delay);
                    _bytes.Add(_model.uart_roms[i].RxTRG);
                    byte options = 0;
                    if (_model.uart_roms[i].option.parity_enable) options += 1;
                    if (_model.uart_roms[i].option.even_parity) options += 2;
                    if (_model.uart_roms[i].option.send_synh_on_port) options += 4;
                    _bytes.Add(options);
                    _bytes.AddRangeMask<byte>(1, 255);
                }
                else
                {
                    // A missing UART slot is eight 0xFF bytes, the V1 record size.
                    _bytes.AddRangeMask<byte>(8, 255);
                }
            }
        }

        public virtual void UnPackUdp()
        {
            _model.Port_udp = new List<TPORT_udp>();
            // Each of the port_udp_number records is 18 bytes: a 6-byte MAC, a 16-bit VLAN, a
            // 4-byte IP, the remote and local 16-bit ports, an option byte and one padding byte.
            for (int i = 0; i < Encs3mConstants.port_udp_number; i++)
            {
                var row = new TPORT_udp
                    {
                        MAC_broadcast = new MAC_adr(_reader.ReadBytes(6)),
                        VLAN = _reader.ReadUInt16(),
                        IP_broadcast = new IpAddress2(_reader.ReadBytes(4)),
                        udp_remote_port_opros = _reader.ReadUInt16(),
                        udp_local_port_opros = _reader.ReadUInt16()
                    };
                var options = _reader.ReadByte();

                // Bit 0 is use_vlan and bit 1 is send_synh_on_port, each stored as 0 or 1.
                row.use_vlan = (byte)(options & 1);
                row.send_synh_on_port = (byte)(options >> 1 & 1);

                _reader.ReadBytes(1);
                _model.Port_udp.Add(row);
            }
        }

        #endregion

        #region Write

        public virtual void PackUdp()
        {
            for (int i = 0; i < Encs3mConstants.port_udp_number; i++)
            {
                if (_model.Port_udp.Count > i)
                {
                    _bytes.AddRange(_model.Port_udp[i].MAC_broadcast.GetBytes());
                    _bytes.AddRange(BitConverter.GetBytes(_model.Port_udp[i].VLAN));
                    _bytes.AddRange(_model.Port_udp[i].IP_broadcast.GetBytes());
                    _bytes.AddRange(BitConverter.GetBytes(_model.Port_udp[i].udp_remote_port_opros));
                    _bytes.AddRange(BitConverter.GetBytes(_model.Port_udp[i].udp_local_port_opros));
                    byte options = 0;
                    // Any nonzero use_vlan or send_synh_on_port sets its bit, so values above 1
                    // read back as 1.
                    if (Convert.ToBoolean(_model.Port_udp[i].use_vlan)) options += 1;
                    if (Convert.ToBoolean(_model.Port_udp[i].send_synh_on_port)) options += 2;
                    _bytes.Add(options);
                    _bytes.AddRangeMask<byte>(1, 255);
                }
                else
                {
                    // A missing slot is 18 bytes of 0xFF, one full UDP record.
                    _bytes.AddRangeMask<byte>(18, 255);
                }
            }
        }

        public override void UnPackDevices()
        {
            var activeDeviceCount = _reader.ReadUInt16();
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < Encs3mConstants.max_support_device(Version); i++)
            {
                if (i < activeDeviceCount)
                {
                    UnPackDevice();
                }
                else
                {
                    // The skip is 22 bytes because UnPackDeviceVlan is empty in V1, so the
                    // inherited UnPackDevice also consumes 22 bytes per active device.
                    _reader.ReadBytes(22);
                }
            }
        }

        /// <summary>
        /// V1 device records have no 2-byte tail, so nothing is read.
        /// </summary>
        public override void UnPackDeviceVlan()
        { }

        public override void PackDevices()
        {
            var activeDeviceCount = _model.heading_devices.Count < Encs3mConstants.max_support_device(Version)
                                    ? Convert.ToUInt16(_model.heading_devices.Count)
                                    : (ushort) Encs3mConstants.max_support_device(Version);

            _bytes.AddRange(BitConverter.GetBytes(activeDeviceCount));

            for (int i = 0; i < Encs3mConstants.max_support_device(Version); i++)
            {
                if (_model.heading_devices.Count > i)
                {
                    PackDevice(i);
                }
                else
                {
                    // Fillers are 22 bytes to match PackDevice output, since PackDeviceVlan writes
                    // nothing here.
                    _bytes.AddRangeMask<byte>(22, 255);
                }
            }
        }

        /// <summary>
        /// Writes nothing, which shortens each device record to 22 bytes.
        /// </summary>
        public override void PackDeviceVlan()
        { }

        #endregion
    }
}

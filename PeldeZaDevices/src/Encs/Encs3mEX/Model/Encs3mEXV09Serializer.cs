using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Extensions;
using TNAT_Table = PeldeZa.Devices.Encs.Encs3mV2.Model.TNAT_Table;
using TPORT_udp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp_snmp;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V09 images: the serializer chain link that the V09 driver names. It reads and writes the
    /// V08 layout under its own version, so Deserialize re-dispatches to V09, and it holds the
    /// sections the later versions add to the list: the heap read ahead, the NAT tables, RSTP,
    /// the SNMP ports and the TCP keep-alive of a device. Records are little-endian, fields in
    /// the order of their structures, each record padded to four bytes.
    /// </summary>
    public class Encs3mEXV09Serializer : Encs3mEXV08Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V09;

        /// <summary>
        /// A string of code page 1251 in a fixed field: up to the first zero byte.
        /// </summary>
        public virtual string GetStingFromList(List<byte> list, int start, int length)
        {
            var bytes = list.Skip(start).Take(length).TakeWhile(b => b != 0).ToArray();
            return Encoding.GetEncoding(1251).GetString(bytes);
        }

        /// <summary>
        /// Reads the heap ahead, so the devices read before it can resolve their structures; the
        /// read position stays where it was.
        /// </summary>
        public virtual void UnPackHeap()
        {
            var position = _reader.BaseStream.Position;
            _reader.BaseStream.Position = HeapOffset;
            _model.heap = _reader.ReadBytes(Encs3mEXConstants.max_heap_length(Version)).ToList();
            _reader.BaseStream.Position = position;
        }

        #region NAT

        public virtual TNAT_Table UnPackNatRecord()
        {
            var record = new TNAT_Table();
            record.client_IP = new IpAddress2(_reader.ReadBytes(4));
            record.LocalPort_for_client = _reader.ReadUInt16();
            record.server_IP = new IpAddress2(_reader.ReadBytes(4));
            record.RemotePort_to_server = _reader.ReadUInt16();
            record.Live_Time = _reader.ReadUInt16();
            record.client_eth = _reader.ReadUInt16();
            record.server_eth = _reader.ReadUInt16();
            record.enable_record = _reader.ReadUInt16();
            return record;
        }

        public virtual void PackNatRecord(TNAT_Table record)
        {
            _bytes.AddRange((record?.client_IP ?? new IpAddress2()).GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(record?.LocalPort_for_client ?? 0));
            _bytes.AddRange((record?.server_IP ?? new IpAddress2()).GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(record?.RemotePort_to_server ?? 0));
            _bytes.AddRange(BitConverter.GetBytes(record?.Live_Time ?? 0));
            _bytes.AddRange(BitConverter.GetBytes(record?.client_eth ?? 0));
            _bytes.AddRange(BitConverter.GetBytes(record?.server_eth ?? 0));
            _bytes.AddRange(BitConverter.GetBytes(record?.enable_record ?? 0));
        }

        private List<TNAT_Table> UnPackNatRecords()
        {
            var records = new List<TNAT_Table>();
            for (int i = 0; i < Encs3mEXConstants.NUM_NAT_record; i++)
                records.Add(UnPackNatRecord());
            return records;
        }

        private void PackNatRecords(List<TNAT_Table> records)
        {
            for (int i = 0; i < Encs3mEXConstants.NUM_NAT_record; i++)
                PackNatRecord(records != null && i < records.Count ? records[i] : null);
        }

        /// <summary>
        /// The TCP table, then the UDP table, NUM_NAT_record rules each.
        /// </summary>
        public virtual void UnPackNatTable()
        {
            DebugByteReader(_reader, "UnPackNatTable");
            _model.NAT_Table = UnPackNatRecords();
            _model.NAT_UDP_Table = UnPackNatRecords();
        }

        public virtual void PackNatTable()
        {
            PackNatRecords(_model.NAT_Table);
            PackNatRecords(_model.NAT_UDP_Table);
        }

        #endregion

        #region RSTP

        /// <summary>
        /// Bridge settings (priority, hello time, forwarding delay, max age, hold count, padded
        /// to four bytes), then one record per LAN port.
        /// </summary>
        public virtual void UnPackRstp()
        {
            DebugByteReader(_reader, "UnPackRstp");
            var config = new TRSTPConfig();
            config.bridgePriority = _reader.ReadByte();
            config.helloTime = _reader.ReadByte();
            config.forwardingDelay = _reader.ReadByte();
            config.maxAge = _reader.ReadByte();
            config.txHoldCount = _reader.ReadByte();
            _reader.ReadBytes(3);
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                config.portConfig.Add(new TRSTPPortConfig
                {
                    pathCost = _reader.ReadUInt32(),
                    autoCost = _reader.ReadUInt32(),
                    priority = _reader.ReadUInt32(),
                    P2P = _reader.ReadUInt32(),
                    adminEdge = _reader.ReadUInt32(),
                    autoEdge = _reader.ReadUInt32()
                });
            }
            _model.rstpcfg = config;
        }

        public virtual void PackRstp()
        {
            var config = _model.rstpcfg ?? new TRSTPConfig();
            _bytes.Add(config.bridgePriority);
            _bytes.Add(config.helloTime);
            _bytes.Add(config.forwardingDelay);
            _bytes.Add(config.maxAge);
            _bytes.Add(config.txHoldCount);
            _bytes.AddRangeMask(3, 0x00);
            var ports = config.portConfig ?? new List<TRSTPPortConfig>();
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                var port = i < ports.Count ? ports[i] : new TRSTPPortConfig();
                _bytes.AddRange(BitConverter.GetBytes(port.pathCost));
                _bytes.AddRange(BitConverter.GetBytes(port.autoCost));
                _bytes.AddRange(BitConverter.GetBytes(port.priority));
                _bytes.AddRange(BitConverter.GetBytes(port.P2P));
                _bytes.AddRange(BitConverter.GetBytes(port.adminEdge));
                _bytes.AddRange(BitConverter.GetBytes(port.autoEdge));
            }
        }

        #endregion

        #region SNMP ports

        /// <summary>
        /// One record per LAN: VLAN, remote and local port, VLAN use (padded to four bytes).
        /// </summary>
        public virtual void UnPackUdpSnmpPorts()
        {
            DebugByteReader(_reader, "UnPackUdpSnmpPorts");
            _model.Port_udp_snmp = new List<TPORT_udp_snmp>();
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                var port = new TPORT_udp_snmp();
                port.VLAN = _reader.ReadUInt16();
                port.udp_remote_port_opros = _reader.ReadUInt16();
                port.udp_local_port_opros = _reader.ReadUInt16();
                port.use_vlan = _reader.ReadByte();
                _reader.ReadByte();
                _model.Port_udp_snmp.Add(port);
            }
        }

        public virtual void PackUdpSnmpPorts()
        {
            var ports = _model.Port_udp_snmp ?? new List<TPORT_udp_snmp>();
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                var port = i < ports.Count ? ports[i] : new TPORT_udp_snmp();
                _bytes.AddRange(BitConverter.GetBytes(port.VLAN));
                _bytes.AddRange(BitConverter.GetBytes(port.udp_remote_port_opros));
                _bytes.AddRange(BitConverter.GetBytes(port.udp_local_port_opros));
                _bytes.Add(port.use_vlan);
                _bytes.Add(0);
            }
        }

        #endregion

        #region Device TCP keep-alive

        /// <summary>
        /// Keep-alive period of a device polled over TCP (the flag is in the port byte).
        /// </summary>
        public virtual void UnPackDeviceTcpKeepAlive(Theading_device heading_device)
        {
            heading_device.TCP_Keep_alive_timer = _reader.ReadUInt16();
            _reader.ReadUInt16();
        }

        public virtual void PackDeviceTcpKeepAlive(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TCP_Keep_alive_timer));
            _bytes.AddRange(BitConverter.GetBytes((ushort)0));
        }

        #endregion
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TPORT_udp_snmp
    {
        /// <summary>
        /// Used only when use_vlan is set.
        /// </summary>
        [DataMember]
        public ushort VLAN { get; set; }
        [DataMember]
        public ushort udp_remote_port_opros { get; set; }// номер порта УДАЛЕННОГО для Опроса Вн. Клиентов по Snmp
        [DataMember]
        public ushort udp_local_port_opros { get; set; }// номер порта ЛОКАЛЬНОГО для Опроса Вн. Клиентов по Snmp
        [DataMember]
        public byte use_vlan { get; set; }
    }

    /// <summary>
    /// SNMP polled device; num_TI gives how many entries of array are in use.
    /// </summary>
    [DataContract]
    public class TSnmpDevice
    {
        [DataMember]
        public byte num_TI { get; set; }
        /// <summary>
        /// num_TI is a byte, so no more than 255 entries are counted.
        /// </summary>
        [DataMember]
        public List<ushort> array { get; set; }
    }
}

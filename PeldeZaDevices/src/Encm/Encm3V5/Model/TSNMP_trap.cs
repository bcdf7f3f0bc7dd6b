/*
 * Serializable trap settings with target addresses, a community string, special_kod, an enterprise
 * TMIB_ID and several index lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TSNMP_trap
{
    [DataMember]
    public List<IpAddress2> IP { get; set; }
    [DataMember]
    public byte broadcast { get; set; }
    [DataMember]
    public string community { get; set; }
    [DataMember]
    public uint special_kod { get; set; }
    [DataMember]
    public TMIB_ID enterprise_oid { get; set; }
    [DataMember]
    public List<TPart_of_trap> Part_of_trap { get; set; }

    [DataMember]
    public List<byte> index_id { get; set; }

    [DataMember]
    public List<ushort> table_index_id { get; set; }
    /// <summary>
    /// Creates every list and the TMIB_ID up front, so callers can add items at once. broadcast and
    /// special_kod are left at 0 and community is left null.
    /// </summary>
    public TSNMP_trap()
    {
        IP = new List<IpAddress2>();
        enterprise_oid = new TMIB_ID();
        Part_of_trap = new List<TPart_of_trap>();
        index_id = new List<byte>();
        table_index_id = new List<ushort>();
    }

}

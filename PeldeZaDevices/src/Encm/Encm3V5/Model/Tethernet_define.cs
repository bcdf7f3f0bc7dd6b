/*
 * Serializable network settings made of a name string and two IpAddress2 values, all null until
 * assigned.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tethernet_define
{    
    [DataMember]
    public string nb_name_lan { get; set; }   
    [DataMember]
    public IpAddress2 SubnetMask { get; set; }   
    [DataMember]
    public IpAddress2 GatewayIP { get; set; }
}

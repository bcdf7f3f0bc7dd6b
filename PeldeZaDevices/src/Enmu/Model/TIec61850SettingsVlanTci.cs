/*
 * Holds the three parts of a VLAN tag, namely VID, CFI and user priority, each stored as a ushort
 * data-contract member.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    //Тег VLAN
    public class TIec61850SettingsVlanTci
    {
        [DataMember]
        public ushort VID { get; set; }
        [DataMember]
        public ushort CFI { get; set; }
        [DataMember]
        public ushort User_priority { get; set; }
    }
}

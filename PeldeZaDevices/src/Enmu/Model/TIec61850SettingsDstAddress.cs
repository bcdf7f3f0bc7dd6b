/*
 * Holds a destination address for a publisher: MAC bytes in Addr, a VLAN tag as a
 * TIec61850SettingsVlanTci, and the APPID, each exposed as a data-contract member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    //Адрес назначения
    [DataContract]
    public class TIec61850SettingsDstAddress
    {
        [DataMember]
        //Адрес MAC
        public List<byte> Addr { get; set; }
        //Тег VLAN
        [DataMember]
        public TIec61850SettingsVlanTci VLAN{ get; set; }
        //Идентификатор коммуникационного объекта
        [DataMember]
        public ushort APPID { get; set; }
    }
}

/*
 * Serializable SNMP settings made of one ushort value and a Community string.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Tudp_snmp
    {
        [DataMember]
        public ushort Disable_standart_community { get; set; }
        [DataMember]
        public string  Community { get; set; }
    }
}

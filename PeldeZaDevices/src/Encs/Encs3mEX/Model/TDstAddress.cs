/*
 * Serializable destination record: a MAC_adr field plus three 16-bit values, Addr, VLAN and APPID.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TDstAddress
    {
        /// <summary>
        /// MAC is a public field, not a property; DataMember still includes it in serialization.
        /// </summary>
        [DataMember]
        public MAC_adr MAC;

        [DataMember]
        public ushort Addr { get; set; }

        [DataMember]
        public ushort VLAN { get; set; }

        [DataMember]
        public ushort APPID { get; set; }
    }
}

/*
 * Serializable container holding a list of byte values named key_pools.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TOSDP_adressing
    {
        [DataMember]
        public List<byte> key_pools { get; set; }
    }
}

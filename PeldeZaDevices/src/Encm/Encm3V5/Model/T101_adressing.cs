/*
 * Serializable container holding an ordered list of T101_address_pool entries.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class T101_adressing
    {
        [DataMember]
        public List<T101_address_pool> address_pools { get; set; }
    }
}

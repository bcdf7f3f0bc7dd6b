/*
 * Serializable pair holding a TCTI count and the starting address of one pool.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class T101_address_pool
    {
        [DataMember]
        public ushort num_TCTI { get; set; }

        [DataMember]
        public ushort starting_address { get; set; }
    }
}

/*
 * Holds the num, group and variation bytes and the 16-bit starting_address of one DNP3 address
 * pool as data members; the empty constructor leaves all of them at zero.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TDnp3_address_pool
    {
        #region Encs3mV2 Properties
        [DataMember]
        public byte num { get; set; }

        [DataMember]
        public byte group { get; set; }

        [DataMember]
        public byte variation { get; set; }

        [DataMember]
        public ushort starting_address { get; set; }
        #endregion

        #region Constructors
        public TDnp3_address_pool()
        {
        }
        #endregion
    }
}

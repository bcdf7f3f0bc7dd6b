/*
 * Serializable containers for an internal sequence and for a starter table, which holds a header
 * word, a count byte, a device number and a list of TstarterTU entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{

    [DataContract]
    public class TInternalDioDevice
    {
        [DataMember]
        public TSequence_internal_TU sequence_internal_TU { get; set; }
    }

    [DataContract]
    public class Tintrnl_starterTU
    {
        [DataMember]
        public ushort   zagolovok { get; set; }
        /// <summary>
        /// Stored separately from starterTU; nothing here derives one from the other.
        /// </summary>
        [DataMember]
        public byte     num_summ_TC { get; set; }
        [DataMember]
        public byte     identifikator { get; set; }         // номер устройства
        [DataMember]
        public List<TstarterTU> starterTU { get; set; }
    }

}

/*
 * Serializable set of six ushort values for one Tu address: the address itself and five further
 * settings, all stored as separate words.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TInternalPdDevice_adr_TU
    {
        [DataMember]
        public ushort adr_TU { get; set; }
        [DataMember]
        public ushort ignore_TU { get; set; }
        [DataMember]
        public ushort use_reserv_table_TU { get; set; }
        [DataMember]
        public ushort use_table_TUon_off_TABLEoff_on { get; set; }
        [DataMember]
        public ushort invert_TU { get; set; }
        [DataMember]
        public ushort use_ustavka_when_TU { get; set; }
    }
}

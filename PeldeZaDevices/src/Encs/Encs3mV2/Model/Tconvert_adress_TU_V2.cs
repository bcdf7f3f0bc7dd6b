/*
 * Data contract for one TU address entry: a local address byte, a time byte, an inversion byte and
 * a 16-bit address.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Tconvert_adress_TU_V2
    {
        [DataMember()]
        public byte lokal_adr { get; set; }

        [DataMember()]
        public byte time { get; set; }

        [DataMember()]
        public byte inv { get; set; }

        [DataMember()]
        public ushort adress_TU { get; set; }
    }
}

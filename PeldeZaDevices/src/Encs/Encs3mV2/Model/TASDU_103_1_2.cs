/*
 * Data contract with a single ASDU byte and a 16-bit element address, used as a list item inside
 * TASDU_103TC.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TASDU_103_1_2
    {
        [DataMember]
        public byte ASDU { get; set; }

        [DataMember]
        public ushort Adr_element { get; set; }
    }
}

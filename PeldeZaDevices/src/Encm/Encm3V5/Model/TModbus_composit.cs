/*
 * Describes composite Modbus requests. TModbComp_zapros holds a list of Tmodbus_composit entries,
 * each made of byte-sized counts and options plus one 16-bit starting address.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TModbComp_zapros
    {
        [DataMember]
        public List<Tmodbus_composit> modbComp_zapros { get; set; }
    }

    [DataContract]
    public class Tmodbus_composit
    {
        [DataMember]
        public byte num_TCTI_in_zapros { get; set; }
        [DataMember]
        public byte funcTI_3_4 { get; set; }
        [DataMember]
        public byte funcTC_1234 { get; set; }

        [DataMember]
        public byte two_register_on_TI { get; set; }
        [DataMember]
        public byte sequence_of_register { get; set; }
        [DataMember]
        public byte sequence_of_byte_in_reg { get; set; }
        [DataMember]
        public byte select_TC0_or_TI1_zapros { get; set; }
        /// <summary>
        /// The only field in the entry wider than one byte.
        /// </summary>
        [DataMember]
        public ushort starting_address { get; set; }
    }
}

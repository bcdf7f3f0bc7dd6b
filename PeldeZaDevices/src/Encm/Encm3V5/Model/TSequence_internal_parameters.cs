using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Holds one computed parameter. It has long and float coefficient pairs (A and B), and
    /// float_group decides which of the two pairs is used.
    /// </summary>
    [DataContract]
    public class TSequence_internal_parameters
    {
        [DataMember]
        public byte num_internal_parameters { get; set; }
        [DataMember]
        public byte float_group { get; set; }
        [DataMember]
        public byte delitel { get; set; }
        [DataMember]
        public int long_koeff { get; set; }
        [DataMember]
        public float float_koeff { get; set; }
        [DataMember]
        public int long_koeffB { get; set; }
        [DataMember]
        public float float_koeffB { get; set; }
        [DataMember]
        public List<ushort> Adr_element { get; set; }
        /// <summary>
        /// Four bytes per entry: a 2-byte address plus a start/end descriptor byte.
        /// </summary>
        [DataMember]
        public List<TSequence_internal_parameters_Adr_element> Adr_element2 { get; set; }    //Адреса элементов для значений. Для НП и ПЧ. 4 байта
    }

    /// <summary>
    /// Lacks its own DataContract attribute, so its serialized shape depends on how
    /// DataContractSerializer treats the type.
    /// </summary>
    public class TSequence_internal_parameters_Adr_element
    {
        /// <summary>
        /// Per the existing comment, the address is offset by 0x4000 and FE FF marks an absent
        /// constant.
        /// </summary>
        [DataMember]
        public ushort Adr_element;    // Начала КЭ + 0x4000. FE FF - значит такой константы нет.Адреса элементов для значений. Для НП и ПЧ. 4 байта
        [DataMember]
        public byte descriptor;       // 0 - КЭ начало. 1 - КЭ конец
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Holds adaptive transmission settings. Each delta and bound is kept twice: the _l value is
    /// used for signed or unsigned groups and the _f value for float groups.
    /// </summary>
    [DataContract]
    public class Tadaptive_algoritm
    {
        [DataMember]
        public byte absolut_adaptiv_algoritm { get; set; } //Абсолютный адаптивный алгоритм
        [DataMember]
        public byte relative_adaptiv_algoritm { get; set; } //Относительный адаптивный алгоритм
        [DataMember]
        public byte limit_adaptiv_algoritm { get; set; } //Граничный адаптивный алгоритм
        /// <summary>
        /// Kept as uint even for signed groups, so a negative threshold is stored as its
        /// two's-complement bit pattern.
        /// </summary>
        [DataMember]
        public uint delta_absolut_l { get; set; } //Величина в абсолютной адаптации для знакового/беззнакового
        [DataMember]
        public float delta_absolut_f { get; set; } // Величина в абсолютной адаптации для float
        [DataMember]
        public uint delta_relative_l { get; set; } //Величина в относительной адаптации для знакового/беззнакового
        [DataMember]
        public float delta_relative_f { get; set; } // Величина в относительной адаптации для float
        [DataMember]
        public uint upper_bound_l { get; set; } //верхняя граница для знакового/беззнакового
        [DataMember]
        public float upper_bound_f { get; set; } // верхняя граница для float
        [DataMember]
        public uint lower_bound_l { get; set; } //нижняя граница для знакового/беззнакового
        [DataMember]
        public float lower_bound_f { get; set; } //нижняя граница для float
        /// <summary>
        /// One flag byte per parameter, selecting what goes into a packet.
        /// </summary>
        [DataMember]
        public List<byte> mask { get; set; } //маска наличия параметров для передачи в пакете
    }
}

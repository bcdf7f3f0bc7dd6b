/*
 * Holds the periodic algorithm list and the adaptive and 100 masks for polled TC as data contract
 * members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TTC_opr_descriptor
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public TTC_opr_descriptor()
        {
            // Only the two mask lists are created here; periodic_algoritm stays null until
            // assigned.
            mask_adaptive = new List<byte>();
            mask100 = new List<byte>();
        }

        [DataMember]
        public List<Tperiodic_algoritm> periodic_algoritm { get; set; } //параметры переодического алгоритма
        [DataMember]
        public List<byte> mask_adaptive { get; set; } // маска адаптивного алгоритма 
        [DataMember]
        public List<byte> mask100 { get; set; }
    }
}

using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Holds per-TC transmit flags and a caption; group ties the entry to its UI element.
    /// </summary>
    [DataContract]
    public class Ttc_description
    {
        [DataMember]
        public byte group { get; set; } //группа, косвенно указывает на UI элемент
        /// <summary>
        /// Transmission on a TC setting and on a TC resetting are enabled separately.
        /// </summary>
        [DataMember]
        public byte tx_on_setTC { get; set; } // вкл/откл передачу при появлении ТС
        [DataMember]
        public byte tx_on_resetTC { get; set; }// вкл/откл передачу при пропадании ТС
        [DataMember]
        public string str { get; set; }// подпись
    }
}

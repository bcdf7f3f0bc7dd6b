/*
 * Holds the 104-protocol link parameters k, w and T1–T3 as a data contract. The serialized data
 * uses the short DataMember names, not the property names, so renaming a property keeps stored
 * data readable.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Serialized output uses the contract name Tglobal_104 instead of the class name. The byte
    /// members k and w range 0–255; the ushort timeouts range 0–65535.
    /// </summary>
    [DataContract(Name = "Tglobal_104")]
    public class Iec104Settings2
    {
        /// <summary>параметры 104 протокола</summary>
        [DataMember(Name = "k")]
        public byte KFactor { get; set; }

        /// <summary>параметры 104 протокола</summary>
        [DataMember(Name = "w")]
        public byte WindowSize { get; set; }

        /// <summary>параметры 104 протокола</summary>
        [DataMember(Name = "T1")]
        public ushort Timeout1 { get; set; }

        /// <summary>параметры 104 протокола</summary>
        [DataMember(Name = "T2")]
        public ushort Timeout2 { get; set; }

        /// <summary>параметры 104 протокола</summary>
        [DataMember(Name = "T3")]
        public ushort Timeout3 { get; set; }
    }
}

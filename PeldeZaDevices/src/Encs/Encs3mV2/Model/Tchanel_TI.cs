/*
 * Data contract with two byte lists, both null until assigned.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class Tchanel_TI
    {
        /// <summary>
        /// TiList serializes under the key TI.
        /// </summary>
        [DataMember(Name = "TI")]
        public List<byte> TiList { get; set; }

        [DataMember()]
        public List<byte> mask { get; set; }
    }
}

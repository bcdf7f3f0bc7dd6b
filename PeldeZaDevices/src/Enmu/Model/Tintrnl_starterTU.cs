using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Internal TU starters: their count and the starter list.
    /// </summary>
    [DataContract]
    public class Tintrnl_starterTU
    {
        [DataMember]
        public byte num_summ_TC { get; set; }

        [DataMember]
        public List<TstarterTU> starterTU { get; set; }
    }
}

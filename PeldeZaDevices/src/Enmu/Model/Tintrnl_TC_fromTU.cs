using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Internal TS made from TU commands: their count and the time each TS stays set.
    /// </summary>
    [DataContract]
    public class Tintrnl_TC_fromTU
    {
        [DataMember]
        public byte num_TU_TC { get; set; }

        [DataMember]
        public List<ushort> time_of_set_ts { get; set; }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Internal TI made from TU commands: their count and the SP configuration of each.
    /// </summary>
    [DataContract]
    public class Tintrnl_TI_fromTU
    {
        [DataMember]
        public byte num_TI_TC { get; set; }

        [DataMember]
        public List<TSPConfig> SPConfig { get; set; }
    }
}

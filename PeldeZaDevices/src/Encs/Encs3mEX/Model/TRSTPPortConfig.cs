/*
 * Holds per-port RSTP settings, kept as entries of TRSTPConfig.portConfig. Every member is stored
 * as a uint, flag-like names included.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TRSTPPortConfig
    {
        [DataMember]
        public uint pathCost { get; set; }

        [DataMember]
        public uint autoCost { get; set; }

        [DataMember]
        public uint priority { get; set; }

        [DataMember]
        public uint P2P { get; set; }

        [DataMember]
        public uint adminEdge { get; set; }

        [DataMember]
        public uint autoEdge { get; set; }
    }
}

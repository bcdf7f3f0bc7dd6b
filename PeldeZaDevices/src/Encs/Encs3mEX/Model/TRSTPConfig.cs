/*
 * Holds bridge-wide RSTP settings as bytes, plus a list of TRSTPPortConfig entries, one per port.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TRSTPConfig
    {
        [DataMember]
        public byte bridgePriority { get; set; }

        [DataMember]
        public byte helloTime { get; set; }

        [DataMember]
        public byte forwardingDelay { get; set; }

        [DataMember]
        public byte maxAge { get; set; }

        [DataMember]
        public byte txHoldCount { get; set; }

        [DataMember]
        public List<TRSTPPortConfig> portConfig { get; set; }

        /// <summary>
        /// The constructor starts portConfig as an empty list, so ports can be added to a new
        /// instance without a null check.
        /// </summary>
        public TRSTPConfig()
        {
            portConfig = new List<TRSTPPortConfig>();
        }
    }
}

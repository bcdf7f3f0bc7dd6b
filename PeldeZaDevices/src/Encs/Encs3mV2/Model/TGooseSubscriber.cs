/*
 * Data contract for one GOOSE subscription, holding identifying strings, a source MAC address and
 * a destination address. It also carries check bytes, a configuration revision, and two lists of
 * TExternalParameter.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TGooseSubscriber
    {
        [DataMember]
        public string Ied;
        /// <summary>
        /// LogicalDevice and GooseId serialize under the short keys Ld and GoID.
        /// </summary>
        [DataMember(Name = "Ld")]
        public string LogicalDevice;
        [DataMember]
        public string Name;
        [DataMember(Name = "GoID")]
        public string GooseId;
        [DataMember]
        public string DataSet;
        [DataMember]
        public MAC_adr SrcAddr;

        /// <summary>
        /// The three heap-index properties have no DataMember, so serialization skips them; they
        /// hold 0 unless code sets them.
        /// </summary>
        public ushort GooseSubscriberSetting_HeapIndex { get; set; }

        public ushort ExternalDI_HeapIndex { get; set; }
        public ushort ExternalAI_HeapIndex { get; set; }

        [DataMember]
        public byte ignorVLAN { get; set; }

        [DataMember]
        public byte useSrcAddr { get; set; }

        [DataMember]
        public byte enableTestMode { get; set; }
        [DataMember]
        public byte checkTime { get; set; }
        [DataMember]
        public byte checkTest { get; set; }
        /// <summary>
        /// ConfRev is a full uint, 0 to 4294967295, unlike the byte flags above.
        /// </summary>
        [DataMember]
        public uint ConfRev { get; set; }

        [DataMember]
        public TDstAddress DstAddress { get; set; }
        /// <summary>
        /// The DI and AI lists are null until assigned; no constructor creates them.
        /// </summary>
        [DataMember]
        public List<TExternalParameter> ExternalDI { get; set; }
        [DataMember]
        public List<TExternalParameter> ExternalAI { get; set; }
    }
}

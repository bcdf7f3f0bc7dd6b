using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// One set point configuration: output address, module, group, sign, mode, thresholds and
    /// hysteresis.
    /// </summary>
    [DataContract]
    public class TSPConfig
    {
        [DataMember]
        public ushort out_adr { get; set; }
        [DataMember]
        public byte module { get; set; }
        [DataMember]
        public byte float_group { get; set; }
        [DataMember]
        public byte sign { get; set; }
        [DataMember]
        public byte mode { get; set; }
        [DataMember]
        public float thershold_hi { get; set; }
        [DataMember]
        public float thershold { get; set; }
        [DataMember]
        public float histeresis { get; set; }
    }
}

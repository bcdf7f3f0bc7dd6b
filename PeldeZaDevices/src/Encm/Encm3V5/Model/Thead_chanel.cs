/*
 * Holds one channel's settings: remote IP and port, timeout, link tuning, SMS number and legends,
 * an enable block and five start addresses for TI, TC, polled TC, TU and SP.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Thead_chanel
    {
        [DataMember]
        public IpAddress2 IP { get; set; }
        [DataMember]
        public ushort port { get; set; }
        [DataMember]
        public ushort timeout_chanel { get; set; }
        [DataMember]
        public Tlink_tuning chanel_tuning { get; set; }
        [DataMember]
        public string sms_number { get; set; }
        [DataMember]
        public TEnableDisable enable { get; set; }
        /// <summary>
        /// Start addresses here are 32-bit, whereas Theading_device keeps its TC and TI start
        /// addresses as 16-bit values.
        /// </summary>
        [DataMember]
        public uint start_adress_TI { get; set; }
        [DataMember]
        public uint start_adress_TC { get; set; }
        [DataMember]
        public uint start_adress_TC_oprosa { get; set; }
        [DataMember]
        public uint start_adress_TU { get; set; }
        [DataMember]
        public uint start_adress_SP { get; set; }
        [DataMember]
        public string SmsLegendFirstGroupTs { get; set; }
        [DataMember]
        public string SmsLegendSecondGroupTs { get; set; }
    }
}

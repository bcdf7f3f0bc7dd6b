using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// One TU starter: the TS that starts it and must be set, the TU for on and off, and how each
    /// of them is used.
    /// </summary>
    [DataContract]
    public class TstarterTU
    {
        [DataMember]
        public ushort out_adr_TCdevice { get; set; }
        [DataMember]
        public ushort invert_TCdevice { get; set; }
        [DataMember]
        public ushort out_adr_TCmust_be { get; set; }
        [DataMember]
        public ushort invert_TCmust_be { get; set; }
        [DataMember]
        public ushort adr_TU_on { get; set; }
        [DataMember]
        public ushort ignore_TUon { get; set; }
        [DataMember]
        public ushort use_reserv_table_TUon { get; set; }
        [DataMember]
        public ushort use_table_TUon_TABLEoff { get; set; }
        [DataMember]
        public ushort invert_TUon { get; set; }
        [DataMember]
        public ushort use_ustavka_when_TUon { get; set; }
        [DataMember]
        public ushort adr_TU_off { get; set; }
        [DataMember]
        public ushort ignore_TUoff { get; set; }
        [DataMember]
        public ushort use_reserv_table_TUoff { get; set; }
        [DataMember]
        public ushort use_table_TUoff_TABLEon { get; set; }
        [DataMember]
        public ushort invert_TUoff { get; set; }
        [DataMember]
        public ushort use_ustavka_when_TUoff { get; set; }
    }
}

/*
 * Serializable settings for an internal device: four position groups, timing and battery voltage
 * values, two signed values and two Tu address blocks. The version 21 serializer packs each
 * adr_internal_TC_* value into the low 7 bits of a word and each matching invert value into bit
 * 15. Values above 127 and invert values above 1 therefore come back changed after a round trip.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TInternalPdDevice
    {
        //Устройство 1
        [DataMember]
        public ushort out_adr_TCdevice_Off { get; set; }
        [DataMember]
        public ushort adr_internal_TC_Off { get; set; }
        [DataMember]
        public ushort invert_TCdevice_Off { get; set; }
        //Устройство 2
        [DataMember]
        public ushort out_adr_TCdevice_On { get; set; }
        [DataMember]
        public ushort adr_internal_TC_On { get; set; }
        [DataMember]
        public ushort invert_TCdevice_On { get; set; }
        //Устройство 3
        [DataMember]
        public ushort out_adr_TCdevice { get; set; }
        /// <summary>
        /// Group 3 pairs this address with invert_TCdevice, the invert field without a suffix.
        /// </summary>
        [DataMember]
        public ushort adr_internal_TC_Blk { get; set; }
        [DataMember]
        public ushort invert_TCdevice { get; set; }

        //Устройство 4
        [DataMember]
        public ushort adr_internal_TC_Gnd { get; set; }
        [DataMember]
        public ushort invert_TCdevice_Gnd { get; set; }

        [DataMember]
        public ushort ms500work { get; set; }
        [DataMember]
        public ushort sec_pause { get; set; }
        [DataMember]
        public ushort num { get; set; }

        [DataMember]
        public ushort battareyVoltageOff { get; set; }
        [DataMember]
        public ushort battareyVoltageOn { get; set; }
        [DataMember]
        public ushort battareyVoltageOffTimeDelay { get; set; }

        /// <summary>
        /// tTu1 and tTu2 are the only signed fields.
        /// </summary>
        [DataMember]
        public short tTu1 { get; set; }
        [DataMember]
        public short tTu2 { get; set; }

        [DataMember]
        public TInternalPdDevice_adr_TU AdrTu1 { get; set; }
        [DataMember]
        public TInternalPdDevice_adr_TU AdrTu2 { get; set; }
    }
}

/*
 * Data contract holding the MMS addressing values.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TIec61850SettingsMms
    {
        /// <summary>
        /// P_Selector is a uint, holding up to 4294967295, while S_Selector, T_Selector and
        /// AE_Qualifer are ushort, capped at 65535.
        /// </summary>
        [DataMember]
        public uint P_Selector { get; set; }
        [DataMember]
        public ushort S_Selector { get; set; }
        [DataMember]
        public ushort T_Selector { get; set; }
        [DataMember]
        public string AP_Title { get; set; }
        [DataMember]
        public ushort AE_Qualifer { get; set; }
    }
}

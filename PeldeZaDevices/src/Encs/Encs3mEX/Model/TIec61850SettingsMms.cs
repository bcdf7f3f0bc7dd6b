/*
 * MMS addressing values. P_Selector is 32-bit; S_Selector, T_Selector and AE_Qualifer are 16-bit;
 * AP_Title is a string.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsMms
    {
        [DataMember]
        public uint P_Selector { get; set; }

        [DataMember]
        public ushort S_Selector { get; set; }

        [DataMember]
        public ushort T_Selector { get; set; }

        [DataMember]
        public string AP_Title { get; set; }

        /// <summary>
        /// The spelling AE_Qualifer is also the serialized name, so renaming the property changes
        /// the stored key.
        /// </summary>
        [DataMember]
        public ushort AE_Qualifer { get; set; }
    }
}

/*
 * Data contract holding the IED name, access-point name and a mode byte.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TIec61850SettingsCommon
    {
        [DataMember]
        public string IedName { get; set; }
        [DataMember]
        public string ApName { get; set; }
        /// <summary>
        /// Mode is a byte, so it holds 0 to 255.
        /// </summary>
        [DataMember]
        public byte Mode { get; set; }
    }
}

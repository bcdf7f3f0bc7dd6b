/*
 * Holds the IED name, the access point name and a mode byte, all serialized under their property
 * names.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsCommon
    {
        [DataMember]
        public string IedName { get; set; }

        [DataMember]
        public string ApName { get; set; }

        [DataMember]
        public byte Mode { get; set; }
    }
}

/*
 * Holds the model as a raw byte list alongside a structured list of logical-device settings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsModel
    {
        [DataMember]
        public List<byte> ModelHeap { get; set; }

        [DataMember]
        public List<TIec61850Model_LogicalDevice> Ld_Settings { get; set; }
    }
}

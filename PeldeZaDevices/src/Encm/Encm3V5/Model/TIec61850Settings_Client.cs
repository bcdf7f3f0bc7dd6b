/*
 * One entry in TIec61850Settings.Clients, bundling a heap index, its own MMS addressing, one
 * report configuration and a list of control entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850Settings_Client
    {
        [DataMember]
        public ushort heapIndex { get; set; }
        [DataMember]
        public TIec61850SettingsMms Mms { get; set; }
        [DataMember]
        public TIec61850SettingsClient_Report Report { get; set; }
        [DataMember]
        public List<TIec61850Settings_ClientControl> Controls { get; set; }
    }
}

/*
 * Per-client settings: a 16-bit heap index, MMS addressing, one report, a list of reports, a
 * report mapping and a list of controls.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850Settings_Client
    {
        [DataMember]
        public ushort heapIndex { get; set; }
        
        [DataMember]
        public TIec61850SettingsMms Mms { get; set; }
        
        /// <summary>
        /// Report and Reports are separate members, so the single report here is not automatically
        /// part of the Reports list.
        /// </summary>
        [DataMember]
        public TIec61850SettingsClient_Report Report { get; set; }
        
        [DataMember]
        public List<TIec61850SettingsClient_Report> Reports { get; set; }
        
        [DataMember]
        public TIec61850SettingsClient_ReportMapping ReportsMapping { get; set; }
        
        [DataMember]
        public List<TIec61850Settings_ClientControl> Controls { get; set; }
    }
}

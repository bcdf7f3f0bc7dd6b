/*
 * Settings for one report used by a client. It holds enabled and buffered switches, string
 * identifiers, a mapping for received values, option and trigger flags, a set of per-field write
 * switches, and three 32-bit numbers.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsClient_Report
    {
        [DataMember]
        public bool IsEnabled { get; set; }
        
        [DataMember]
        public bool IsBuffered { get; set; }
        
        /// <summary>
        /// Here the logical device and the data set are strings, whereas TIec61850SettingsReport
        /// stores them as byte indexes.
        /// </summary>
        [DataMember(Name = "Ld")]
        public string LogicalDeviceName { get; set; }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember(Name = "RptID")]
        public string ReportId { get; set; }
        
        [DataMember]
        public string DataSet { get; set; }
        
        [DataMember]
        public TIec61850SettingsClient_ReportMapping Mapping { get; set; }
        
        [DataMember]
        public TIec61850SettingsReport_OptFlds OptFlds { get; set; }
        
        [DataMember]
        public TIec61850SettingsReport_TrgOps TrgOps { get; set; }
        
        /// <summary>
        /// Parameters holds one bool per report field, named after RptID, DatSet, OptFlds, BufTm,
        /// TrgOps and IntgPd.
        /// </summary>
        [DataMember]
        public TIec61850SettingsReport_WriteParameters Parameters { get; set; }
        
        [DataMember]
        public uint ConfRev { get; set; }
        
        [DataMember]
        public uint BufTm { get; set; }
        
        [DataMember]
        public uint IntgPd { get; set; }
    }
}

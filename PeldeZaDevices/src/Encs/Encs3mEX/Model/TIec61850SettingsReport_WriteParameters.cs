/*
 * Six bools named after report fields, with ReportId serialized as RptID. ReportId is a bool here,
 * unlike the string property of the same name on TIec61850SettingsClient_Report.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsReport_WriteParameters
    {
        [DataMember(Name = "RptID")]
        public bool ReportId { get; set; }

        [DataMember]
        public bool DatSet { get; set; }

        [DataMember]
        public bool OptFlds { get; set; }

        [DataMember]
        public bool BufTm { get; set; }

        [DataMember]
        public bool TrgOps { get; set; }

        [DataMember]
        public bool IntgPd { get; set; }
    }
}

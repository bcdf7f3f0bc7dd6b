using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Server report control block whose logical device, node, instance and data set are byte
    /// codes, not strings like the client report.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsReport
    {
        [DataMember]
        public bool IsBuffered { get; set; }

        /// <summary>
        /// Stored as "Ld", "Ln" and "Ln_i"; the Name arguments hold the file format.
        /// </summary>
        [DataMember(Name = "Ld")]
        public byte LogicalDevice { get; set; }

        [DataMember(Name = "Ln")]
        public byte LogicalNode { get; set; }

        [DataMember(Name = "Ln_i")]
        public byte LogicalNodeInstance { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember(Name = "RptID")]
        public string ReportId { get; set; }

        [DataMember]
        public byte DataSet { get; set; }

        [DataMember]
        public TIec61850SettingsOptFlds OptFlds { get; set; }

        [DataMember]
        public TIec61850SettingsTrgOps TrgOps { get; set; }

        [DataMember]
        public uint ConfRev { get; set; }

        [DataMember]
        public uint IntgPd { get; set; }
    }
}

/*
 * Report-control data contracts shared by the server-side report list and the client report
 * settings: option-field flags, trigger-option flags, the server report entry and the
 * write-parameter flags. TIec61850SettingsOptFlds and TIec61850SettingsReport_OptFlds have the
 * same members, as do TIec61850SettingsTrgOps and TIec61850SettingsReport_TrgOps. Each pair is
 * still two distinct types with distinct contract names, so one cannot be assigned to or
 * deserialized as the other. Server reports use the first type of each pair and client reports use
 * the second.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Used by TIec61850SettingsReport.OptFlds; each option is a separate bool.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsOptFlds
    {
        [DataMember]
        public bool segmentation { get; set; }
        [DataMember]
        public bool conf_revision { get; set; }
        [DataMember]
        public bool entryID { get; set; }
        [DataMember]
        public bool buffer_overflow { get; set; }
        [DataMember]
        public bool data_reference { get; set; }
        [DataMember]
        public bool data_set_name { get; set; }
        [DataMember]
        public bool reason_for_inclusion { get; set; }
        [DataMember]
        public bool report_time_stamp { get; set; }
        [DataMember]
        public bool sequence_number { get; set; }
    }

    /// <summary>
    /// Server-side report entry. Ld, Ln, Ln_i and DataSet are byte numbers from 0 to 255, not
    /// names, and there is no BufTm member.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsReport
    {
        [DataMember]
        public bool IsBuffered { get; set; }
        [DataMember]
        public byte Ld { get; set; }
        [DataMember]
        public byte Ln { get; set; }
        [DataMember]
        public byte Ln_i { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string RptID { get; set; }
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

    /// <summary>
    /// Used by TIec61850SettingsClient_Report.OptFlds.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsReport_OptFlds
    {
        [DataMember]
        public bool segmentation { get; set; }
        [DataMember]
        public bool conf_revision { get; set; }
        [DataMember]
        public bool entryID { get; set; }
        [DataMember]
        public bool buffer_overflow { get; set; }
        [DataMember]
        public bool data_reference { get; set; }
        [DataMember]
        public bool data_set_name { get; set; }
        [DataMember]
        public bool reason_for_inclusion { get; set; }
        [DataMember]
        public bool report_time_stamp { get; set; }
        [DataMember]
        public bool sequence_number { get; set; }
    }

    /// <summary>
    /// Used by TIec61850SettingsClient_Report.TrgOps.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsReport_TrgOps
    {
        [DataMember]
        public bool general_interrogation { get; set; }
        [DataMember]
        public bool integrity { get; set; }
        [DataMember]
        public bool data_update { get; set; }
        [DataMember]
        public bool quality_change { get; set; }
        [DataMember]
        public bool data_change { get; set; }
    }

    /// <summary>
    /// Each flag is named after one report attribute. The values themselves sit on
    /// TIec61850SettingsClient_Report, whose Parameters member holds this object.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsReport_WriteParameters
    {
        [DataMember]
        public bool RptID { get; set; }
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

    /// <summary>
    /// Used by TIec61850SettingsReport.TrgOps.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsTrgOps
    {
        [DataMember]
        public bool general_interrogation { get; set; }
        [DataMember]
        public bool integrity { get; set; }
        [DataMember]
        public bool data_update { get; set; }
        [DataMember]
        public bool quality_change { get; set; }
        [DataMember]
        public bool data_change { get; set; }
    }
}

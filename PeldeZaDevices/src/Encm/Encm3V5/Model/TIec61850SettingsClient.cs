/*
 * Describes a client-side report configuration and how the report's contents map into two
 * parameter lists, ParametersDI and ParametersAI. The server-side TIec61850SettingsReport refers
 * to its logical device and data set by byte numbers; this report names them with strings. It also
 * adds BufTm, a Mapping and a set of per-attribute write flags. Each mapping parameter carries its
 * own path, nesting level and nesting-index list for value, quality and time.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850SettingsClient_Report
    {
        [DataMember]
        public bool IsEnabled { get; set; }
        [DataMember]
        public bool IsBuffered { get; set; }
        [DataMember]
        public string Ld { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string RptID { get; set; }
        [DataMember]
        public string DataSet { get; set; }

        [DataMember]
        public TIec61850SettingsClient_ReportMapping Mapping { get; set; }
        [DataMember]
        public TIec61850SettingsReport_OptFlds OptFlds { get; set; }
        [DataMember]
        public TIec61850SettingsReport_TrgOps TrgOps { get; set; }
        /// <summary>
        /// Holds one flag for each report attribute (RptID, DatSet, OptFlds, BufTm, TrgOps,
        /// IntgPd). The values of those attributes live in the members of this class.
        /// </summary>
        [DataMember]
        public TIec61850SettingsReport_WriteParameters Parameters { get; set; }

        /// <summary>
        /// ConfRev, BufTm and IntgPd are unsigned 32-bit values ranging from 0 to 4294967295.
        /// </summary>
        [DataMember]
        public uint ConfRev { get; set; }
        [DataMember]
        public uint BufTm { get; set; }
        [DataMember]
        public uint IntgPd { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsClient_ReportMapping
    {
        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersDI { get; set; }
        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersAI { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsClient_ReportMappingParameter
    {
        [DataMember]
        public string ValuePath { get; set; }
        [DataMember]
        public string QualityPath { get; set; }
        [DataMember]
        public string TimePath { get; set; }

        [DataMember]
        public byte ValueType { get; set; }
        /// <summary>
        /// Each nesting level is stored separately from its index list below; nothing here ties a
        /// level to the length of its list.
        /// </summary>
        [DataMember]
        public byte ValueNestingLevel { get; set; }
        [DataMember]
        public byte QualityNestingLevel { get; set; }
        [DataMember]
        public byte TimeNestingLevel { get; set; }

        /// <summary>
        /// 16-bit, so it ranges from 0 to 65535.
        /// </summary>
        [DataMember]
        public ushort Index { get; set; }

        [DataMember]
        public List<byte> ValueNestingIndexes { get; set; }
        [DataMember]
        public List<byte> QualityNestingIndexes { get; set; }
        [DataMember]
        public List<byte> TimeNestingIndexes { get; set; }
    }

}

/*
 * Declares the data contracts for IEC 61850 client report settings, written and read by
 * DataContractSerializer. They cover flag sets for optional report fields, for trigger options and
 * for report attributes, lists that map reported items to value, quality and time paths, and whole
 * report descriptions. TIec61850Settings_Client joins one report with MMS settings and a list of
 * controls under a heap index. The classes hold data only and none of them validates a value. No
 * class declares a constructor, so each list and nested object stays null until it is assigned or
 * read from serialized data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    #region SettingsClient
    /// <summary>
    /// Optional-field flags for the report described by TIec61850SettingsReport. The members match
    /// TIec61850SettingsReport_OptFlds one for one, but the two are separate contracts with
    /// different contract names, so serialized data of one type does not load as the other.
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
    /// One flag per report control block attribute, named as in IEC 61850 (RptID, DatSet, OptFlds,
    /// BufTm, TrgOps, IntgPd). TIec61850SettingsClient_Report keeps it as Parameters, next to its
    /// own values for the same attributes.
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
    /// Trigger options of a client report, one flag per IEC 61850 trigger condition. It has the
    /// same members as TIec61850SettingsTrgOps, which TIec61850SettingsReport uses instead.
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
    /// Optional fields of a client report, kept as a separate contract from
    /// TIec61850SettingsOptFlds although the members are the same.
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
    /// Maps one reported item to its value, quality and time paths. Each path has its own nesting
    /// level and list of nesting indexes, and the item also carries a value type and an Index.
    /// </summary>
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

        [DataMember]
        public byte ValueNestingLevel { get; set; }

        [DataMember]
        public byte QualityNestingLevel { get; set; }

        [DataMember]
        public byte TimeNestingLevel { get; set; }

        [DataMember]
        public ushort Index { get; set; }

        /// <summary>
        /// The level bytes and the index lists are set independently; nothing in this class ties a
        /// level to the count of its list.
        /// </summary>
        [DataMember]
        public List<byte> ValueNestingIndexes { get; set; }

        [DataMember]
        public List<byte> QualityNestingIndexes { get; set; }

        [DataMember]
        public List<byte> TimeNestingIndexes { get; set; }
    }


    /// <summary>
    /// Report mapping split into two lists, ParametersDI and ParametersAI, both of the same
    /// parameter type.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsClient_ReportMapping
    {
        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersDI { get; set; }

        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersAI { get; set; }
    }
    #endregion


    #region SettingsServer
    /// <summary>
    /// A report as the client holds it, with the logical device, report name and data set given as
    /// strings. TIec61850SettingsReport holds Ld and DataSet as bytes instead. Only this class
    /// carries IsEnabled, BufTm, a mapping and the write flags.
    /// </summary>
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

        [DataMember]
        public TIec61850SettingsReport_WriteParameters Parameters { get; set; }

        [DataMember]
        public uint ConfRev { get; set; }

        [DataMember]
        public uint BufTm { get; set; }

        [DataMember]
        public uint IntgPd { get; set; }
    }
    #endregion


    /// <summary>
    /// Report settings that address the logical device, the node (Ln, Ln_i) and the data set by
    /// byte values rather than by names. Its flags use TIec61850SettingsOptFlds and
    /// TIec61850SettingsTrgOps.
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

    /// <summary>
    /// Settings for one client: MMS settings, one report and its controls, kept under heapIndex.
    /// </summary>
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

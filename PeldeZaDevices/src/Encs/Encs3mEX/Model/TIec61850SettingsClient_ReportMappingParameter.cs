/*
 * Describes where one received value, its quality and its time sit inside a report. Each of the
 * three has a path string, a nesting-level byte and a list of nesting indexes; a value type byte
 * and a 16-bit index complete the entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Xml.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX.Model;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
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
        /// Each nesting level is stored apart from its index list, so nothing here keeps the level
        /// equal to that list's count.
        /// </summary>
        [DataMember]
        public byte ValueNestingLevel { get; set; }
        
        [DataMember]
        public byte QualityNestingLevel { get; set; }
        
        [DataMember]
        public byte TimeNestingLevel { get; set; }
        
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

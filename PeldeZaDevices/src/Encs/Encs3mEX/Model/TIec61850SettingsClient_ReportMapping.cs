/*
 * Splits a client report's mapping into two lists of the same parameter type, ParametersDI and
 * ParametersAI. No constructor creates them, so both are null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Es.IO;
using System.Xml.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX.Model;



namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsClient_ReportMapping
    {
        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersDI { get; set; }
        
        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersAI { get; set; }
        
    }
}

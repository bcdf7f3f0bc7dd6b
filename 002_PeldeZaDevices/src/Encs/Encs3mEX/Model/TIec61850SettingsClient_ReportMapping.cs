using System.Collections.Generic;
using Belvovex.Common.Helpers;
using PeldeZa.DataSources.DataWrapper;
using PeldeZa.Enums;
using PeldeZa.Infrastructure;
using PeldeZa.ValueTypes;
using PeldeZa.Windows.Controls;
using System.Runtime.Serialization;
using PeldeZa.Commands;
using PeldeZa.Devices.Encs.Encs3mEX.Protocols.IEC61850.Model;
using PeldeZa.Infrastructure.ConfigViewHelpers;
using PeldeZa.Windows.MessageBoxCustom;
using PeldeZa.ValueTypes.SomeTime.Converters;
using PeldeZa.ValueTypes.Ustavka;
using PeldeZa.Views.Trendlines;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Utils.WindowsHelpers;
using Microsoft.Win32;
using PeldeZa.Windows;
using PeldeZa.ValueTypes.Ustavka.StringUstavkaConverter;
using Belvovex.Common.Classes;
using NSExtension;
using PeldeZa.Devices.Encs.Encs3mEX.HmiFormMonitorProgrammability;
using PeldeZa.Devices.Encs.Utils;
using Es.IO;
using System.Xml.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.StructArrayPacking;
using PeldeZa.IoUsbSupport;
using PeldeZa.ValueTypes.SomeTime;
using PeldeZa.Views;
using PeldeZa.Components.ValueTypes;
using PeldeZa.Devices.Encs.Supplement;



namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Client-side mapping of received report values, kept as two separate lists for discrete (DI)
    /// and analog (AI) parameters.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsClient_ReportMapping
    {
        /// <summary>
        /// A DataContractSerializer does not run constructors, so a list absent from the stored
        /// data stays null after loading.
        /// </summary>
        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersDI { get; set; }
        
        [DataMember]
        public List<TIec61850SettingsClient_ReportMappingParameter> ParametersAI { get; set; }
        
    }
}

/*
 * Holds one input parameter slot of the IEC 61850 import as a bindable object: its usage Type, a
 * Name that raises change notice, the report and values bound to it, and data set indices and
 * nesting levels. The path properties are computed from DataObject on each read, so they all turn
 * empty once DataObject is set to null.
 */
using Es.Devices.Common.Protocols.Iec61850.Import;
using System;
using System.Collections.Generic;

namespace PeldeZa.Encs.Common
{
    public class Iec61850InputParameterProxy : NotifyPropertyChanged
    {
        private string _name;

        public Iec61850InputParameterProxyTypeEnum Type { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        public int ReportSettingsIndex { get; set; }

        public Report Report { get; set; }

        public FcdaGroup DataObject { get; set; }
        
        public BasicValue BasicValue { get; set; }
        
        public BasicValue QValue { get; set; }
        
        public BasicValue TValue { get; set; }

        /// <summary>
        /// Builds the path as LD/prefix+class+instance.DO; for example LD0, an empty prefix, XCBR,
        /// 1 and Pos give "LD0/XCBR1.Pos". Empty when no DataObject is bound.
        /// </summary>
        public string ObjectPath
        {
            get { return DataObject == null ? 
                    string.Empty : 
                    DataObject.LogicalDeviceInstance + "/" + DataObject.Prefix + DataObject.LogicalNodeClass + DataObject.LogicalNodeInstance + "." + DataObject.DataObjectName; }
        }

        /// <summary>
        /// Each of these three paths is empty when there is no DataObject or its index for that
        /// kind of value is negative; otherwise it is the Path of the first entry in the matching
        /// value list.
        /// </summary>
        public string BooleanPath
        {
            get { return DataObject == null || DataObject.BooleanIndex < 0 ? string.Empty : DataObject?.BooleanValues[0].Path; }
        }

        public string QualityPath
        {
            get { return DataObject == null || DataObject.QualityIndex < 0 ? string.Empty : DataObject?.QualityValues[0].Path; }
        }

        public string TimePath
        {
            get { return DataObject == null || DataObject.TimestampIndex < 0 ? string.Empty : DataObject?.TimestampValues[0].Path; }
        }

        public bool StructureDataSetIndexEnable { get; set; }

        public byte StructureDataSetIndex { get; set; }

        public bool ValDataSetIndexEnable { get; set; }

        public byte ValDataSetIndex { get; set; }

        public bool QDataSetIndexEnable { get; set; }

        public byte QDataSetIndex { get; set; }

        public bool TDataSetIndexEnable { get; set; }

        public byte TDataSetIndex { get; set; }

        public byte ValueNestingLevel { get; set; }

        public List<byte> ValueNestingIndices { get; set; }

        public byte QualityNestingLevel { get; set; }

        public List<byte> QualityNestingIndices { get; set; }

        public byte TimeNestingLevel { get; set; }

        public List<byte> TimeNestingIndices { get; set; }

        public string ControlLogicDeviceName { get; set; }

        public string ControlName { get; set; }

        public string ControlValueType { get; set; }

        public int ControlModel { get; set; }
    }
}

/*
 * Extends a parameter address with IEC 61850 lookup data: a value type, a report index, and three
 * parts (value, quality and timestamp), each with a path string, a nesting level and a collection
 * of index entries. Setting a nesting level resizes that part's index collection through
 * UpdateParameters, so the count tracks the level while existing entries keep their values.
 * CopySpecific copies all of this from another instance, setting each level before its indexes so
 * the target collection already has the right size. The Description and ToolTip properties return
 * fixed label text.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850ParameterAddress : ParameterAddress
    {
        /// <summary>
        /// Plain auto-property with no change notification; CopySpecific copies it last.
        /// </summary>
        public ushort ReportIndex
        {
            get; set;
        }

        public string ValueTypeDescription
        {
            get
            {
                return "Data type";
            }
        }

        public string ValueTypeToolTip
        {
            get
            {
                return ValueTypeDescription;
            }
        }

        private byte _valueType;
        public byte ValueType
        {
            get
            {
                return _valueType;
            }
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set
            {
                _valueType = value;
                OnPropertyChanged("ValueType");
            }
        }

        private string _valuePath;
        public string ValuePath
        {
            get
            {
                return _valuePath;
            }
            set
            {
                _valuePath = value;
                OnPropertyChanged("ValuePath");
            }
        }

        public string ValueNestingLevelDescription
        {
            get
            {
                return "Value Nesting Level";
            }
        }

        public string ValueNestingLevelToolTip
        {
            get
            {
                return ValueNestingLevelDescription;
            }
        }

        private byte _valueNestingLevel;
        public byte ValueNestingLevel
        {
            get
            {
                return _valueNestingLevel;
            }
            set
            {
                // No PropertyChanged is raised for the level itself; the resize produces the
                // collection's own add and remove notifications. Since the level is a byte, the
                // collection holds at most 255 entries.
                _valueNestingLevel = value;
                UpdateParameters(ValueNestingIndexes, _valueNestingLevel);
            }
        }

        public string ValueNestingDescription
        {
            get
            {
                return "Value Nesting Indexes";
            }
        }

        public string ValueNestingToolTip
        {
            get
            {
                return ValueNestingDescription;
            }
        }

        public ObservableCollection<Iec61850ParameterAddressIndex> ValueNestingIndexes
        {
            get;
            set;
        }

        private string _qualityPath;
        public string QualityPath
        {
            get
            {
                return _qualityPath;
            }
            set
            {
                _qualityPath = value;
                OnPropertyChanged("QualityPath");
            }
        }

        public string QualityNestingLevelDescription
        {
            get
            {
                return "Quality Nesting Level";
            }
        }

        public string QualityNestingLevelToolTip
        {
            get
            {
                return QualityNestingLevelDescription;
            }
        }

        private byte _qualityNestingLevel;
        public byte QualityNestingLevel
        {
            get
            {
                return _qualityNestingLevel;
            }
            set
            {
                _qualityNestingLevel = value;
                // Same resize rule, applied to QualityNestingIndexes.
                UpdateParameters(QualityNestingIndexes, _qualityNestingLevel);
            }
        }

        public string QualityNestingDescription
        {
            get
            {
                return "Quality Nesting Indexes";
            }
        }

        public string QualityNestingToolTip
        {
            get
            {
                return QualityNestingDescription;
            }
        }

        public ObservableCollection<Iec61850ParameterAddressIndex> QualityNestingIndexes
        {
            get;
            set;
        }

        private string _timePath;
        public string TimePath
        {
            get
            {
                return _timePath;
            }
            set
            {
                _timePath = value;
                OnPropertyChanged("TimePath");
            }
        }

        private byte _timeNestingLevel;
        public byte TimeNestingLevel
        {
            get
            {
                return _timeNestingLevel;
            }
            set
            {
                _timeNestingLevel = value;
                // Same resize rule, applied to TimeNestingIndexes.
                UpdateParameters(TimeNestingIndexes, _timeNestingLevel);
            }
        }

        public string TimeNestingLevelDescription
        {
            get
            {
                return "TimeStamp Nesting Level";
            }
        }

        public string TimeNestingLevelToolTip
        {
            get
            {
                return TimeNestingLevelDescription;
            }
        }

        public string TimeNestingDescription
        {
            get
            {
                return "TimeStamp Nesting Indexes";
            }
        }

        public string TimeNestingToolTip
        {
            get
            {
                return TimeNestingDescription;
            }
        }

        public ObservableCollection<Iec61850ParameterAddressIndex> TimeNestingIndexes
        {
            get;
            set;
        }

        /// <summary>
        /// Grows or shrinks the collection to exactly num entries, working only at the end. New
        /// entries are appended with value 0, and surplus ones are removed from the end, so entries
        /// below num keep their values. With 2 entries and num 5, three are added; with 5 entries
        /// and num 1, the last four are removed; equal counts change nothing.
        /// </summary>
        public void UpdateParameters(ObservableCollection<Iec61850ParameterAddressIndex> parameters, int num)
        {
            int numPar = parameters.Count;

            if (num > numPar)
            {
                for (int i = 0; i < (num - numPar); i++)
                {
                    parameters.Add(new Iec61850ParameterAddressIndex());
                }
            }
            else if (num < numPar)
            {
                for (int i = 0; i < (numPar - num); i++)
                {
                    parameters.RemoveAt(parameters.Count - 1);
                }
            }
        }

        public Iec61850ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel viewModel)
            : base(name, parameterType, device, viewModel)
        {
            // The collections are created before any level setter can run, since those setters
            // resize them.
            ValueNestingIndexes = new ObservableCollection<Iec61850ParameterAddressIndex>();
            QualityNestingIndexes = new ObservableCollection<Iec61850ParameterAddressIndex>();
            TimeNestingIndexes = new ObservableCollection<Iec61850ParameterAddressIndex>();
        }

        /// <summary>
        /// The argument must be an Iec61850ParameterAddress, or the cast throws. Each level is
        /// copied before its indexes so the target collection already holds as many entries as the
        /// source level. Each loop is bounded by the source collection's count, so it relies on
        /// that count matching the source's level, as the level setter keeps it.
        /// </summary>
        public override void CopySpecific(ParameterAddress parameter)
        {
            Iec61850ParameterAddress iec61850ParameterAddress = (Iec61850ParameterAddress)parameter;

            ValueType = iec61850ParameterAddress.ValueType;
            ValuePath = iec61850ParameterAddress.ValuePath;
            ValueNestingLevel = iec61850ParameterAddress.ValueNestingLevel;
            // Copies each index value into the target's existing entry; the entry objects
            // themselves stay separate between the two instances.
            for (int i = 0; i < iec61850ParameterAddress.ValueNestingIndexes.Count; i++)
                ValueNestingIndexes[i].Value = iec61850ParameterAddress.ValueNestingIndexes[i].Value;

            QualityPath = iec61850ParameterAddress.QualityPath;
            QualityNestingLevel = iec61850ParameterAddress.QualityNestingLevel;
            for (int i = 0; i < iec61850ParameterAddress.QualityNestingIndexes.Count; i++)
                QualityNestingIndexes[i].Value = iec61850ParameterAddress.QualityNestingIndexes[i].Value;

            TimePath = iec61850ParameterAddress.TimePath;
            TimeNestingLevel = iec61850ParameterAddress.TimeNestingLevel;
            for (int i = 0; i < iec61850ParameterAddress.TimeNestingIndexes.Count; i++)
                TimeNestingIndexes[i].Value = iec61850ParameterAddress.TimeNestingIndexes[i].Value;

            ReportIndex = iec61850ParameterAddress.ReportIndex;
        }
    }
}

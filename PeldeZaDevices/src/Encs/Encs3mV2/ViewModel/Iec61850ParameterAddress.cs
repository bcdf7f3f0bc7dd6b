using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// A parameter an IEC 61850 client reads from a server: the object paths of its value, quality
    /// and time, the array indexes on each path, the value type and the report it arrives in.
    /// </summary>
    public class Iec61850ParameterAddress : ParameterAddress
    {
        public Iec61850ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel viewModel) : base(name, parameterType, device, viewModel)
        {
            ValueNestingIndexes = new ObservableCollection<Iec61850ParameterAddressIndex>();
            QualityNestingIndexes = new ObservableCollection<Iec61850ParameterAddressIndex>();
            TimeNestingIndexes = new ObservableCollection<Iec61850ParameterAddressIndex>();
        }

        /// <summary>
        /// Position of the parameter among the device's parameters of its type.
        /// </summary>
        public ushort Index
        {
            get { return (ushort)System.Math.Max(ParameterTypeIndex, 0); }
        }

        public int ReportIndex { get; set; }

        public byte ValueType { get; set; }

        public string ValuePath { get; set; }

        public string QualityPath { get; set; }

        public string TimePath { get; set; }

        private byte _valueNestingLevel;
        public byte ValueNestingLevel
        {
            get { return _valueNestingLevel; }
            set { _valueNestingLevel = value; UpdateIndexes(ValueNestingIndexes, value); OnPropertyChanged(nameof(ValueNestingLevel)); }
        }

        private byte _qualityNestingLevel;
        public byte QualityNestingLevel
        {
            get { return _qualityNestingLevel; }
            set { _qualityNestingLevel = value; UpdateIndexes(QualityNestingIndexes, value); OnPropertyChanged(nameof(QualityNestingLevel)); }
        }

        private byte _timeNestingLevel;
        public byte TimeNestingLevel
        {
            get { return _timeNestingLevel; }
            set { _timeNestingLevel = value; UpdateIndexes(TimeNestingIndexes, value); OnPropertyChanged(nameof(TimeNestingLevel)); }
        }

        public ObservableCollection<Iec61850ParameterAddressIndex> ValueNestingIndexes { get; set; }

        public ObservableCollection<Iec61850ParameterAddressIndex> QualityNestingIndexes { get; set; }

        public ObservableCollection<Iec61850ParameterAddressIndex> TimeNestingIndexes { get; set; }

        /// <summary>
        /// One index per nesting level.
        /// </summary>
        private static void UpdateIndexes(ObservableCollection<Iec61850ParameterAddressIndex> indexes, int count)
        {
            if (indexes == null) return;
            while (indexes.Count < count) indexes.Add(new Iec61850ParameterAddressIndex());
            while (indexes.Count > count) indexes.RemoveAt(indexes.Count - 1);
        }

        public override void CopySpecific(ParameterAddress parameter)
        {
            var other = parameter as Iec61850ParameterAddress;
            if (other == null) return;
            ReportIndex = other.ReportIndex;
            ValueType = other.ValueType;
            ValuePath = other.ValuePath;
            QualityPath = other.QualityPath;
            TimePath = other.TimePath;
            ValueNestingLevel = other.ValueNestingLevel;
            QualityNestingLevel = other.QualityNestingLevel;
            TimeNestingLevel = other.TimeNestingLevel;
            for (int i = 0; i < ValueNestingIndexes.Count; i++) ValueNestingIndexes[i].Value = other.ValueNestingIndexes[i].Value;
            for (int i = 0; i < QualityNestingIndexes.Count; i++) QualityNestingIndexes[i].Value = other.QualityNestingIndexes[i].Value;
            for (int i = 0; i < TimeNestingIndexes.Count; i++) TimeNestingIndexes[i].Value = other.TimeNestingIndexes[i].Value;
        }
    }
}

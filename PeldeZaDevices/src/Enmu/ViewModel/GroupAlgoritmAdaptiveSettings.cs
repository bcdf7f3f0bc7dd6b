using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A set of the sporadic (adaptive) algorithm of a group: send on an absolute or relative
    /// change, or on leaving the bounds.
    /// </summary>
    public class GroupAlgoritmAdaptiveSettings : NotifyPropertyChanged
    {
        public string Name { get; set; }

        public bool EnableAbsolutAlgoritm { get; set; }
        public bool EnableRelativeAlgoritm { get; set; }
        public bool EnableLimitAlgoritm { get; set; }

        private float _deltaAbsolut;
        public float DeltaAbsolut { get { return _deltaAbsolut; } set { _deltaAbsolut = value; OnPropertyChanged(nameof(DeltaAbsolut)); OnPropertyChanged(nameof(DeltaAbsolutString)); } }

        public uint DeltaAbsolutUint { get { return (uint)DeltaAbsolut; } set { DeltaAbsolut = value; } }

        public string DeltaAbsolutString
        {
            get { return DeltaAbsolut.ToString(); }
            set { DeltaAbsolut = InputValueValidator.ConvertToFloatValid(value, DeltaAbsolut); }
        }

        private ushort _deltaRelative;
        public ushort DeltaRelative { get { return _deltaRelative; } set { _deltaRelative = value; OnPropertyChanged(nameof(DeltaRelative)); OnPropertyChanged(nameof(DeltaRelativeString)); } }

        public uint DeltaRelativeUint { get { return DeltaRelative; } set { DeltaRelative = (ushort)value; } }

        public string DeltaRelativeString
        {
            get { return DeltaRelative.ToString(); }
            set { DeltaRelative = InputValueValidator.ConvertToUint16Valid(value, DeltaRelative); }
        }

        private float _upperBound;
        public float UpperBound { get { return _upperBound; } set { _upperBound = value; OnPropertyChanged(nameof(UpperBound)); OnPropertyChanged(nameof(UpperBoundString)); } }

        public uint UpperBoundUint { get { return (uint)UpperBound; } set { UpperBound = value; } }

        public string UpperBoundString
        {
            get { return UpperBound.ToString(); }
            set { UpperBound = InputValueValidator.ConvertToFloatValid(value, UpperBound); }
        }

        private float _lowerBound;
        public float LowerBound { get { return _lowerBound; } set { _lowerBound = value; OnPropertyChanged(nameof(LowerBound)); OnPropertyChanged(nameof(LowerBoundString)); } }

        public uint LowerBoundUint { get { return (uint)LowerBound; } set { LowerBound = value; } }

        public string LowerBoundString
        {
            get { return LowerBound.ToString(); }
            set { LowerBound = InputValueValidator.ConvertToFloatValid(value, LowerBound); }
        }
    }
}

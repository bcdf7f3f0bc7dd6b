using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// One set of the sporadic (adaptive) algorithm of a group: a value is sent when it moved by
    /// more than the absolute or relative delta, or left the bounds. Float groups keep the
    /// values as float, the others as unsigned integers.
    /// </summary>
    public class GroupAlgoritmAdaptiveSettings : NotifyPropertyChanged
    {
        private readonly Group _group;

        public GroupAlgoritmAdaptiveSettings(Group group)
        {
            _group = group;
        }

        public string Name { get; set; }

        public bool EnableAbsolutAlgoritm { get; set; }
        public bool EnableRelativeAlgoritm { get; set; }
        public bool EnableLimitAlgoritm { get; set; }

        private float _deltaAbsolut;
        public float DeltaAbsolut
        {
            get { return _deltaAbsolut; }
            set
            {
                _deltaAbsolut = value;
                OnPropertyChanged(nameof(DeltaAbsolut));
                OnPropertyChanged(nameof(DeltaAbsolutString));
            }
        }

        public uint DeltaAbsolutUint => (uint)_deltaAbsolut;

        public string DeltaAbsolutString
        {
            get { return _group != null && _group.IsFloat ? DeltaAbsolut.ToString() : DeltaAbsolutUint.ToString(); }
            set { DeltaAbsolut = _group != null && _group.IsFloat ? InputValueValidator.ConvertToFloatValid(value, DeltaAbsolut) : InputValueValidator.ConvertToUint32Valid(value, DeltaAbsolutUint); }
        }

        private ushort _deltaRelative;
        /// <summary>
        /// Relative delta in percent.
        /// </summary>
        public ushort DeltaRelative
        {
            get { return _deltaRelative; }
            set
            {
                _deltaRelative = value;
                OnPropertyChanged(nameof(DeltaRelative));
                OnPropertyChanged(nameof(DeltaRelativeString));
            }
        }

        public string DeltaRelativeString
        {
            get { return DeltaRelative.ToString(); }
            set { DeltaRelative = InputValueValidator.ConvertToUint16Valid(value, DeltaRelative); }
        }

        private float _upperBound;
        public float UpperBound
        {
            get { return _upperBound; }
            set
            {
                _upperBound = value;
                OnPropertyChanged(nameof(UpperBound));
                OnPropertyChanged(nameof(UpperBoundString));
            }
        }

        public uint UpperBoundUint => (uint)_upperBound;

        public string UpperBoundString
        {
            get { return _group != null && _group.IsFloat ? UpperBound.ToString() : UpperBoundUint.ToString(); }
            set { UpperBound = _group != null && _group.IsFloat ? InputValueValidator.ConvertToFloatValid(value, UpperBound) : InputValueValidator.ConvertToUint32Valid(value, UpperBoundUint); }
        }

        private float _lowerBound;
        public float LowerBound
        {
            get { return _lowerBound; }
            set
            {
                _lowerBound = value;
                OnPropertyChanged(nameof(LowerBound));
                OnPropertyChanged(nameof(LowerBoundString));
            }
        }

        public uint LowerBoundUint => (uint)_lowerBound;

        public string LowerBoundString
        {
            get { return _group != null && _group.IsFloat ? LowerBound.ToString() : LowerBoundUint.ToString(); }
            set { LowerBound = _group != null && _group.IsFloat ? InputValueValidator.ConvertToFloatValid(value, LowerBound) : InputValueValidator.ConvertToUint32Valid(value, LowerBoundUint); }
        }
    }

    /// <summary>
    /// One set of the periodic algorithm of a group: the transmission period.
    /// </summary>
    public class GroupAlgoritmPeriodicSettings : NotifyPropertyChanged
    {
        public string Name { get; set; }

        private ushort _timeTransmit;
        public ushort TimeTransmit
        {
            get { return _timeTransmit; }
            set
            {
                _timeTransmit = value;
                OnPropertyChanged(nameof(TimeTransmit));
                OnPropertyChanged(nameof(TimeTransmitString));
            }
        }

        public string TimeTransmitString
        {
            get { return TimeTransmit.ToString(); }
            set { TimeTransmit = InputValueValidator.ConvertToUint16Valid(value, TimeTransmit); }
        }
    }

    /// <summary>
    /// Frame (ASDU) types a group is sent with, per algorithm, for one channel type set.
    /// </summary>
    public class GroupChannelKadrType : NotifyPropertyChanged
    {
        private readonly Group _group;

        public GroupChannelKadrType(Group group)
        {
            _group = group;
        }

        public KadrTypeDescriptor PeriodicKadrType { get; set; }
        public KadrTypeDescriptor BackgroundKadrType { get; set; }
        public KadrTypeDescriptor AdaptiveKadrType { get; set; }
        public KadrTypeDescriptor Command100KadrType { get; set; }
        public KadrTypeDescriptor Command101KadrType { get; set; }
    }

    /// <summary>
    /// The groups of the configuration and the selections of the groups view.
    /// </summary>
    public class GroupsSettings : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public GroupsSettings(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            Groups = new ObservableCollection<Group>();
            Algoritms = new ObservableCollection<EncsGroupsAlgoritm>();
        }

        public ObservableCollection<Group> Groups { get; set; }

        public ObservableCollection<EncsGroupsAlgoritm> Algoritms { get; set; }

        private EncsGroupsAlgoritm _currentAlgoritm;
        public EncsGroupsAlgoritm CurrentAlgoritm
        {
            get { return _currentAlgoritm; }
            set
            {
                _currentAlgoritm = value;
                OnPropertyChanged(nameof(CurrentAlgoritm));
                UpdateGroups();
            }
        }

        private int _currentAdaptiveAlgoritmSet;
        public int CurrentAdaptiveAlgoritmSet
        {
            get { return _currentAdaptiveAlgoritmSet; }
            set
            {
                _currentAdaptiveAlgoritmSet = value;
                OnPropertyChanged(nameof(CurrentAdaptiveAlgoritmSet));
                UpdateGroups();
            }
        }

        private int _currentPeriodicAlgoritmSet;
        public int CurrentPeriodicAlgoritmSet
        {
            get { return _currentPeriodicAlgoritmSet; }
            set
            {
                _currentPeriodicAlgoritmSet = value;
                OnPropertyChanged(nameof(CurrentPeriodicAlgoritmSet));
                UpdateGroups();
            }
        }

        private int _currentKadrTypeSet;
        public int CurrentKadrTypeSet
        {
            get { return _currentKadrTypeSet; }
            set
            {
                _currentKadrTypeSet = value;
                OnPropertyChanged(nameof(CurrentKadrTypeSet));
                UpdateGroups();
            }
        }

        private void UpdateGroups()
        {
            foreach (var group in Groups)
                group.UpdateAlgoritms();
        }

        public void UpdateVersion()
        {
            foreach (var group in Groups)
                group.UpdateVersion();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// A group of signals (TS, double TS, TI, integral sums, bit strings or the status TS): how
    /// its values are scaled and which transmission algorithms and frame types each channel uses
    /// for it.
    /// </summary>
    public class Group : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        /// <summary>
        /// Two sets of sporadic and of periodic settings are kept per group.
        /// </summary>
        private const int AlgoritmSettingsCount = 2;

        public Group(Encm3V5ViewModel viewModel, bool isTsOprosa)
        {
            _viewModel = viewModel;
            IsTsOprosa = isTsOprosa;
            _groupType = Encm3V5Features.GetGroupType(GroupTypeEnum.Ts);
            _titType = Encm3V5Features.GetGroupTitType(GroupTitTypeEnum.tit_short);
            UpperThresholdBytes = new byte[4];
            LowerThresholdBytes = new byte[4];
            AdaptiveAlgoritmSettings = new ObservableCollection<GroupAlgoritmAdaptiveSettings>();
            PeriodicAlgoritmSettings = new ObservableCollection<GroupAlgoritmPeriodicSettings>();
            for (int i = 0; i < AlgoritmSettingsCount; i++)
            {
                AdaptiveAlgoritmSettings.Add(new GroupAlgoritmAdaptiveSettings());
                PeriodicAlgoritmSettings.Add(new GroupAlgoritmPeriodicSettings());
            }
            ChannelsKadrTypesList = new ObservableCollection<GroupChannelKadrType>();
            var version = (Encm3V5Version)(viewModel?.deviceInformation?.firmwareVersion?.ver_proshivka ?? 1);
            for (int i = 0; i < Encm3V5Constants.group_channel_TI_count(version); i++)
                ChannelsKadrTypesList.Add(new GroupChannelKadrType(this));
            AdaptiveAlgoritmSet = new ObservableCollection<GroupChannelSet>();
            PeriodicAlgoritmSet = new ObservableCollection<GroupChannelSet>();
            BackgroundAlgoritmSet = new ObservableCollection<GroupChannelSet>();
            Command100AlgoritmSet = new ObservableCollection<GroupChannelSet>();
            Command101AlgoritmSet = new ObservableCollection<GroupChannelSet>();
            KadrTypeSet = new ObservableCollection<GroupChannelSet>();
            UpdateChannels();
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private EnumDescriptor _groupType;
        public EnumDescriptor GroupType
        {
            get { return _groupType; }
            set
            {
                _groupType = value;
                OnPropertyChanged(nameof(GroupType));
                OnPropertyChanged(nameof(IsFloat));
                OnPropertyChanged(nameof(IsTs));
                OnPropertyChanged(nameof(IsTi));
                OnPropertyChanged(nameof(IsSingleTs));
                OnPropertyChanged(nameof(IsDoubleTs));
                OnPropertyChanged(nameof(IsBitStr));
                OnPropertyChanged(nameof(IsTitLong));
            }
        }

        private EnumDescriptor _titType;
        /// <summary>
        /// Integral sums only: short, long or float values.
        /// </summary>
        public EnumDescriptor TitType
        {
            get { return _titType; }
            set
            {
                _titType = value;
                OnPropertyChanged(nameof(TitType));
                OnPropertyChanged(nameof(IsFloat));
                OnPropertyChanged(nameof(IsTitLong));
            }
        }

        public List<EnumDescriptor> GroupTypes => Encm3V5Features.GetListGroupTypes();
        public List<EnumDescriptor> TitTypes => Encm3V5Features.GetListGroupTitTypes();

        private GroupTypeEnum Type => (GroupTypeEnum)(_groupType?.EnumIndex ?? 0);

        public bool IsTsOprosa { get; set; }
        public bool IsSingleTs => !IsTsOprosa && Type == GroupTypeEnum.Ts;
        public bool IsDoubleTs => !IsTsOprosa && Type == GroupTypeEnum.DoubleTs;
        public bool IsTs => IsSingleTs || IsDoubleTs;
        public bool IsTi => !IsTsOprosa && !IsTs;
        public bool IsBitStr => Type == GroupTypeEnum.Bitstring32;
        public bool IsTitLong => Type == GroupTypeEnum.IntegrSumm && (GroupTitTypeEnum)(_titType?.EnumIndex ?? 0) == GroupTitTypeEnum.tit_long;

        /// <summary>
        /// Values of the group are floating point: scalable sums, and integral sums of float type.
        /// </summary>
        public bool IsFloat => Type == GroupTypeEnum.ScalableSumm || (Type == GroupTypeEnum.IntegrSumm && (GroupTitTypeEnum)(_titType?.EnumIndex ?? 0) == GroupTitTypeEnum.tit_float);

        public bool Sign { get; set; }
        public bool ConvertToFloat { get; set; }
        public bool NotMergeAlgoritm { get; set; }

        private float _coefTransformation = 1;
        public float CoefTransformation
        {
            get { return _coefTransformation; }
            set
            {
                _coefTransformation = value;
                OnPropertyChanged(nameof(CoefTransformation));
                OnPropertyChanged(nameof(CoefTransformationString));
            }
        }

        public string CoefTransformationString
        {
            get { return CoefTransformation.ToString(); }
            set { CoefTransformation = InputValueValidator.ConvertToFloatValid(value, CoefTransformation); }
        }

        /// <summary>
        /// Thresholds of the group as they are stored (float or integer bits).
        /// </summary>
        public byte[] UpperThresholdBytes { get; set; }
        public byte[] LowerThresholdBytes { get; set; }

        public ObservableCollection<GroupAlgoritmAdaptiveSettings> AdaptiveAlgoritmSettings { get; set; }
        public ObservableCollection<GroupAlgoritmPeriodicSettings> PeriodicAlgoritmSettings { get; set; }
        public ObservableCollection<GroupChannelKadrType> ChannelsKadrTypesList { get; set; }

        /// <summary>
        /// Per channel: the set of each algorithm the channel uses for this group (0 = none), and
        /// the frame type set.
        /// </summary>
        public ObservableCollection<GroupChannelSet> AdaptiveAlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> PeriodicAlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> BackgroundAlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> Command100AlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> Command101AlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> KadrTypeSet { get; set; }

        /// <summary>
        /// The per-channel sets of the algorithm chosen in the groups view.
        /// </summary>
        public ObservableCollection<GroupChannelSet> AlgoritmsSet
        {
            get
            {
                switch (_viewModel?.GroupsSettings?.CurrentAlgoritm?.Type)
                {
                    case GroupsTypeAlgoritmsEnum.Periodic: return PeriodicAlgoritmSet;
                    case GroupsTypeAlgoritmsEnum.Background: return BackgroundAlgoritmSet;
                    case GroupsTypeAlgoritmsEnum.Command100: return Command100AlgoritmSet;
                    case GroupsTypeAlgoritmsEnum.Command101: return Command101AlgoritmSet;
                    default: return AdaptiveAlgoritmSet;
                }
            }
        }

        public GroupAlgoritmAdaptiveSettings CurrentGroupAdaptiveAlgoritmSetting
        {
            get
            {
                var index = _viewModel?.GroupsSettings?.CurrentAdaptiveAlgoritmSet ?? 0;
                return index < AdaptiveAlgoritmSettings.Count ? AdaptiveAlgoritmSettings[index] : AdaptiveAlgoritmSettings.FirstOrDefault();
            }
        }

        public GroupAlgoritmPeriodicSettings CurrentGroupPeriodicAlgoritmSetting
        {
            get
            {
                var index = _viewModel?.GroupsSettings?.CurrentPeriodicAlgoritmSet ?? 0;
                return index < PeriodicAlgoritmSettings.Count ? PeriodicAlgoritmSettings[index] : PeriodicAlgoritmSettings.FirstOrDefault();
            }
        }

        public GroupChannelKadrType CurrentChannelsKadrTypeSetting
        {
            get
            {
                var index = _viewModel?.GroupsSettings?.CurrentKadrTypeSet ?? 0;
                return index < ChannelsKadrTypesList.Count ? ChannelsKadrTypesList[index] : ChannelsKadrTypesList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gives every channel of the configuration its sets (new channels get set 0), and drops
        /// the sets of removed channels.
        /// </summary>
        public void UpdateChannels()
        {
            var channels = _viewModel?.ChannelsSetting?.Channels;
            if (channels == null)
                return;
            foreach (var sets in new[] { AdaptiveAlgoritmSet, PeriodicAlgoritmSet, BackgroundAlgoritmSet, Command100AlgoritmSet, Command101AlgoritmSet, KadrTypeSet })
            {
                foreach (var set in sets.Where(s => !channels.Contains(s.Channel)).ToList())
                    sets.Remove(set);
                foreach (var channel in channels.Where(c => sets.All(s => s.Channel != c)).ToList())
                    sets.Insert(Math.Min(channels.IndexOf(channel), sets.Count), new GroupChannelSet(channel));
            }
        }

        public void UpdateAlgoritms()
        {
            OnPropertyChanged(nameof(AlgoritmsSet));
            OnPropertyChanged(nameof(CurrentGroupAdaptiveAlgoritmSetting));
            OnPropertyChanged(nameof(CurrentGroupPeriodicAlgoritmSetting));
            OnPropertyChanged(nameof(CurrentChannelsKadrTypeSetting));
        }

        /// <summary>
        /// Sets of one current algorithm/frame type shown in the groups view changed.
        /// </summary>
        public void UpdateCurrentSettings()
        {
            UpdateAlgoritms();
        }

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(GroupTypes));
            OnPropertyChanged(nameof(TitTypes));
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A group of parameters sent upstream together: its type (TS, double TS, TI, ...), scaling,
    /// the sets of its sending algorithms, the frame types per table, and for each channel which
    /// set of each algorithm and which frame type table it uses. The last group of the list is
    /// the group of the TS of polling (IsTsOprosa).
    /// </summary>
    public class Group : NotifyPropertyChanged
    {
        private const int AlgoritmSetCount = 2;

        private readonly EnmuViewModel _viewModel;

        /// <summary>
        /// isDefault: a group the user adds; it starts as a TS group.
        /// </summary>
        public Group(EnmuViewModel viewModel, bool isDefault)
        {
            _viewModel = viewModel;
            _groupType = EnmuFeatures.GetListGroupTypes().First();
            _titType = EnmuFeatures.GetListGroupTitTypes().First();
            if (isDefault)
                _name = _groupType.ShortDescription;

            AdaptiveAlgoritmSettings = new List<GroupAlgoritmAdaptiveSettings>();
            PeriodicAlgoritmSettings = new List<GroupAlgoritmPeriodicSettings>();
            for (var i = 0; i < AlgoritmSetCount; i++)
            {
                AdaptiveAlgoritmSettings.Add(new GroupAlgoritmAdaptiveSettings { Name = $"{Localization.Set} {i + 1}" });
                PeriodicAlgoritmSettings.Add(new GroupAlgoritmPeriodicSettings { Name = $"{Localization.Set} {i + 1}" });
            }

            ChannelsKadrTypesList = new List<GroupChannelKadrType>();
            var tables = EnmuConstants.group_channel_TI_count(viewModel?.SettingsVersion ?? EnmuVersion.V01);
            for (var i = 0; i < tables; i++)
                ChannelsKadrTypesList.Add(new GroupChannelKadrType(this));

            AdaptiveAlgoritmSet = new List<ChannelSet>();
            PeriodicAlgoritmSet = new List<ChannelSet>();
            BackgroundAlgoritmSet = new List<ChannelSet>();
            Command100AlgoritmSet = new List<ChannelSet>();
            Command101AlgoritmSet = new List<ChannelSet>();
            KadrTypeSet = new List<ChannelSet>();
            UpdateChannels();
        }

        #region Settings

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                if (_name != null && _name.Length > EnmuConstants.string_group_descriptor_max_length)
                    _name = _name.Substring(0, EnmuConstants.string_group_descriptor_max_length);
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
                OnPropertyChanged(nameof(IsTs));
                OnPropertyChanged(nameof(IsTi));
                OnPropertyChanged(nameof(IsFloat));
                _viewModel?.Devices?.UpdateGroupList();
            }
        }

        public List<EnumDescriptor> GroupTypes => EnmuFeatures.GetListGroupTypes();

        private EnumDescriptor _titType;
        /// <summary>
        /// The TI type (short, long, float) of a measured value group.
        /// </summary>
        public EnumDescriptor TitType
        {
            get { return _titType; }
            set
            {
                _titType = value;
                OnPropertyChanged(nameof(TitType));
                OnPropertyChanged(nameof(IsFloat));
            }
        }

        public List<EnumDescriptor> TitTypes => EnmuFeatures.GetListGroupTitTypes();

        public bool IsTsOprosa { get; set; }

        public bool IsTs => !IsTsOprosa && GroupType != null && (GroupType.EnumIndex == (byte)GroupTypeEnum.Ts || GroupType.EnumIndex == (byte)GroupTypeEnum.DoubleTs);

        public bool IsTi => !IsTsOprosa && GroupType != null && !IsTs;

        /// <summary>
        /// The values of the group are floats: a measured value group of float TI type, or one
        /// converted to float for sending.
        /// </summary>
        public bool IsFloat => ConvertToFloat || (GroupType?.EnumIndex == (byte)GroupTypeEnum.ScalableSumm && TitType?.EnumIndex == (byte)GroupTitTypeEnum.tit_float);

        public bool Sign { get; set; }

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

        private bool _convertToFloat;
        public bool ConvertToFloat
        {
            get { return _convertToFloat; }
            set
            {
                _convertToFloat = value;
                OnPropertyChanged(nameof(ConvertToFloat));
                OnPropertyChanged(nameof(IsFloat));
            }
        }

        public bool NotMergeAlgoritm { get; set; }

        #endregion

        #region Algorithms

        public List<GroupAlgoritmAdaptiveSettings> AdaptiveAlgoritmSettings { get; }

        public List<GroupAlgoritmPeriodicSettings> PeriodicAlgoritmSettings { get; }

        public List<GroupChannelKadrType> ChannelsKadrTypesList { get; }

        private int CurrentIndex(int index, int count) => index >= 0 && index < count ? index : 0;

        public GroupAlgoritmAdaptiveSettings CurrentGroupAdaptiveAlgoritmSetting => AdaptiveAlgoritmSettings[CurrentIndex(_viewModel?.GroupsSettings?.CurrentAdaptiveAlgoritmSet ?? 0, AdaptiveAlgoritmSettings.Count)];

        public GroupAlgoritmPeriodicSettings CurrentGroupPeriodicAlgoritmSetting => PeriodicAlgoritmSettings[CurrentIndex(_viewModel?.GroupsSettings?.CurrentPeriodicAlgoritmSet ?? 0, PeriodicAlgoritmSettings.Count)];

        public GroupChannelKadrType CurrentChannelsKadrTypeSetting => ChannelsKadrTypesList[CurrentIndex(_viewModel?.GroupsSettings?.CurrentKadrTypeSet ?? 0, ChannelsKadrTypesList.Count)];

        #endregion

        #region Channels

        /// <summary>
        /// Per channel: which set of each algorithm it uses (0: none).
        /// </summary>
        public List<ChannelSet> AdaptiveAlgoritmSet { get; }
        public List<ChannelSet> PeriodicAlgoritmSet { get; }
        public List<ChannelSet> BackgroundAlgoritmSet { get; }
        public List<ChannelSet> Command100AlgoritmSet { get; }
        public List<ChannelSet> Command101AlgoritmSet { get; }

        /// <summary>
        /// Per channel: which frame type table it uses.
        /// </summary>
        public List<ChannelSet> KadrTypeSet { get; }

        /// <summary>
        /// The sets of the algorithm the tables show now.
        /// </summary>
        public List<ChannelSet> AlgoritmsSet
        {
            get
            {
                switch (_viewModel?.GroupsSettings?.CurrentAlgoritm?.Type ?? GroupsTypeAlgoritms.Adaptive)
                {
                    case GroupsTypeAlgoritms.Periodic: return PeriodicAlgoritmSet;
                    case GroupsTypeAlgoritms.Background: return BackgroundAlgoritmSet;
                    case GroupsTypeAlgoritms.Command100: return Command100AlgoritmSet;
                    case GroupsTypeAlgoritms.Command101: return Command101AlgoritmSet;
                    default: return AdaptiveAlgoritmSet;
                }
            }
        }

        private List<string> Sets(GroupsTypeAlgoritms algoritm)
        {
            return _viewModel == null ? new List<string>() : EnmuFeatures.GetListAlgoritmSets(_viewModel, algoritm, this).Select(s => s.Description).ToList();
        }

        /// <summary>
        /// Gives every channel of the configuration its sets in the group, and drops those of
        /// channels that are gone.
        /// </summary>
        public void UpdateChannels()
        {
            var channels = _viewModel?.ChannelsSetting?.Channels?.ToList() ?? new List<Channel>();
            UpdateChannelSets(AdaptiveAlgoritmSet, channels, () => Sets(GroupsTypeAlgoritms.Adaptive));
            UpdateChannelSets(PeriodicAlgoritmSet, channels, () => Sets(GroupsTypeAlgoritms.Periodic));
            UpdateChannelSets(BackgroundAlgoritmSet, channels, () => Sets(GroupsTypeAlgoritms.Background));
            UpdateChannelSets(Command100AlgoritmSet, channels, () => Sets(GroupsTypeAlgoritms.Command100));
            UpdateChannelSets(Command101AlgoritmSet, channels, () => Sets(GroupsTypeAlgoritms.Command101));
            UpdateChannelSets(KadrTypeSet, channels, () => Enumerable.Range(0, ChannelsKadrTypesList.Count).Select(i => i == 0 ? "-" : $"{Localization.Set} {i}").ToList());
            OnPropertyChanged(nameof(AlgoritmsSet));
            OnPropertyChanged(nameof(KadrTypeSet));
        }

        private static void UpdateChannelSets(List<ChannelSet> list, List<Channel> channels, System.Func<List<string>> sets)
        {
            list.RemoveAll(s => !channels.Contains(s.Channel));
            foreach (var channel in channels.Where(c => list.All(s => s.Channel != c)))
                list.Add(new ChannelSet(channel, sets()));
            list.Sort((a, b) => channels.IndexOf(a.Channel).CompareTo(channels.IndexOf(b.Channel)));
        }

        public void UpdateAlgoritmsSet()
        {
            OnPropertyChanged(nameof(AlgoritmsSet));
            OnPropertyChanged(nameof(CurrentGroupAdaptiveAlgoritmSetting));
            OnPropertyChanged(nameof(CurrentGroupPeriodicAlgoritmSetting));
            OnPropertyChanged(nameof(CurrentChannelsKadrTypeSetting));
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// A group of signals of one type (TS, double TS, TI, counters…) that is transmitted the same
    /// way: its algorithm sets, the frame types of its TI sets and, per channel, which set each
    /// algorithm uses.
    /// </summary>
    public class Group : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        /// <summary>
        /// Two sets of the adaptive and of the periodic algorithm, as the model stores them.
        /// </summary>
        private const int AlgoritmSetCount = 2;

        public Group(Encs3mV2ViewModel viewModel, bool withInitChannel)
        {
            _viewModel = viewModel;
            AdaptiveAlgoritmSettings = new ObservableCollection<GroupAlgoritmAdaptiveSettings>();
            PeriodicAlgoritmSettings = new ObservableCollection<GroupAlgoritmPeriodicSettings>();
            for (int i = 0; i < AlgoritmSetCount; i++)
            {
                AdaptiveAlgoritmSettings.Add(new GroupAlgoritmAdaptiveSettings { Name = $"{Localization.Set} {i + 1}" });
                PeriodicAlgoritmSettings.Add(new GroupAlgoritmPeriodicSettings { Name = $"{Localization.Set} {i + 1}" });
            }
            ChannelsKadrTypesList = new ObservableCollection<GroupChannelKadrType>();
            int kadrTypeCount = Encs3mV2Constants.group_channel_TI_count(_viewModel.SettingsVersion);
            for (int i = 0; i < kadrTypeCount; i++)
            {
                ChannelsKadrTypesList.Add(new GroupChannelKadrType(this));
            }
            AdaptiveAlgoritmSet = new ObservableCollection<GroupChannelSet>();
            PeriodicAlgoritmSet = new ObservableCollection<GroupChannelSet>();
            BackgroundAlgoritmSet = new ObservableCollection<GroupChannelSet>();
            Command100AlgoritmSet = new ObservableCollection<GroupChannelSet>();
            Command101AlgoritmSet = new ObservableCollection<GroupChannelSet>();
            KadrTypeSet = new ObservableCollection<GroupChannelSet>();
            CoefTransformation = 1;
            if (withInitChannel && _viewModel.ChannelsSetting != null)
            {
                foreach (var channel in _viewModel.ChannelsSetting.Channels)
                {
                    AddChannel(channel);
                }
            }
        }

        #region Main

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

        public override string ToString()
        {
            return Name;
        }

        private bool _isTsOprosa;

        /// <summary>
        /// The group of the devices' state signals; it has no descriptor of its own.
        /// </summary>
        public bool IsTsOprosa
        {
            get { return _isTsOprosa; }
            set
            {
                _isTsOprosa = value;
                OnPropertyChanged(nameof(IsTsOprosa));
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
                OnPropertyChanged(nameof(IsTi));
                OnPropertyChanged(nameof(IsFloat));
            }
        }

        /// <summary>
        /// Measured values (M_ME).
        /// </summary>
        public bool IsTs
        {
            get { return IsSingleTs || IsDoubleTs; }
        }

        public bool IsSingleTs
        {
            get { return GroupType != null && GroupType.EnumIndex == (byte)GroupTypeEnum.Ts; }
        }

        public bool IsDoubleTs
        {
            get { return GroupType != null && GroupType.EnumIndex == (byte)GroupTypeEnum.DoubleTs; }
        }

        public bool IsTi
        {
            get { return GroupType != null && GroupType.EnumIndex == (byte)GroupTypeEnum.ScalableSumm; }
        }

        private EnumDescriptor _titType;

        /// <summary>
        /// Width of a measured value: short, long or float.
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

        public bool IsFloat
        {
            get { return IsTi && TitType != null && TitType.EnumIndex == 2; }
        }

        private bool _sign;
        public bool Sign
        {
            get { return _sign; }
            set
            {
                _sign = value;
                OnPropertyChanged(nameof(Sign));
            }
        }

        private float _coefTransformation;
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
            get { return CoefTransformation.ToString(System.Globalization.CultureInfo.InvariantCulture); }
            set
            {
                float coef;
                if (float.TryParse(value?.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out coef))
                {
                    CoefTransformation = coef;
                }
            }
        }

        private bool _convertToFloat;
        public bool ConvertToFloat
        {
            get { return _convertToFloat; }
            set
            {
                _convertToFloat = value;
                OnPropertyChanged(nameof(ConvertToFloat));
            }
        }

        private bool _notMergeAlgoritm;
        public bool NotMergeAlgoritm
        {
            get { return _notMergeAlgoritm; }
            set
            {
                _notMergeAlgoritm = value;
                OnPropertyChanged(nameof(NotMergeAlgoritm));
            }
        }

        /// <summary>
        /// Threshold bytes of the adaptive limit algorithm as the model stores them.
        /// </summary>
        public byte[] UpperThresholdBytes { get; set; }
        public byte[] LowerThresholdBytes { get; set; }

        #endregion

        #region Algorithm sets

        public ObservableCollection<GroupAlgoritmAdaptiveSettings> AdaptiveAlgoritmSettings { get; set; }

        public ObservableCollection<GroupAlgoritmPeriodicSettings> PeriodicAlgoritmSettings { get; set; }

        public ObservableCollection<GroupChannelKadrType> ChannelsKadrTypesList { get; set; }

        /// <summary>
        /// The set shown in the groups view (GroupsSettings chooses which).
        /// </summary>
        public GroupAlgoritmAdaptiveSettings CurrentGroupAdaptiveAlgoritmSetting
        {
            get { return AdaptiveAlgoritmSettings.ElementAtOrDefault(_viewModel.GroupsSettings?.CurrentAdaptiveAlgoritmSet ?? 0); }
        }

        public GroupAlgoritmPeriodicSettings CurrentGroupPeriodicAlgoritmSetting
        {
            get { return PeriodicAlgoritmSettings.ElementAtOrDefault(_viewModel.GroupsSettings?.CurrentPeriodicAlgoritmSet ?? 0); }
        }

        public GroupChannelKadrType CurrentChannelsKadrTypeSetting
        {
            get { return ChannelsKadrTypesList.ElementAtOrDefault(_viewModel.GroupsSettings?.CurrentKadrTypeSet ?? 0); }
        }

        public void UpdateCurrentSettings()
        {
            OnPropertyChanged(nameof(CurrentGroupAdaptiveAlgoritmSetting));
            OnPropertyChanged(nameof(CurrentGroupPeriodicAlgoritmSetting));
            OnPropertyChanged(nameof(CurrentChannelsKadrTypeSetting));
        }

        #endregion

        #region Per channel

        public ObservableCollection<GroupChannelSet> AdaptiveAlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> PeriodicAlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> BackgroundAlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> Command100AlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> Command101AlgoritmSet { get; set; }
        public ObservableCollection<GroupChannelSet> KadrTypeSet { get; set; }

        private IEnumerable<ObservableCollection<GroupChannelSet>> ChannelSets
        {
            get
            {
                yield return AdaptiveAlgoritmSet;
                yield return PeriodicAlgoritmSet;
                yield return BackgroundAlgoritmSet;
                yield return Command100AlgoritmSet;
                yield return Command101AlgoritmSet;
                yield return KadrTypeSet;
            }
        }

        public void AddChannel(Channel channel)
        {
            foreach (var sets in ChannelSets)
            {
                if (!sets.Any(s => s.Channel == channel))
                {
                    sets.Add(new GroupChannelSet(channel));
                }
            }
        }

        public void RemoveChannel(Channel channel)
        {
            foreach (var sets in ChannelSets)
            {
                foreach (var set in sets.Where(s => s.Channel == channel).ToList())
                {
                    sets.Remove(set);
                }
            }
        }

        #endregion

        public void UpdateVersion()
        {
            int kadrTypeCount = Encs3mV2Constants.group_channel_TI_count(_viewModel.SettingsVersion);
            while (ChannelsKadrTypesList.Count < kadrTypeCount)
            {
                ChannelsKadrTypesList.Add(new GroupChannelKadrType(this));
            }
            OnPropertyChanged(string.Empty);
        }
    }
}

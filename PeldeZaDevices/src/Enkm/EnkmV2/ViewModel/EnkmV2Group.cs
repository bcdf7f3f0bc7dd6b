/*
 * Holds the settings of one ENKM V2 group in the view model: its name, its type, a sign flag,
 * frame-composition settings, and the adaptive and periodic algorithm parameters. It also keeps,
 * for every channel, a per-algorithm channel set, and command 100 and 101 sets split into 17 and 5
 * sub-groups. Setting Type detaches the group from device parameters when the value differs, then
 * raises change notifications for the type flags and the availability flags derived from them.
 * AlgoritmsSet and SetsAlgoritm pick a collection from the algorithm currently selected in the
 * shared view model, so callers refresh them through UpdateAlgoritmsSet and UpdateSetsAlgoritm.
 * AddChannel, RemoveChannel and InitChannels keep all these collections in step with the view
 * model's channel list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2Group : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. It must be set before Init runs, because the Type setter reaches
        /// Groups, Devices and Channels through it.
        /// </summary>
        internal EnkmV2ViewModel _viewModel;
        private string _name;
        // Признак наличия знака у числовых значений
        private bool _sign;

        /// <summary>
        /// Currently selected group type, or null until Init assigns Ts. While it is null, every
        /// Is* flag is false.
        /// </summary>
        private EnumDescriptor _type;

        public string Name
        {
            get { return _name;}
            set 
            { 
                // Names longer than 32 characters are cut to their first 32 characters. A null
                // value is not accepted, because Length is read before anything else.
                _name = value.Length > 32 ? value.Remove(32) : value;
                OnPropertyChanged("Name");
            }
        }
        public bool IsTs
        {
            // Compares the descriptor's EnumIndex with the enum value, so a null Type gives false.
            get { return (Type?.EnumIndex == (int)EnkmV2GroupType.Ts ? true : false); }
        }

        public bool IsTi
        {
            get
            {
                // Ti, Tii and Tit groups all count as Ti. This is why IsTii and IsTit both check
                // IsTi first.
                return (Type?.EnumIndex == (int)EnkmV2GroupType.Ti ||
                     Type?.EnumIndex == (int)EnkmV2GroupType.Tii ||
                      Type?.EnumIndex == (int)EnkmV2GroupType.Tit ? true : false);
            }
        }

        public bool IsTii
        {
            get
            {
                if (IsTi)
                {
                    return (Type?.EnumIndex == (int)EnkmV2GroupType.Tii ? true : false);
                }
                return false;
            }
        }


        public bool IsTit
        {
            get
            {
                if (IsTi)
                {
                    return (Type?.EnumIndex == (int)EnkmV2GroupType.Tit ? true : false);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns false for every group type.
        /// </summary>
        public bool IsNotSupportAlgoritm
        {
            get { return false; }
        }

        public bool AdaptiveAbsoluteAlgoritmAvailable
        {
            get { return true; }
        }

        public bool AdaptiveAbsoluteAlgoritmDeltaAvailable
        {
            // This flag and the next three follow IsTi, so a Ts group reports all of them as
            // unavailable.
            get { return (IsTi ? true : false); }
        }

        public bool AdaptiveRelativeAlgoritmAvailable
        {
            get { return (IsTi ? true : false); }
        }

        public bool AdaptiveLimitAlgoritmAvailable
        {
            get { return (IsTi ? true : false); }
        }

        public bool PeriodicSettingsAvailable
        {
            get { return (IsTi ? true : false); }
        }

        public bool Command100Available
        {
            // Command 100 and command 101 exclude each other. A Tii group offers only command 101,
            // and every other type, including a null Type, offers only command 100.
            get { return (IsTii ? false : true); }
        }

        public bool Command101Available
        {
            get { return (IsTii ? true : false); }
        }

        public string SignDescription
        {
            get { return Localization.Sign; }
        }

        public string SignToolTip
        {
            get { return Localization.SignedNumber; }
        }

        public bool SignAvailable
        {
            // Only Ti-family groups can mark their values as signed. Sign keeps its stored value
            // when the type changes.
            get { return (IsTi ? true : false); }
        }

        // Признак наличия знака у числовых значений
        public bool Sign
        {
            get { return _sign; }
            set
            {
                _sign = value;
                OnPropertyChanged("Sign");
            }
        }

        public string TypeDescription
        {
            get { return Localization.Type; }
        }

        public string TypeToolTip
        {
            get { return Localization.GroupType; }
        }

        public List<EnumDescriptor> Types
        {
            // Builds a new list from EnkmV2Features on each read, so bindings see a fresh list
            // every time.
            get { return EnkmV2Features.GetListGroupTypes(); }
        }

        public EnumDescriptor Type
        {
            get { return _type; }
            set 
            { 
                // Device parameters that point to this group are detached only when the type
                // really changes. Assigning the same descriptor again just reruns the
                // notifications and the settings refresh.
                if (_type != value)
                {
                    ClearGroupFromUse();
                }
                _type = value;
                UpdateType();
            }
        }

        /// <summary>
        /// Runs after every Type assignment. It raises changes for Type and the four Is* flags,
        /// then UpdateGroupSettings raises the availability flags and refreshes frame settings and
        /// the device group list.
        /// </summary>
        private void UpdateType()
        {
            // Currently an empty step, so the algorithm and channel settings keep their values
            // across type changes.
            SetDefaultSettings();

            OnPropertyChanged("Type");
            OnPropertyChanged("IsTs"); 
            OnPropertyChanged("IsTi");
            OnPropertyChanged("IsTii");
            OnPropertyChanged("IsTit");

            UpdateGroupSettings(); 
        }

        // Настройки состава кадра
        public KadrTypesSettings KadrTypes { get; set; }

        // Настройки Адаптивного алгоритма
        public AlgoritmAdaptiveSettings AdaptiveAlgoritm { get; set; }

        // Настройки Периодического алгоритма
        public AlgoritmPeriodicSettings PeriodicAlgoritm { get; set; }

        // Набор настроек абсолютного адаптивного алгоритма
        public ObservableCollection<EnkmV2ChannelSet> AbsoluteAdaptiveAlgoritmSet { get; set; }

        // Набор настроек относительного адаптивного алгоритма
        public ObservableCollection<EnkmV2ChannelSet> RelativeAdaptiveAlgoritmSet { get; set; }

        // Набор настроек порогового адаптивного алгоритма
        public ObservableCollection<EnkmV2ChannelSet> LimitAdaptiveAlgoritmSet { get; set; }

        // Набор настроек периодического алгоритма
        public ObservableCollection<EnkmV2ChannelSet> PeriodicAlgoritmSet { get; set; }

        // Набор настроек фонового алгоритма
        public ObservableCollection<EnkmV2ChannelSet> BackgroundAlgoritmSet { get; set; }

        // Набор настроек команды 100
        public ObservableCollection<EnkmV2ChannelSet> Command100AlgoritmSet { get; set; }

        // Набор настроек команды 101
        public ObservableCollection<EnkmV2ChannelSet> Command101AlgoritmSet { get; set; }

        // Набор настроек команды 100 Адреса - Алгоритмы
        public ObservableCollection<EnkmV2ChannelAlgoritmGroup> Command100SetsAlgoritm { get; set; }

        // Набор настроек команды 101 Адреса - Алгоритмы
        public ObservableCollection<EnkmV2ChannelAlgoritmGroup> Command101SetsAlgoritm { get; set; }

        /// <summary>
        /// Resolves the collection the UI shows for the algorithm selected in _viewModel.Groups.
        /// For the command algorithms it also indexes the sub-group list by the selected
        /// sub-group's EnumIndex. For example, command 100 with sub-group index 3 returns the
        /// fourth group's ListSetAlgoritm. The index must be below the number of sub-groups, which
        /// AddChannel raises to 17 and 5.
        /// </summary>
        public ObservableCollection<EnkmV2ChannelSet> AlgoritmsSet
        {
            get
            {
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.AbsoluteAdaptive)
                {
                    return AbsoluteAdaptiveAlgoritmSet;
                }
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.RelativeAdaptive)
                {
                    return RelativeAdaptiveAlgoritmSet;
                }
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.LimitAdaptive)
                {
                    return LimitAdaptiveAlgoritmSet;
                }
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Periodic)
                {
                    return PeriodicAlgoritmSet;
                }
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Background)
                {
                    return BackgroundAlgoritmSet;
                }
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Command100)
                {
                    return Command100SetsAlgoritm[(int)_viewModel.Groups.CurrentAlgoritm100Group.EnumIndex].ListSetAlgoritm;
                }
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Command101)
                {
                    return Command101SetsAlgoritm[(int)_viewModel.Groups.CurrentAlgoritm101Group.EnumIndex].ListSetAlgoritm;
                }
                // Any other algorithm value falls back to the absolute adaptive set.
                return AbsoluteAdaptiveAlgoritmSet;
            }      
        }

        /// <summary>
        /// AlgoritmsSet depends on state held outside this object, so callers must raise this when
        /// the current algorithm or sub-group changes.
        /// </summary>
        public void UpdateAlgoritmsSet()
        {
            OnPropertyChanged("AlgoritmsSet");
        }

        /// <summary>
        /// Gives the sub-group list for command 100 or 101, and defaults to command 100 for every
        /// other algorithm.
        /// </summary>
        public ObservableCollection<EnkmV2ChannelAlgoritmGroup> SetsAlgoritm
        {
            get
            {
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Command100)
                {
                    return Command100SetsAlgoritm;
                }
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Command101)
                {
                    return Command101SetsAlgoritm;
                }
                return Command100SetsAlgoritm;
            }
        }

        public void UpdateSetsAlgoritm()
        {
            OnPropertyChanged("SetsAlgoritm");
        }

        public void UpdateGroupSettings()
        {
            // Type is raised here as well as in UpdateType, so a direct call from outside also
            // refreshes Type bindings.
            OnPropertyChanged("Type");
            OnPropertyChanged("SignAvailable");
            OnPropertyChanged("AdaptiveAbsoluteAlgoritmAvailable");
            OnPropertyChanged("AdaptiveAbsoluteAlgoritmDeltaAvailable");
            OnPropertyChanged("AdaptiveRelativeAlgoritmAvailable");
            OnPropertyChanged("AdaptiveLimitAlgoritmAvailable");
            OnPropertyChanged("PeriodicSettingsAvailable");
            OnPropertyChanged("Command100Available");
            OnPropertyChanged("Command101Available");
            // Состав кадра
            KadrTypes.Update();

            // Devices may still be null while the view model is being built. In that case only
            // this group's own notifications happen.
            _viewModel.Devices?.UpdateGroupList(); 
        }

        public EnkmV2Group(EnkmV2ViewModel viewModel, bool withInitChannel)
        {
            _viewModel = viewModel;
            
            // KadrTypes must exist before Init, because the Type assignment inside Init ends in
            // UpdateGroupSettings, which calls KadrTypes.Update.
            KadrTypes = new KadrTypesSettings(this);

            AdaptiveAlgoritm = new AlgoritmAdaptiveSettings();
            PeriodicAlgoritm = new AlgoritmPeriodicSettings();

            AbsoluteAdaptiveAlgoritmSet = new ObservableCollection<EnkmV2ChannelSet>();
            RelativeAdaptiveAlgoritmSet = new ObservableCollection<EnkmV2ChannelSet>();
            LimitAdaptiveAlgoritmSet = new ObservableCollection<EnkmV2ChannelSet>();
            PeriodicAlgoritmSet = new ObservableCollection<EnkmV2ChannelSet>();
            BackgroundAlgoritmSet = new ObservableCollection<EnkmV2ChannelSet>();
            Command100AlgoritmSet = new ObservableCollection<EnkmV2ChannelSet>();
            Command101AlgoritmSet = new ObservableCollection<EnkmV2ChannelSet>();

            Command100SetsAlgoritm = new ObservableCollection<EnkmV2ChannelAlgoritmGroup>();
            Command101SetsAlgoritm = new ObservableCollection<EnkmV2ChannelAlgoritmGroup>();

            // Init runs after every collection exists, and InitChannels runs after it.
            // InitChannels fills the collections from _viewModel.Channels.
            Init();
            
            if (withInitChannel) InitChannels();
        }
        
        /// <summary>
        /// Resets the name, the type (to Ts) and the algorithm defaults. It does not touch the
        /// channel sets.
        /// </summary>
        public void Init()
        {
            Name = Localization.NewGroup;

            // Going through the Type setter clears this group from any device parameters when the
            // type differs, and raises all flag notifications.
            Type = EnkmV2Features.GetGroupType(EnkmV2GroupType.Ts);

            AdaptiveAlgoritm.DeltaAbsolutString = "1"; 
            AdaptiveAlgoritm.DeltaRelative = 1;            
            AdaptiveAlgoritm.UpperBound = 65535;
            AdaptiveAlgoritm.LowerBound = 0;

            PeriodicAlgoritm.TimeTransmit = 1;
            
            PeriodicAlgoritm.TimeShift = 0;

            KadrTypes.Update();
        }

        private void SetDefaultSettings()
        {
           
        }

        /// <summary>
        /// For each device, sets Group to null on every parameter that refers to this exact
        /// instance (reference comparison). It does nothing while Devices is null.
        /// </summary>
        public void ClearGroupFromUse()
        {
            if (_viewModel.Devices == null)
                return;

            foreach (EnkmV2Device device in _viewModel.Devices.ListDevices)
            {
                device.Parameters.Where(p => p.Group == this)
                                 .ForEach(p => p.Group = null);
            }
        }


        private void CopyChannelsSettings(EnkmV2Group group)
        { 
        }

        /// <summary>
        /// Copies the type, sign, frame settings and algorithm parameters from another group. The
        /// name and the per-channel sets stay as they are. Type goes first, so its notifications
        /// and the detaching of device parameters happen before the other values are copied.
        /// </summary>
        public void Copy(EnkmV2Group group)
        {
            Type = group.Type;
            Sign = group.Sign;

            KadrTypes.Copy(group.KadrTypes);

            AdaptiveAlgoritm.Copy(group.AdaptiveAlgoritm);

            PeriodicAlgoritm.Copy(group.PeriodicAlgoritm);
        }

        public void CopyChannelSettings(EnkmV2Channel newChannel, EnkmV2Channel channel)
        {
        }

        /// <summary>
        /// Adds one EnkmV2ChannelSet for the channel to each flat algorithm set. Each set gets its
        /// own freshly built list of algorithm short descriptions.
        /// </summary>
        public void AddChannel(EnkmV2Channel channel)
        {
             AbsoluteAdaptiveAlgoritmSet.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            RelativeAdaptiveAlgoritmSet.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            LimitAdaptiveAlgoritmSet.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            PeriodicAlgoritmSet.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            BackgroundAlgoritmSet.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));

            Command100AlgoritmSet.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            Command101AlgoritmSet.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));

            // On the first call the 17 command 100 sub-groups are created as needed. After that
            // each call appends one set per channel to every sub-group, so each sub-group holds
            // one entry per channel, in channel order.
            for (int i = 0; i < 17; i++)
            {
                if (i >= Command100SetsAlgoritm.Count)
                {
                    Command100SetsAlgoritm.Add(new EnkmV2ChannelAlgoritmGroup());
                }
                Command100SetsAlgoritm[i].ListSetAlgoritm.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            }

            // Does the same as the loop above for the 5 command 101 sub-groups.
            for (int i = 0; i < 5; i++)
            {
                if (i >= Command101SetsAlgoritm.Count)
                {
                    Command101SetsAlgoritm.Add(new EnkmV2ChannelAlgoritmGroup());
                }
                Command101SetsAlgoritm[i].ListSetAlgoritm.Add(new EnkmV2ChannelSet(channel, EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            }
        }

        /// <summary>
        /// Removes the first set belonging to this channel from each list. The channel must have
        /// been added already, because First throws when no set matches.
        /// </summary>
        public void RemoveChannel(EnkmV2Channel channel)
        {
            AbsoluteAdaptiveAlgoritmSet.Remove(AbsoluteAdaptiveAlgoritmSet.Where(a => a.Channel == channel).ToList()?.First());
            RelativeAdaptiveAlgoritmSet.Remove(RelativeAdaptiveAlgoritmSet.Where(a => a.Channel == channel).ToList()?.First());
            LimitAdaptiveAlgoritmSet.Remove(LimitAdaptiveAlgoritmSet.Where(a => a.Channel == channel).ToList()?.First());
            PeriodicAlgoritmSet.Remove(PeriodicAlgoritmSet.Where(a => a.Channel == channel).ToList()?.First());
            BackgroundAlgoritmSet.Remove(BackgroundAlgoritmSet.Where(a => a.Channel == channel).ToList()?.First());

            // The Count check skips sub-groups that were never created, for example when no
            // channel has been added yet.
            for (int i = 0; i < 17; i++)
            {
                if (i < Command100SetsAlgoritm.Count)
                {
                    Command100SetsAlgoritm[i].ListSetAlgoritm.Remove(Command100SetsAlgoritm[i].ListSetAlgoritm.Where(a => a.Channel == channel).ToList()?.First());
                }
            }

            for (int i = 0; i < 5; i++)
            {
                if (i < Command101SetsAlgoritm.Count)
                {
                    Command101SetsAlgoritm[i].ListSetAlgoritm.Remove(Command101SetsAlgoritm[i].ListSetAlgoritm.Where(a => a.Channel == channel).ToList()?.First());
                }
            }
        }

        /// <summary>
        /// Rebuilds the channel sets from _viewModel.Channels. The command sub-group objects are
        /// kept and only their lists are emptied, so the sub-group counts and the indices used by
        /// AlgoritmsSet stay valid.
        /// </summary>
        public void InitChannels()
        {
            AbsoluteAdaptiveAlgoritmSet.Clear();
            RelativeAdaptiveAlgoritmSet.Clear();
            LimitAdaptiveAlgoritmSet.Clear();
            PeriodicAlgoritmSet.Clear();
            BackgroundAlgoritmSet.Clear();

            for (int i = 0; i < 17; i++)
            {
                if (i < Command100SetsAlgoritm.Count)
                {
                    Command100SetsAlgoritm[i].ListSetAlgoritm.Clear();
                }
            }

            for (int i = 0; i < 5; i++)
            {
                if (i < Command101SetsAlgoritm.Count)
                {
                    Command101SetsAlgoritm[i].ListSetAlgoritm.Clear();
                }
            }

            // With no channel list in the view model, the sets stay empty after the clear.
            if (_viewModel.Channels != null)
            {
                foreach (var c in _viewModel.Channels?.ListChannels)
                {
                    AddChannel(c);
                }
            }
        }
    }
}

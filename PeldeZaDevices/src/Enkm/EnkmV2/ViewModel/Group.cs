/*
 * Holds one group of the EnkmV2 view model: its name, type, sign flag, KadrTypes settings,
 * adaptive and periodic algorithm settings, and per-channel setpoint collections, plus the
 * availability flags that bindings read. Assigning Type drives the rest. It detaches device
 * parameters from the group, raises notifications for the type-dependent flags, refreshes
 * KadrTypes and asks the owner's Devices to rebuild their group list. AddChannel and RemoveChannel
 * add and remove channels, and InitChannels rebuilds them all from the owner's channel list.
 * AlgoritmsSet and SetsAlgoritm choose a collection from the owner's current algorithm selection.
 * Call UpdateAlgoritmsSet or UpdateSetsAlgoritm after that selection changes.
 */
using System;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using EnsCommon;
    using Extensions;
    using Model;

    /// <summary>
    /// Members reach the owner through _viewModel without a null check, starting with the Type
    /// setter that Init calls from the constructor, so a group needs a non-null owner. The owner's
    /// Devices and Channels may be null and are checked where used.
    /// </summary>
    public class Group : NotifyPropertyChanged
    {
        /// <summary>
        /// Владелец
        /// </summary>
        internal EnkmV2ViewModel _viewModel;

        private string _name;

        /// <summary>
        /// Наименование группы
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // Names longer than 32 characters keep only their first 32: a 40-character name
                // loses its last 8. A null value throws, because Length is read before any check.
                _name = value.Length > 32 ? value.Remove(32) : value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Признак группы телесигнализация
        /// </summary>
        public bool IsSimpleGroup
        {
            // If Type is null, the null-conditional comparison yields false, so the group is then
            // neither simple nor adaptive.
            get { return Type?.EnumIndex == (byte)GroupTypeEnum.Ts; }
        }

        public bool IsAdaptiveGroup
        {
            get
            {
                // Step position, measured and integrated values count as adaptive; Ts does not, so
                // all adaptive-only settings are hidden for a simple group.
                return Type?.EnumIndex == ((byte)GroupTypeEnum.DiscreteInformation) ||
                       Type?.EnumIndex == ((byte)GroupTypeEnum.IntegrSumm) ||
                       Type?.EnumIndex == ((byte)GroupTypeEnum.ScalableSumm);
            }
        }

        /// <summary>
        /// Признак группы импульсный вход
        /// </summary>
        public bool IsSecondAdaptiveGroup
        {
            // True only for IntegrSumm. That type already satisfies IsAdaptiveGroup, so the result
            // equals the type comparison alone.
            get { return IsAdaptiveGroup && Type?.EnumIndex == (byte)GroupTypeEnum.IntegrSumm; }
        }

        public bool IsThirdAdaptiveGroup
        {
            // True only for ScalableSumm, by the same reasoning as IsSecondAdaptiveGroup.
            get { return IsAdaptiveGroup && Type?.EnumIndex == (byte)GroupTypeEnum.ScalableSumm; }
        }

        public bool IsNotSupportAlgoritm
        {
            get { return false; }
        }

        /// <summary>
        /// Доступны настройки алгоритма абсолютный адаптивный
        /// </summary>
        public bool AdaptiveAbsoluteAlgoritmAvailable
        {
            // Unlike the other availability flags, this one ignores Type, so absolute adaptive
            // settings are offered even for a Ts group, while the delta field below is not.
            get { return true; }
        }

        /// <summary>
        /// Доступны настройки алгоритма абсолютный адаптивный
        /// </summary>
        public bool AdaptiveAbsoluteAlgoritmDeltaAvailable
        {
            get { return IsAdaptiveGroup; }
        }

        /// <summary>
        /// Доступны настройки алгоритма относительный адаптивный
        /// </summary>
        public bool AdaptiveRelativeAlgoritmAvailable
        {
            get { return IsAdaptiveGroup; }
        }

        /// <summary>
        /// Доступны настройки алгоритма предельный адаптивный
        /// </summary>
        public bool AdaptiveLimitAlgoritmAvailable
        {
            get { return IsAdaptiveGroup; }
        }

        /// <summary>
        /// Доступны настройки алгоритма периодического
        /// </summary>
        public bool PeriodicSettingsAvailable
        {
            get { return IsAdaptiveGroup; }
        }

        /// <summary>
        /// The two command flags are complementary. IntegrSumm groups offer only the second command
        /// set, and every other type, including a null Type, offers only the first.
        /// </summary>
        public bool Command100Available => !IsSecondAdaptiveGroup;

        public bool Command101Available => IsSecondAdaptiveGroup;


        /// <summary>
        /// Описание свойства Знаковое число
        /// </summary>
        public string SignDescription
        {
            get { return Localization.Sign; }
        }

        /// <summary>
        /// Описание всплывающей подсказки свойства Знаковое число
        /// </summary>
        public string SignToolTip
        {
            get { return Localization.SignedNumber; }
        }

        /// <summary>
        /// Доступно Знаковое число
        /// </summary>
        public bool SignAvailable
        {
            get { return IsAdaptiveGroup; }
        }

        private bool _sign;

        /// <summary>
        /// Знаковое число
        /// </summary>
        public bool Sign
        {
            get { return _sign; }
            set
            {
                _sign = value;
                OnPropertyChanged("Sign");
            }
        }


        /// <summary>
        /// Описание свойства Тип
        /// </summary>
        public string TypeDescription
        {
            get { return Localization.Type; }
        }

        /// <summary>
        /// Описание всплывающей подсказки свойства Тип
        /// </summary>
        public string TypeToolTip
        {
            get { return Localization.GroupType; }
        }

        /// <summary>
        /// Список типов
        /// </summary>
        public List<EnumDescriptor> Types
        {
            get { return EnkmV2Features.GetListGroupTypes(); }
        }

        private EnumDescriptor _type;

        /// <summary>
        /// Тип канала
        /// </summary>
        public EnumDescriptor Type
        {
            get { return _type; }
            set
            {
                // Only a real change detaches device parameters, but UpdateType runs on every
                // assignment. Re-assigning the same value still raises notifications and refreshes
                // the dependent lists.
                if (_type != value)
                    ClearGroupFromUse();
                _type = value;
                UpdateType();
            }
        }

        /// <summary>
        /// Runs after _type is stored, so the notifications and UpdateGroupSettings observe the new
        /// type. Type is notified here and again in UpdateGroupSettings.
        /// </summary>
        private void UpdateType()
        {
            SetDefaultSettings();
            OnPropertyChanged("Type");
            OnPropertyChanged("IsSimpleGroup");
            OnPropertyChanged("IsAdaptiveGroup");
            OnPropertyChanged("IsSecondAdaptiveGroup");
            OnPropertyChanged("IsThirdAdaptiveGroup");
            UpdateGroupSettings();
        }

        /// <summary>
        /// Must exist before Type is first set, because UpdateGroupSettings calls KadrTypes.Update;
        /// the constructor creates it before calling Init.
        /// </summary>
        public KadrTypesSettings KadrTypes { get; set; }

        /// <summary>
        /// Настройки алгоритма адаптивного
        /// </summary>
        public AlgoritmAdaptiveSettings AdaptiveAlgoritm { get; set; }

        /// <summary>
        /// Настройки алгоритма периодического
        /// </summary>
        public AlgoritmPeriodicSettings PeriodicAlgoritm { get; set; }

        /// <summary>
        /// Настройки уставок абсолютный адаптивного
        /// </summary>
        public ObservableCollection<ChannelSet> AbsoluteAdaptiveAlgoritmSet { get; set; }

        /// <summary>
        /// Настройки уставок 
        /// </summary>
        public ObservableCollection<ChannelSet> RelativeAdaptiveAlgoritmSet { get; set; }

        /// <summary>
        /// Настройки уставок 
        /// </summary>
        public ObservableCollection<ChannelSet> LimitAdaptiveAlgoritmSet { get; set; }

        /// <summary>
        /// Настройки уставок постоянного периода
        /// </summary>
        public ObservableCollection<ChannelSet> PeriodicAlgoritmSet { get; set; }
        /// <summary>
        /// Настройки уставок фонового
        /// </summary>
        public ObservableCollection<ChannelSet> BackgroundAlgoritmSet { get; set; }
        /// <summary>
        /// Настройки уставок 1-ой группы команд управления
        /// </summary>
        public ObservableCollection<ChannelSet> Command100AlgoritmSet { get; set; }

        /// <summary>
        /// Настройки уставок 2-ой группы команд управления
        /// </summary>
        public ObservableCollection<ChannelSet> Command101AlgoritmSet { get; set; }

        /// <summary>
        /// Настройки уставок описания алгоритмов 1-ой группы команд управления
        /// </summary>
        public ObservableCollection<ChannelAlgoritmGroup> Command100SetsAlgoritm { get; set; }

        /// <summary>
        /// Настройки уставок описания алгоритмов 2-ой группы команд управления
        /// </summary>
        public ObservableCollection<ChannelAlgoritmGroup> Command101SetsAlgoritm { get; set; }


        /// <summary>
        /// Коллекция установок текущего алгоритма
        /// </summary>
        public ObservableCollection<ChannelSet> AlgoritmsSet
        {
            get
            {
                // Each branch reads the owner's CurrentAlgoritm afresh. An algorithm not listed
                // falls back to the absolute adaptive set. The flat Command100AlgoritmSet and
                // Command101AlgoritmSet are never returned here; the command cases use the
                // per-group lists instead.
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.AbsoluteAdaptive)
                    return AbsoluteAdaptiveAlgoritmSet;
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.RelativeAdaptive)
                    return RelativeAdaptiveAlgoritmSet;
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.LimitAdaptive)
                    return LimitAdaptiveAlgoritmSet;
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Periodic)
                    return PeriodicAlgoritmSet;
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Background)
                    return BackgroundAlgoritmSet;
                // EnumIndex of the selected command group must be below
                // Command100SetsAlgoritm.Count, which is 17 once any channel was added and 0
                // before that. Otherwise the indexer throws.
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Command100)
                    return Command100SetsAlgoritm[_viewModel.Groups.CurrentAlgoritm100Group.EnumIndex].ListSetAlgoritm;
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Command101)
                    return Command101SetsAlgoritm[_viewModel.Groups.CurrentAlgoritm101Group.EnumIndex].ListSetAlgoritm;
                return AbsoluteAdaptiveAlgoritmSet;
            }
        }

        /// <summary>
        /// Обновление список установок для текущего алгоритма
        /// </summary>
        public void UpdateAlgoritmsSet()
        {
            // AlgoritmsSet is computed on each read, so bindings pick up a new algorithm or
            // command-group selection only after this notification.
            OnPropertyChanged("AlgoritmsSet");
        }

        /// <summary>
        /// Коллекция групп установок алгоритмов 
        /// </summary>
        public ObservableCollection<ChannelAlgoritmGroup> SetsAlgoritm
        {
            get
            {
                // Only the two command algorithms have grouped setpoints. Every other selection
                // returns the Command100 groups as a default.
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Command100)
                    return Command100SetsAlgoritm;
                if (_viewModel.Groups.CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Command101)
                    return Command101SetsAlgoritm;
                return Command100SetsAlgoritm;
            }
        }

        /// <summary>
        /// Обновление коллекции групп установок алгоритмов 
        /// </summary>
        public void UpdateSetsAlgoritm()
        {
            OnPropertyChanged("SetsAlgoritm");
        }

        /// <summary>
        /// Установка настроек в зависимости от типа
        /// </summary>
        public void UpdateGroupSettings()
        {
            OnPropertyChanged("Type");
            OnPropertyChanged("SignAvailable");
            OnPropertyChanged("AdaptiveAbsoluteAlgoritmAvailable");
            OnPropertyChanged("AdaptiveAbsoluteAlgoritmDeltaAvailable");
            OnPropertyChanged("AdaptiveRelativeAlgoritmAvailable");
            OnPropertyChanged("AdaptiveLimitAlgoritmAvailable");
            OnPropertyChanged("PeriodicSettingsAvailable");
            OnPropertyChanged("Command100Available");
            OnPropertyChanged("Command101Available");
            // Runs after the flags are notified, so KadrTypes sees the group's current type.
            KadrTypes.Update();
            // Skipped while the owner has no Devices, as happens when groups are created before
            // devices exist.
            _viewModel.Devices?.UpdateGroupList();
        }

        /// <summary>
        /// Order matters: KadrTypes and the settings objects must exist before Init sets Type, and
        /// the collections must exist before InitChannels fills them. With withInitChannel false,
        /// every channel collection starts empty.
        /// </summary>
        public Group(EnkmV2ViewModel viewModel, bool withInitChannel)
        {
            _viewModel = viewModel;

            KadrTypes = new KadrTypesSettings(this);
            AdaptiveAlgoritm = new AlgoritmAdaptiveSettings();
            PeriodicAlgoritm = new AlgoritmPeriodicSettings();

            AbsoluteAdaptiveAlgoritmSet = new ObservableCollection<ChannelSet>();
            RelativeAdaptiveAlgoritmSet = new ObservableCollection<ChannelSet>();
            LimitAdaptiveAlgoritmSet = new ObservableCollection<ChannelSet>();
            PeriodicAlgoritmSet = new ObservableCollection<ChannelSet>();
            BackgroundAlgoritmSet = new ObservableCollection<ChannelSet>();
            Command100AlgoritmSet = new ObservableCollection<ChannelSet>();
            Command101AlgoritmSet = new ObservableCollection<ChannelSet>();

            Command100SetsAlgoritm = new ObservableCollection<ChannelAlgoritmGroup>();
            Command101SetsAlgoritm = new ObservableCollection<ChannelAlgoritmGroup>();

            Init();
            if (withInitChannel)
                InitChannels();
        }

        public void Init()
        {
            Name = Localization.NewGroup;
            // During construction _type is still null, so this assignment counts as a change and
            // runs ClearGroupFromUse, which returns at once while the owner has no Devices.
            Type = EnkmV2Features.GetGroupType(GroupTypeEnum.Ts);
            // Default thresholds: an absolute delta of "1", a relative delta of 1, and bounds from
            // 0 to 65535. These are set after Type, so UpdateType cannot overwrite them.
            AdaptiveAlgoritm.DeltaAbsolutString = "1";
            AdaptiveAlgoritm.DeltaRelative = 1;
            AdaptiveAlgoritm.UpperBound = 65535;
            AdaptiveAlgoritm.LowerBound = 0;
            PeriodicAlgoritm.TimeTransmit = 1; // время передачи, с
            PeriodicAlgoritm.TimeShift = 0; // сдвиг времени сцепки
            // Called again after the defaults, so KadrTypes reflects the finished initial state,
            // not just the Type change.
            KadrTypes.Update();
        }

        /// <summary>
        /// Установить настройки по умолчанию
        /// </summary>
        private void SetDefaultSettings()
        {
        }

        /// <summary>
        /// Очистка группы от использования канализации
        /// </summary>
        public void ClearGroupFromUse()
        {
            // With no device list there are no parameters that could point at this group.
            if (_viewModel.Devices == null)
                return;
            foreach (var dev in _viewModel.Devices.ListDevices)
            {
                // Every parameter on every device that refers to this group gets its Group set to
                // null, so a group whose type changed is never left bound to parameters chosen
                // under the old type.
                dev.Parameters.Where(p => p.Group == this).ForEach(p => p.Group = null);
            }
        }

        /// <summary>
        /// Заполняет группу из другой группы
        /// </summary>
        /// <param name="group"></param>
        private void CopyChannelsSettings(Group group)
        {
        }

        /// <summary>
        /// Name and the per-channel setpoint collections are not copied. Type goes through its
        /// setter, so if the types differ this group's device parameters are detached and the flags
        /// renotified before Sign and the settings are taken over.
        /// </summary>
        public void Copy(Group group)
        {
            Type = group.Type;
            Sign = group.Sign;

            KadrTypes.Copy(group.KadrTypes);
            AdaptiveAlgoritm.Copy(group.AdaptiveAlgoritm);
            PeriodicAlgoritm.Copy(group.PeriodicAlgoritm);
        }

        public void CopyChannelSettings(Channel newChannel, Channel channel)
        {
        }


        public void AddChannel(Channel channel)
        {
            // Each of the seven flat collections gets its own ChannelSet for the channel, and each
            // ChannelSet gets its own freshly built list of short algorithm-set descriptions, so
            // editing one entry does not touch another.
            AbsoluteAdaptiveAlgoritmSet.Add(new ChannelSet(channel,
                EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            RelativeAdaptiveAlgoritmSet.Add(new ChannelSet(channel,
                EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            LimitAdaptiveAlgoritmSet.Add(new ChannelSet(channel,
                EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            PeriodicAlgoritmSet.Add(new ChannelSet(channel,
                EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            BackgroundAlgoritmSet.Add(new ChannelSet(channel,
                EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            Command100AlgoritmSet.Add(new ChannelSet(channel,
                EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            Command101AlgoritmSet.Add(new ChannelSet(channel,
                EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));

            // Command groups are created on demand. The first channel grows Command100SetsAlgoritm
            // from 0 to 17 groups and Command101SetsAlgoritm from 0 to 5, each holding one
            // ChannelSet. Each later channel adds one ChannelSet to every existing group.
            const int command101SetsCount = 17;
            const int command102SetsCount = 5;
            for (int i = 0; i < command101SetsCount; i++)
            {
                if (i >= Command100SetsAlgoritm.Count) Command100SetsAlgoritm.Add(new ChannelAlgoritmGroup());
                Command100SetsAlgoritm[i].ListSetAlgoritm.Add(new ChannelSet(channel,
                    EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            }

            for (int i = 0; i < command102SetsCount; i++)
            {
                if (i >= Command101SetsAlgoritm.Count) Command101SetsAlgoritm.Add(new ChannelAlgoritmGroup());
                Command101SetsAlgoritm[i].ListSetAlgoritm.Add(new ChannelSet(channel,
                    EnkmV2Features.GetListAlgoritmSets().Select(a => a.ShortDescription).ToList()));
            }
        }

        /// <summary>
        /// Удалить канал из всех коллекций
        /// </summary>
        /// <param name="channel"></param>
        public void RemoveChannel(Channel channel)
        {
            // Only the first entry for the channel is removed. If none matches, FirstOrDefault
            // yields null and Remove returns false without changing the collection. The flat
            // Command100AlgoritmSet and Command101AlgoritmSet are left as they are.
            AbsoluteAdaptiveAlgoritmSet.Remove(AbsoluteAdaptiveAlgoritmSet.Where(a => a.Channel == channel).ToList()
                ?.FirstOrDefault());
            RelativeAdaptiveAlgoritmSet.Remove(RelativeAdaptiveAlgoritmSet.Where(a => a.Channel == channel).ToList()
                ?.FirstOrDefault());
            LimitAdaptiveAlgoritmSet.Remove(LimitAdaptiveAlgoritmSet.Where(a => a.Channel == channel).ToList()
                ?.FirstOrDefault());
            PeriodicAlgoritmSet.Remove(PeriodicAlgoritmSet.Where(a => a.Channel == channel).ToList()?.FirstOrDefault());
            BackgroundAlgoritmSet.Remove(BackgroundAlgoritmSet.Where(a => a.Channel == channel).ToList()
                ?.FirstOrDefault());
            const int command101SetsCount = 17;
            const int command102SetsCount = 5;
            for (int i = 0; i < command101SetsCount; i++)
            {
                // The bound check covers a group with no channels yet, where the command groups
                // have not been created.
                if (i < Command100SetsAlgoritm.Count)
                    Command100SetsAlgoritm[i].ListSetAlgoritm.Remove(Command100SetsAlgoritm[i].ListSetAlgoritm
                        .Where(a => a.Channel == channel).ToList()?.FirstOrDefault());
            }

            for (int i = 0; i < command102SetsCount; i++)
            {
                if (i < Command101SetsAlgoritm.Count)
                    Command101SetsAlgoritm[i].ListSetAlgoritm.Remove(Command101SetsAlgoritm[i].ListSetAlgoritm
                        .Where(a => a.Channel == channel).ToList()?.FirstOrDefault());
            }
        }

        public void InitChannels()
        {
            // The command groups themselves are kept and only emptied, so an EnumIndex selected in
            // the owner stays valid across a rebuild.
            AbsoluteAdaptiveAlgoritmSet.Clear();
            RelativeAdaptiveAlgoritmSet.Clear();
            LimitAdaptiveAlgoritmSet.Clear();
            PeriodicAlgoritmSet.Clear();
            BackgroundAlgoritmSet.Clear();
            const int command101SetsCount = 17;
            const int command102SetsCount = 5;
            for (int i = 0; i < command101SetsCount; i++)
            {
                if (i < Command100SetsAlgoritm.Count)
                    Command100SetsAlgoritm[i].ListSetAlgoritm.Clear();
            }

            for (int i = 0; i < command102SetsCount; i++)
            {
                if (i < Command101SetsAlgoritm.Count)
                    Command101SetsAlgoritm[i].ListSetAlgoritm.Clear();
            }

            // Channels are added in the owner's list order. If the owner has no Channels, the
            // collections stay empty after being cleared.
            if (_viewModel.Channels != null)
                foreach (var channel in _viewModel.Channels?.ListChannels)
                {
                    AddChannel(channel);
                }
        }
    }
}

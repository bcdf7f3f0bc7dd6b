using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The groups of the configuration (the last one is the group of the TS of polling) and what
    /// the group tables show now: the algorithm, its set and the frame type table.
    /// </summary>
    public class GroupsSettings : NotifyPropertyChanged
    {
        private readonly EnmuViewModel _viewModel;

        public GroupsSettings(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            Groups = new ObservableCollection<Group>();
            Algoritms = new ObservableCollection<GroupsAlgoritm>
            {
                new GroupsAlgoritm(Localization.SporadicAlgorithm, GroupsTypeAlgoritms.Adaptive),
                new GroupsAlgoritm(Localization.PeriodicAlgorithm, GroupsTypeAlgoritms.Periodic),
                new GroupsAlgoritm(Localization.BackgroundScan, GroupsTypeAlgoritms.Background),
                new GroupsAlgoritm(Localization.Command100, GroupsTypeAlgoritms.Command100),
                new GroupsAlgoritm(Localization.Command101, GroupsTypeAlgoritms.Command101)
            };
            _currentAlgoritm = Algoritms.First();
        }

        public ObservableCollection<Group> Groups { get; set; }

        public ObservableCollection<GroupsAlgoritm> Algoritms { get; set; }

        private GroupsAlgoritm _currentAlgoritm;
        public GroupsAlgoritm CurrentAlgoritm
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
            set { _currentAdaptiveAlgoritmSet = value; OnPropertyChanged(nameof(CurrentAdaptiveAlgoritmSet)); UpdateGroups(); }
        }

        private int _currentPeriodicAlgoritmSet;
        public int CurrentPeriodicAlgoritmSet
        {
            get { return _currentPeriodicAlgoritmSet; }
            set { _currentPeriodicAlgoritmSet = value; OnPropertyChanged(nameof(CurrentPeriodicAlgoritmSet)); UpdateGroups(); }
        }

        private int _currentKadrTypeSet;
        public int CurrentKadrTypeSet
        {
            get { return _currentKadrTypeSet; }
            set { _currentKadrTypeSet = value; OnPropertyChanged(nameof(CurrentKadrTypeSet)); UpdateGroups(); }
        }

        private void UpdateGroups()
        {
            foreach (var group in Groups)
                group.UpdateAlgoritmsSet();
        }

        public void UpdateVersion()
        {
            foreach (var group in Groups)
                group.UpdateChannels();
        }
    }
}

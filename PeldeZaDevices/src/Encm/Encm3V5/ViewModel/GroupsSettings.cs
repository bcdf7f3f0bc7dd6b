using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// The groups of the device (the state-signal group last) and which algorithm and set the
    /// groups view shows.
    /// </summary>
    public class GroupsSettings : NotifyPropertyChanged
    {
        protected Encm3V5ViewModel _viewModel;

        public GroupsSettings(Encm3V5ViewModel viewModel)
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
                UpdateGroupsCurrentSettings();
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
                UpdateGroupsCurrentSettings();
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
                UpdateGroupsCurrentSettings();
            }
        }

        private void UpdateGroupsCurrentSettings()
        {
            foreach (var group in Groups)
            {
                group.UpdateCurrentSettings();
            }
        }

        /// <summary>
        /// Каждой группе - наборы для всех каналов
        /// </summary>
        public void UpdateChannels()
        {
            foreach (var group in Groups)
            {
                group.UpdateChannels();
            }
        }

        public void UpdateVersion()
        {
            foreach (var group in Groups)
            {
                group.UpdateVersion();
            }
        }
    }
}

/*
 * Manages the groups of the device being configured and which grouping algorithm applies to them.
 * A current algorithm is picked from Algoritms, and for the Command100 or Command101 algorithm a
 * further sub-choice is shown. Changing either choice tells every group to refresh through
 * UpdateAlgoritmsSet and refreshes all selection bindings. Add, copy and remove commands, also
 * offered through ContextMenuItems, never add past 62 groups nor remove the last one, and
 * afterwards push the group set to every device of the parent view model. Channel lists are read
 * through from the parent, and channel additions or removals are forwarded to every group.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class GroupsSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Parent view model, the source of the devices, channels and channel naming that this
        /// class reads and updates.
        /// </summary>
        private EnkmV2ViewModel _viewModel;
        private EnkmV2GroupsAlgoritm _currentAlgoritm;
        /// <summary>
        /// Stored sub-choices for the two command algorithms. They stay null until set or first
        /// read, when the getters fill them with the first entry of their list.
        /// </summary>
        private EnumDescriptor _currentAlgoritm100Group;
        private EnumDescriptor _currentAlgoritm101Group;

        public ObservableCollection<EnkmV2GroupsAlgoritm> Algoritms { get; set; }
        public EnkmV2GroupsAlgoritm CurrentAlgoritm
        {
            get
            {
                // With nothing chosen, the first algorithm is returned. First throws if Algoritms
                // is still empty, so the list must be filled before this is read.
                if (_currentAlgoritm is null)
                    return Algoritms.First();
                return _currentAlgoritm;
            }
            set
            {
                _currentAlgoritm = value;
                CurrentAlgoritmChanged();
            }
        }

        public Visibility CurrentAlgoritm100GroupsVisibility
        {
            get
            {
                // Visible only for Command100, so at most one of the two group pickers is shown at
                // a time.
                if(CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Command100)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }
        public Visibility CurrentAlgoritm101GroupsVisibility
        {
            get
            {
                if (CurrentAlgoritm.Algoritm == GroupsTypeAlgoritmsEnum.Command101)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public List<EnumDescriptor> Algoritm100Groups
        {
            get
            {
                // Asks EnkmV2Features on every read rather than caching the list.
                return EnkmV2Features.GetListAlgoritmCommand100Groups();
            }
        }
        public List<EnumDescriptor> Algoritm101Groups
        {
            get
            {
                return EnkmV2Features.GetListAlgoritmCommand101Groups();
            }
        }
        public EnumDescriptor CurrentAlgoritm100Group
        {
            get
            {
                // An unset choice defaults to the first descriptor. A stored descriptor that
                // IndexOf cannot find in the current list makes the getter return the first entry,
                // while the field keeps its stored value.
                _currentAlgoritm100Group = _currentAlgoritm100Group ?? Algoritm100Groups.First();
                if (Algoritm100Groups.IndexOf(_currentAlgoritm100Group) >= 0)
                    return _currentAlgoritm100Group;
                return Algoritm100Groups.First();
            }
            set
            {
                _currentAlgoritm100Group = value;
                CurrentAlgoritmGroupsChanged();
            }
        }
        public EnumDescriptor CurrentAlgoritm101Group
        {
            get
            {
                // Same defaulting and lookup as the Command100 choice.
                _currentAlgoritm101Group = _currentAlgoritm101Group ?? Algoritm101Groups.First();
                if (Algoritm101Groups.IndexOf(_currentAlgoritm101Group) >= 0)
                    return _currentAlgoritm101Group;
                return Algoritm101Groups.First();
            }
            set
            {
                _currentAlgoritm101Group = value;
                CurrentAlgoritmGroupsChanged();
            }
        }

        public void CurrentAlgoritmChanged()
        {
            // Groups refresh their algorithm sets before the notifications. All seven names are
            // raised because the algorithm decides which picker is visible and what each one
            // shows.
            ListGroups?.ForEach(g => { g.UpdateAlgoritmsSet(); });
            OnPropertyChanged("CurrentAlgoritm");
            OnPropertyChanged("Algoritm100Groups");
            OnPropertyChanged("CurrentAlgoritm100Group");
            OnPropertyChanged("CurrentAlgoritm100GroupsVisibility");
            OnPropertyChanged("Algoritm101Groups");
            OnPropertyChanged("CurrentAlgoritm101Group");
            OnPropertyChanged("CurrentAlgoritm101GroupsVisibility");
        }
        public void CurrentAlgoritmGroupsChanged()
        {
            // Runs the same group refresh and notifications as CurrentAlgoritmChanged, here after
            // a sub-choice changes.
            ListGroups.ForEach(g => { g.UpdateAlgoritmsSet(); });
            OnPropertyChanged("CurrentAlgoritm");
            OnPropertyChanged("Algoritm100Groups");
            OnPropertyChanged("CurrentAlgoritm100Group");
            OnPropertyChanged("CurrentAlgoritm100GroupsVisibility");
            OnPropertyChanged("Algoritm101Groups");
            OnPropertyChanged("CurrentAlgoritm101Group");
            OnPropertyChanged("CurrentAlgoritm101GroupsVisibility");
        }
        
        /// <summary>
        /// Read through to the parent's collection on each access.
        /// </summary>
        public ObservableCollection<Channel> ListChannels { get => _viewModel.Channels.ListChannels; }
        public ObservableCollection<Group> ListGroups { get; set; }
        public ObservableCollection<string> ListChannelName { get => _viewModel.ChannelsAdressing.ListChannelName; }
        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }

        private void AddGroup(Group group)
        {
            ListGroups.Add(group);
        }

        public DelegateCommand AddGroupCommand { get; set; }
        private bool CanAddGroup()
        {
            // Caps the group count at 62 for both adding and copying: with 61 groups one more may
            // be added, with 62 none.
            return ListGroups.Count < 62;
        }
        private void AddNewGroupFunction()
        {
            // The new group is built against the parent view model, then added and pushed to the
            // devices.
            Group group = new Group(_viewModel, true);
            AddGroup(group);
            UpdateGroupsOnDevices();
            // The count has changed, so both commands re-check: reaching 62 disables adding, and
            // going from 1 to 2 enables removal.
            AddGroupCommand.RaiseCanExecuteChanged();
            RemoveGroupCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand RemoveGroupCommand { get; set; }
        private bool CanRemoveCurrentGroup()
        {
            // Keeps at least one group.
            return ListGroups.Count > 1;
        }
        private void RemoveCurrentGroupFunction()
        {
            // The command's sender holds the selected groups as a non-generic IList; with no
            // sender, nothing happens.
            System.Collections.IList items = (System.Collections.IList)RemoveGroupCommand.sender;
            if (items is null) return;
            // Copied with ToList so that removals from ListGroups do not change the sequence being
            // walked.
            var groupsForRemove = items.Cast<Group>().ToList();
            foreach (var g in groupsForRemove)
            {
                var index = ListGroups.IndexOf(g);
                if (index < 0) return;
                // Stops before removing the last group: with 3 groups all selected, two are
                // removed and one stays.
                if (ListGroups.Count <= 1) break;
                // Each group is cleared from use before it leaves the list.
                g.ClearGroupFromUse();
                ListGroups.Remove(g);
            }
            // Devices and their parameters refresh their groups first. UpdateParameters then
            // refreshes the devices again and the channel addressing.
            UpdateGroupsOnDevices();
            UpdateParameters();
            AddGroupCommand.RaiseCanExecuteChanged();
            RemoveGroupCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand CopyGroupCommand { get; set; }
        private void CopyCurrentGroupFunction()
        {
            System.Collections.IList items = (System.Collections.IList)CopyGroupCommand.sender;
            if (items is null) return;
            var groupsForCopy = items.Cast<Group>().ToList();
            foreach (var g in groupsForCopy)
            {
                // Copies stop at the cap: with 60 groups and 3 selected, two copies are made and
                // the third is skipped.
                if (ListGroups.Count < 62)
                {
                    Group group = new Group(_viewModel, true);
                    AddGroup(group);
                    // The new group is added first and then filled from the source group.
                    group.Copy(g);
                }
            }
            UpdateGroupsOnDevices();
            AddGroupCommand.RaiseCanExecuteChanged();
            CopyGroupCommand.RaiseCanExecuteChanged();
            RemoveGroupCommand.RaiseCanExecuteChanged();
        }

        public GroupsSettings(EnkmV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            Algoritms = new ObservableCollection<EnkmV2GroupsAlgoritm>();
            ListGroups = new ObservableCollection<Group>();
            // Copy shares CanAddGroup with add, since each copy also creates a group.
            AddGroupCommand = new DelegateCommand(a => { AddNewGroupFunction(); }, p => { return CanAddGroup(); });
            CopyGroupCommand = new DelegateCommand(a => { CopyCurrentGroupFunction(); }, p => { return CanAddGroup(); });
            RemoveGroupCommand = new DelegateCommand(a => { RemoveCurrentGroupFunction(); }, p => { return CanRemoveCurrentGroup(); });

            // Built after the commands because each menu item captures a command instance; the
            // entries are in the order add, copy, remove.
            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddGroupCommand));
            ContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyGroupCommand));
            ContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveGroupCommand));
        }

        public void UpdateVersion()
        {
        }

        public void AddChannel(Channel channel)
        {
            // Every current group receives the channel through its own AddChannel.
            foreach (Group group in ListGroups)
            {
                group.AddChannel(channel);
            }
        }
        public void RemoveChannel(Channel channel)
        {
            foreach (Group group in ListGroups)
            {
                group.RemoveChannel(channel);
            }
        }

        public void UpdateParameters()
        {
            // Re-groups every device, then asks the parent's channel addressing to update its
            // parameters.
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                device.UpdateGroups();
            }
            _viewModel.ChannelsAdressing.UpdateParameters();
        }
        public void UpdateGroupsOnDevices()
        {
            // Unlike UpdateParameters, this also refreshes the groups of every parameter of each
            // device and leaves channel addressing alone.
            foreach (Device device in _viewModel?.Devices?.ListDevices)
            {
                device.UpdateGroups();
                device.Parameters.ForEach(p => { p.UpdateGroups(); });
            }
        }
    }
}

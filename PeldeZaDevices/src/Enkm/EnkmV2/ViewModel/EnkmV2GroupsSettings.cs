/*
 * Manages the event-transfer algorithm, its command-100 or command-101 source grouping, and the
 * list of groups, which holds at most 62 and, through removal, never fewer than 1. Changing the
 * algorithm or grouping makes every group refresh its algorithm set and re-notifies all dependent
 * properties, including which grouping selector is visible. The Add, Copy and Remove commands act
 * on ListGroups and the selection passed as the command sender. Afterwards they refresh the groups
 * held by each device in the parent view model and re-evaluate whether the commands can run. The
 * channel methods forward each channel addition or removal to every group.
 */
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2GroupsSettings : NotifyPropertyChanged
    {
        #region Non-public members

        /// <summary>
        /// Текущий алгоритм передачи событий
        /// </summary>
        private EnkmV2GroupsAlgoritm _currentAlgoritm;
        /// <summary>
        /// Текущая группировка источнмков событий для передачи по команде 100
        /// </summary>
        private EnumDescriptor _currentAlgoritm100Group;
        /// <summary>
        /// Текущая группировка источнмков событий для передачи по команде 101
        /// </summary>
        private EnumDescriptor _currentAlgoritm101Group;

        #endregion

        /// <summary>
        /// Доступные алгоритмы передачи событий
        /// </summary>
        public ObservableCollection<EnkmV2GroupsAlgoritm> Algoritms { get; set; }
        /// <summary>
        /// Текущий алгоритм
        /// </summary>
        public EnkmV2GroupsAlgoritm CurrentAlgoritm
        {
            // Falls back to the first entry of Algoritms while nothing has been set. First throws
            // on an empty collection, and the constructor leaves Algoritms empty, so it must be
            // filled before this is read.
            get { return _currentAlgoritm ?? Algoritms.First(); }
            set
            {
                _currentAlgoritm = value;
                CurrentAlgoritmChanged();
            }
        }

        /// <summary>
        /// Visible only when the current algorithm is Command100. Together with the Command101
        /// property, at most one grouping selector is shown, and neither is shown for any other
        /// algorithm.
        /// </summary>
        public Visibility CurrentAlgoritm100GroupsVisibility
        {
            get
            {
                if (CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Command100)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility CurrentAlgoritm101GroupsVisibility
        {
            get
            {
                if (CurrentAlgoritm.Algoritm == EnkmV2GroupsTypeAlgoritms.Command101)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Доступные группировки источнмков событий для передачи по команде 100
        /// </summary>
        public List<EnumDescriptor> Algoritm100Groups { get { return EnkmV2Features.GetListAlgoritmCommand100Groups(); } }
        /// <summary>
        /// Доступные группировки источнмков событий для передачи по команде 101
        /// </summary>
        public List<EnumDescriptor> Algoritm101Groups { get { return EnkmV2Features.GetListAlgoritmCommand101Groups(); } }

        /// <summary>
        /// Текущая группировка источнмков событий для передачи по команде 100
        /// </summary>
        public EnumDescriptor CurrentAlgoritm100Group
        {
            get
            {
                // The first available grouping is stored only when nothing has been chosen yet, so
                // the first read also initialises the field.
                _currentAlgoritm100Group = _currentAlgoritm100Group ?? Algoritm100Groups.First();
                // If the stored grouping is not in the list, IndexOf uses Equals, the first
                // grouping is returned but the stored value is kept. It is returned again if a
                // later list contains it.
                if (Algoritm100Groups.IndexOf(_currentAlgoritm100Group) >= 0)
                    return _currentAlgoritm100Group;
                else
                    return Algoritm100Groups.First();
            }
            set
            {
                _currentAlgoritm100Group = value;
                CurrentAlgoritmGroupsChanged();
            }
        }

        /// <summary>
        /// Текущая группировка источнмков событий для передачи по команде 101
        /// </summary>
        public EnumDescriptor CurrentAlgoritm101Group
        {
            get
            {
                // Same rule as the command-100 grouping: on first read the field is set to the
                // first entry, and a value missing from the list is answered with the first entry
                // without being overwritten.
                _currentAlgoritm101Group = _currentAlgoritm101Group ?? Algoritm101Groups.First();
                if (Algoritm101Groups.IndexOf(_currentAlgoritm101Group) >= 0)
                    return _currentAlgoritm101Group;
                else
                    return Algoritm101Groups.First();
            }
            set
            {
                _currentAlgoritm101Group = value;
                CurrentAlgoritmGroupsChanged();
                
            }
        }

        /// <summary>
        /// Each group refreshes its algorithm set first, so that when the notifications fire and
        /// bindings re-read the algorithm, groupings and visibilities, the groups are already up to
        /// date.
        /// </summary>
        public void CurrentAlgoritmChanged()
        {
            ListGroups?.ForEach(g => { g.UpdateAlgoritmsSet(); });
            OnPropertyChanged("CurrentAlgoritm");
            OnPropertyChanged("Algoritm100Groups");
            OnPropertyChanged("CurrentAlgoritm100Group");
            OnPropertyChanged("CurrentAlgoritm100GroupsVisibility");

            OnPropertyChanged("Algoritm101Groups");
            OnPropertyChanged("CurrentAlgoritm101Group");
            OnPropertyChanged("CurrentAlgoritm101GroupsVisibility");
        }

        /// <summary>
        /// Runs the same refresh and notifications as CurrentAlgoritmChanged, but it calls ForEach
        /// on ListGroups without a null check.
        /// </summary>
        public void CurrentAlgoritmGroupsChanged()
        {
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
        /// Returns the channel collection held by the parent view model, so changes made there are
        /// seen here without any copying.
        /// </summary>
        public ObservableCollection<EnkmV2Channel> ListChannels  {
            get {  return _viewModel.Channels.ListChannels; } }

        public ObservableCollection<EnkmV2Group> ListGroups { get; set; }

        public ObservableCollection<string> ListChannelName { get { return _viewModel.ChannelsAdressing.ListChannelName; } }


        public ObservableCollection<ContextMenuItem> ContextMenuItems { get; set; }
        #region GroupCommands

        EnkmV2ViewModel _viewModel;
        void AddGroup(EnkmV2Group group)
        {
            ListGroups.Add(group);
        }

        
        public DelegateCommand AddGroupCommand { get; set; }

        /// <summary>
        /// A new group is allowed only while fewer than 62 exist. The Copy command uses the same
        /// check.
        /// </summary>
        bool CanAddGroup()
        {
            return ListGroups.Count < 62;
        }
        private void AddNewGroupFunction()
        {
            // The new group is built against the parent view model, and device groups are
            // refreshed after it is added. Both commands then re-evaluate CanExecute, so Add turns
            // off at 62 groups and Remove turns on above 1.
            var newgroup = new EnkmV2Group(_viewModel, true);
            AddGroup(newgroup);
            UpdateGroupsOnDevices();
            AddGroupCommand.RaiseCanExecuteChanged();
            RemoveGroupCommand.RaiseCanExecuteChanged();
        }


        public DelegateCommand RemoveGroupCommand { get; set; }
        private bool CanRemoveCurrentGroup()
        {
            // Removal is offered only while more than one group exists.
            if (ListGroups.Count <= 1)
                return false;
            return true;
        }

        private void RemoveCurrentGroupFunction()
        {
            // The groups to remove come from the command sender, expected to be the selected
            // items. A sender that is not an IList makes this a no-op.
            var selectedItems = RemoveGroupCommand.sender as System.Collections.IList;
            if (selectedItems == null)
                return;
            // The query casts every selected item to EnkmV2Group, and the result is copied into a
            // list before any group is removed, so the loop works over a fixed snapshot.
            var selected = from EnkmV2Group item in selectedItems select item;
            var list = selected.ToList();
            foreach (var group in list)
            {
                int groupIndex = ListGroups.IndexOf(group);
                // A selected group that is not in ListGroups ends the whole method at once, so
                // devices, parameters and command states are not refreshed on that path.
                if (groupIndex < 0)
                    return;
                // Stops once a single group is left. For example, with 3 groups and all 3
                // selected, 2 are removed and the last stays.
                if (ListGroups.Count <= 1)
                    break;
                // The group is cleared from use before it leaves the list.
                group.ClearGroupFromUse();
                ListGroups.Remove(group);
            }
            UpdateGroupsOnDevices();
            UpdateParameters();
            AddGroupCommand.RaiseCanExecuteChanged();
            RemoveGroupCommand.RaiseCanExecuteChanged();

        }

        public DelegateCommand CopyGroupCommand { get; set; }

        private void CopyCurrentGroupFunction()
        {
            // Copying reads the selection from CopyGroupCommand's sender, in the same way removal
            // reads it.
            var selectedItems = CopyGroupCommand.sender as System.Collections.IList;
            if (selectedItems == null)
                return;

            var selected = from EnkmV2Group item in selectedItems select item;
            var list = selected.ToList();
            foreach (var group in list)
            {
                // Each selected group is duplicated into a new group only while the total stays
                // under 62. With 61 groups and 3 selected, only 1 copy is made.
                if (ListGroups.Count < 62)
                {
                    var newgroup = new EnkmV2Group(_viewModel, true);
                    AddGroup(newgroup);
                    newgroup.Copy(group);
                }
            }
            UpdateGroupsOnDevices();

        }

        #endregion

        /// <summary>
        /// Creates empty Algoritms and ListGroups collections and wires each command to its action
        /// and its can-run check. It then lists Add, Copy and Remove in that order for the context
        /// menu.
        /// </summary>
        public EnkmV2GroupsSettings(EnkmV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            Algoritms = new ObservableCollection<EnkmV2GroupsAlgoritm>();
            ListGroups = new ObservableCollection<EnkmV2Group>();
            AddGroupCommand = new DelegateCommand(
                (a) =>
                {
                    AddNewGroupFunction();
                },
                (p) =>
                {
                    return CanAddGroup();
                }
                );
            CopyGroupCommand = new DelegateCommand(
                (a) =>
                {
                    CopyCurrentGroupFunction();
                },
                (p) =>
                {
                    return CanAddGroup();
                }
                );
            RemoveGroupCommand = new DelegateCommand(
                (a) =>
                {
                    RemoveCurrentGroupFunction();
                },
                (p) =>
                {
                    return CanRemoveCurrentGroup();
                }
                );

            ContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddGroupCommand));
            ContextMenuItems.Add(new ContextMenuItem(Localization.Copy, CopyGroupCommand));
            ContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveGroupCommand));
        }

        public void UpdateVersion()
        {

        }

        /// <summary>
        /// Gives the new channel to every group in ListGroups.
        /// </summary>
        public void AddChannel(EnkmV2Channel channel)
        {
            foreach (EnkmV2Group group in ListGroups)
            {
                group.AddChannel(channel);
            }
        }

        public void RemoveChannel(EnkmV2Channel channel)
        {
            foreach (EnkmV2Group group in ListGroups)
            {
                group.RemoveChannel(channel);
            }
        }

        public void UpdateParameters()
        {
            // Refreshes each device's groups first, then the parent's channel addressing
            // parameters.
            foreach (EnkmV2Device device in _viewModel.Devices.ListDevices)
            {
                device.UpdateGroups();
            }
            _viewModel.ChannelsAdressing.UpdateParameters();
        }

        public void UpdateGroupsOnDevices()
        {
            // Unlike UpdateParameters, this also refreshes the groups of every parameter on each
            // device.
            foreach (EnkmV2Device device in _viewModel?.Devices?.ListDevices)
            {
                device.UpdateGroups();
                device.Parameters.ForEach(p => p.UpdateGroups());
            }
        }
    }
}

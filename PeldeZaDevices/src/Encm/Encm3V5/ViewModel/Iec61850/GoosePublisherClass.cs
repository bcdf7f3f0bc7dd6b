/*
 * Holds the editable list of GOOSE publishers for the IEC 61850 model, along with the commands
 * that add and remove them. Adding is capped by a limit that Encm3V5Constants derives from the
 * view model's settings version. Each change to the list re-queries that cap through
 * RaiseCanExecuteChanged and re-notifies SelectedGoosePublisher. The selection falls back to the
 * first publisher whenever no explicit choice remains.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EnsCommon;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class GoosePublisherClass : NotifyPropertyChanged
    {
        private Iec61850Model    _model { get; set; }

        public GoosePublisher _selectedGoosePublisher = null;
        /// <summary>
        /// Returns the explicit choice if there is one, otherwise the first publisher, or null when
        /// the list is empty.
        /// </summary>
        public GoosePublisher SelectedGoosePublisher
        {
            get
            {
                if (_selectedGoosePublisher != null)
                    return _selectedGoosePublisher;
                return ListGoosePublishers.FirstOrDefault();
            }
            set
            {
                _selectedGoosePublisher = value;
            }
        }

        public ObservableCollection<GoosePublisher> ListGoosePublishers { get; set; }

        public List<ContextMenuItem> ContextMenuItems { get; set; }
        public DelegateCommand AddGoosePublisherCommand { get; set; }
        public DelegateCommand RemoveGoosePublisherCommand { get; set; }

        /// <summary>
        /// Default timing values in the units the consumer expects; they are not tied to any
        /// individual publisher.
        /// </summary>
        public uint TimingSlot0 { get; set; } = 5000;
        public uint TimingSlot1 { get; set; } = 1000;
        public uint TimingSlot2 { get; set; } = 2000;
        public uint TimingSlot3 { get; set; } = 3000;

        public GoosePublisherClass(Iec61850Model model)
        {
            ListGoosePublishers = new ObservableCollection<GoosePublisher>();
            _model = model;
            AddGoosePublisherCommand = new DelegateCommand(a =>
            {
                AddNewGoosePublisher();
            }, p => CanAddGoosePublisher());
            // Has no can-execute predicate, so it is always enabled; the selected items arrive
            // through the command's sender.
            RemoveGoosePublisherCommand = new DelegateCommand(a =>
            {
                RemoveGoosePublishers();
            });

            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddGoosePublisherCommand));
        }

        /// <summary>
        /// Makes the UI re-run CanAddGoosePublisher after the count changes. For example, with a
        /// limit of 4, the fourth add disables Add and a later removal enables it again.
        /// </summary>
        public void UpdateModelContextMenu()
        {
            AddGoosePublisherCommand.RaiseCanExecuteChanged();
        }

        private bool CanAddGoosePublisher()
        {
            // The limit is read on each query, so a change of settings version is picked up the
            // next time CanExecuteChanged is raised.
            return ListGoosePublishers.Count < Encm3V5Constants.IEC61850_MAX_GoCB(_model.ViewModel.SettingsVersion);
        }

        public void AddNewGoosePublisher()
        {
            ListGoosePublishers.Add(new GoosePublisher(_model));
            UpdateModelContextMenu();
            OnPropertyChanged(nameof(SelectedGoosePublisher));
        }

        private void RemoveGoosePublishers()
        {
            // The sender must be an IList whose items are all GoosePublisher, otherwise the cast
            // to IList or Cast throws.
            var selectedItems = (System.Collections.IList)RemoveGoosePublisherCommand.sender;
            if (selectedItems == null)
                return;
            // Copied with ToList before removal, so removing publishers cannot change the sequence
            // the loop walks.
            List<GoosePublisher> listGoosePublishers = selectedItems.Cast<GoosePublisher>().ToList();
            foreach (var goosePublisher in listGoosePublishers)
            {
                ListGoosePublishers.Remove(goosePublisher);
                // Clearing the explicit choice lets the getter fall back to the first remaining
                // publisher.
                if (goosePublisher == _selectedGoosePublisher)
                    _selectedGoosePublisher = null;
            }
            UpdateModelContextMenu();
            OnPropertyChanged(nameof(SelectedGoosePublisher));
        }
    }
}

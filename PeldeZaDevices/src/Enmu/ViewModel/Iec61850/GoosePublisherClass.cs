/*
 * Owns the model's list of GOOSE publishers, the GOOSE retransmission timers and the current
 * selection. New publishers are added through AddGoosePublisherCommand up to the limit for the
 * settings version. Removal takes the items passed as the remove command's sender. After each
 * change the Add command's can-execute state is refreshed and SelectedGoosePublisher is raised, so
 * the view reads the selection again.
 */
using EnsCommon;
using PeldeZa.Devices.Enmu.Model;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class GoosePublisherClass : NotifyPropertyChanged
    {
        public GoosePublisher _selectedGoosePublisher;

        Iec61850Model _model { get; set; }

        #region timeout

        /// <summary>
        /// Default timer values. The T0 to T3 properties below read and write these same fields.
        /// </summary>
        public uint MaxRetransmitInterval { get; set; } = 5000;

        public uint MinRetransmitInterval { get; set; } = 1000;

        public uint FirstRetransmitInterval { get; set; } = 2000;

        public uint SecondRetransmitInterval { get; set; } = 3000;

        /// <summary>
        /// The GOOSE timers of IEC 61850-8-1 as the model names them: T0 the retransmission in
        /// stable conditions, T1 the shortest, T2 and T3 the following ones.
        /// </summary>
        public uint T0 { get => MaxRetransmitInterval; set => MaxRetransmitInterval = value; }
        public uint T1 { get => MinRetransmitInterval; set => MinRetransmitInterval = value; }
        public uint T2 { get => FirstRetransmitInterval; set => FirstRetransmitInterval = value; }
        public uint T3 { get => SecondRetransmitInterval; set => SecondRetransmitInterval = value; }

        #endregion

        public GoosePublisher SelectedGoosePublisher
        {
            get
            {
                // With no explicit selection, the first publisher is returned, or null when the
                // list is empty. The setter raises no notification.
                if (_selectedGoosePublisher != null)
                {
                    return _selectedGoosePublisher;
                }
                return ListGoosePublishers.FirstOrDefault();
            }
            set
            {
                _selectedGoosePublisher = value;
            }
        }

        public ObservableCollection<GoosePublisher> ListGoosePublishers { get; set; } = new ObservableCollection<GoosePublisher>();

        #region ContextMenu Items(add)

        /// <summary>
        /// Gets or sets the context menu items.
        /// </summary>
        /// <value>the context menu items</value>
        public List<ContextMenuItem> ContextMenuItems { get; set; }
        /// <summary>
        /// Данные для комманды добавления Goose Publisher
        /// </summary>
        public DelegateCommand AddGoosePublisherCommand { get; set; }
        /// <summary>
        /// Данные для команды удаления выбранных Goose Publisher
        /// </summary>
        public DelegateCommand RemoveGoosePublisherCommand { get; set; }
        #endregion

        #region Methods


        public GoosePublisherClass(Iec61850Model model)
        {
            _model = model;

            AddGoosePublisherCommand = new DelegateCommand(a => AddNewGoosePublisher(), p => CanAddGoosePublisher());
            // Has no can-execute predicate, and only the Add command appears in this context menu.
            RemoveGoosePublisherCommand = new DelegateCommand(a => RemoveGoosePublishers());

            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddGoosePublisherCommand));
        }

        public void UpdateModelContextMenu()
        {
            AddGoosePublisherCommand.RaiseCanExecuteChanged();
        }

        bool CanAddGoosePublisher()
        {
            // Same limit as each publisher's copy command, so adding and copying stop at the same
            // count.
            return ListGoosePublishers.Count < EnmuConstants.IEC61850_MAX_GoCB(_model.ViewModel.SettingsVersion);
        }

        /// <summary>
        /// Does not check CanAddGoosePublisher itself; the commands that call it check the limit
        /// first.
        /// </summary>
        public void AddNewGoosePublisher()
        {
            ListGoosePublishers.Add(new GoosePublisher(_model));
            UpdateModelContextMenu();
            OnPropertyChanged("SelectedGoosePublisher");
        }

        void RemoveGoosePublishers()
        {
            // The sender must be an IList of GoosePublisher items. Any other non-null type makes
            // the cast throw, and null removes nothing.
            var listGoosePublishersToDelete = (IList)RemoveGoosePublisherCommand.sender;
            if (listGoosePublishersToDelete == null)
            {
                return;
            }

            // Copied into a new list first, so the loop does not enumerate the sender while
            // publishers are being removed from the collection.
            var goosePublisherList = listGoosePublishersToDelete.Cast<GoosePublisher>().ToList();
            foreach (var goosePublisher in goosePublisherList)
            {
                ListGoosePublishers.Remove(goosePublisher);
                // Clearing a removed selection lets the getter fall back to the first remaining
                // publisher.
                if (goosePublisher == _selectedGoosePublisher)
                    _selectedGoosePublisher = null;
            }
            UpdateModelContextMenu();
            OnPropertyChanged("SelectedGoosePublisher");
        }
        #endregion
    }
}

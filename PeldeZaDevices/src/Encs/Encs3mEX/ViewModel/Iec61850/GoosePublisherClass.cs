/*
 * Keeps the list of GOOSE publishers shown in the UI, along with default timing values and add and
 * remove commands. Adding is capped at a maximum that depends on the model's settings version.
 * After every add or remove, the add command's availability is re-evaluated and a selection change
 * is announced. Removal takes its items from the remove command's sender.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class GoosePublisherClass:NotifyPropertyChanged
    {

        public GoosePublisher _selectedGoosePublisher;

		private	Iec61850Model _model { get; set; }

		public UInt32 HeartbeatTime { get; set; }

		public UInt32 MinRetransmitTime { get; set; }

		public UInt32 SecondRetransmitTime { get; set; }

		public UInt32 MaxRetransmitTime { get; set; }

		/// <summary>
		/// With no explicit selection, the getter returns the first publisher in the list, or null
		/// if the list is empty.
		/// </summary>
		public GoosePublisher SelectedGoosePublisher
		{
			get
			{
				if (_selectedGoosePublisher != null)
					return _selectedGoosePublisher;
				else
				{
					GoosePublisher GoosePublisher = ListGoosePublishers.FirstOrDefault();
					return GoosePublisher;
				}
			}
			set
			{
				_selectedGoosePublisher = value;
			}
		}

		public ObservableCollection<GoosePublisher> ListGoosePublishers { get; set; }

		public List<ContextMenuItem> ContextMenuItems { get; set; }

		#region Commands

		public DelegateCommand AddGoosePublisherCommand { get; set; }

		public DelegateCommand RemoveGoosePublisherCommand { get; set; }
		#endregion

		public GoosePublisherClass(Iec61850Model model)
        {
			HeartbeatTime = 5000;
			MinRetransmitTime = 1000;
			SecondRetransmitTime = 2000;
			MaxRetransmitTime = 3000;

			ListGoosePublishers = new ObservableCollection<GoosePublisher>();
			_model = model;
			// The add command stays enabled only while the list is below the maximum for the
			// current settings version.
			AddGoosePublisherCommand = new DelegateCommand(a => { AddNewGoosePublisher(); }, p => CanAddGoosePublisher());
			RemoveGoosePublisherCommand = new DelegateCommand(a => { RemoveGoosePublishers(); });
			ContextMenuItems = new List<ContextMenuItem>();
			ContextMenuItems.Add(new ContextMenuItem(Localization.Add, AddGoosePublisherCommand));
		}

		public void UpdateModelContextMenu()
		{
			AddGoosePublisherCommand.RaiseCanExecuteChanged();
		}

		private bool CanAddGoosePublisher()
		{
			// For example, if the limit returned is 8 and the list holds 8 publishers, adding is
			// disabled.
			return ListGoosePublishers.Count < Encs3mEXConstants.IEC61850_MAX_GoCB(_model.ViewModel.SettingsVersion);
		}

		public void AddNewGoosePublisher()
		{
			ListGoosePublishers.Add(new GoosePublisher(_model));
			UpdateModelContextMenu();
			OnPropertyChanged(nameof(SelectedGoosePublisher));
		}
		private void RemoveGoosePublishers()
		{
			// The sender is treated as a non-generic list, and a null sender means there is
			// nothing to remove.
			System.Collections.IList publishers = (System.Collections.IList)RemoveGoosePublisherCommand.sender;
			if (publishers == null)
				return;

			// The loop works on this copy rather than on the sender's list, so removals never
			// change the sequence being enumerated.
			List<GoosePublisher> source = publishers.Cast<GoosePublisher>().ToList();

			foreach (var item in source)
			{
				ListGoosePublishers.Remove(item);
				// Clearing the field lets the getter fall back to the first remaining publisher.
				if (item == _selectedGoosePublisher)
					_selectedGoosePublisher = null;
			}
			UpdateModelContextMenu();
			OnPropertyChanged(nameof(SelectedGoosePublisher));
		}
	}
}

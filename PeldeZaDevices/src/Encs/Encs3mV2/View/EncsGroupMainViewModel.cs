/*
 * Holds the display state of one group-type panel: a caption and the group being edited, raising a
 * change notification for each property.
 */
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    public class EncsGroupMainViewModel : NotifyPropertyChanged
    {
        private string _name;
        public string Name { get => _name; set { _name = value; OnPropertyChanged(nameof(Name)); } }

        private Group _group;

        public Group Group
        {
            get => _group; set
            {
                _group = value;
                OnPropertyChanged(nameof(Group));
                // GroupVisibility is computed from Group, so bindings are told to re-read it
                // whenever Group is replaced.
                OnPropertyChanged(nameof(GroupVisibility));
            }
        }
        
        public Visibility GroupVisibility => this.Group != null ? Visibility.Visible : Visibility.Collapsed;
    }
}

/*
 * Holds the group shown by a group view and its caption, raising change notifications through the
 * NotifyPropertyChanged base so bindings follow both.
 */
using EnsCommon;
using System.Windows;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    public class GroupMainViewModel : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        private ViewModel.Group _group;
        public ViewModel.Group Group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
                OnPropertyChanged();
                // GroupVisibility is computed from Group, so it is announced here to keep bound
                // visibility in step.
                OnPropertyChanged("GroupVisibility");
            }
        }

        public Visibility GroupVisibility
        {
            get
            {
                // Visible while a group is set, Collapsed when Group is null.
                if (Group != null)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
    }
}

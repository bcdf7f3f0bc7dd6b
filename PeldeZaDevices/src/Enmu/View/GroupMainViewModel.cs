/*
 * Holds the group currently selected in the panel and a display name for it, and raises a change
 * notification from each setter so bindings refresh.
 */
using System.Windows;

namespace PeldeZa.Devices.Enmu.View
{
    public class GroupMainViewModel : NotifyPropertyChanged
    {
        #region Fields

        private string _name;
        private ViewModel.Group _group;

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                base.OnPropertyChanged("Name");
            }
        }

        public ViewModel.Group Group
        {
            get { return _group; }
            set
            {
                _group = value;
                base.OnPropertyChanged("Group");
                // GroupVisibility has no setter and is derived from Group, so its change must be
                // raised here or bound elements keep the old visibility.
                base.OnPropertyChanged("GroupVisibility");
            }
        }

        public Visibility GroupVisibility
        {
            get
            {
                if(Group != null)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        #endregion

    }
}

using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class GroupsSettings : NotifyPropertyChanged
    {
        public GroupsSettings(EnmuViewModel viewModel) { }
    }
}

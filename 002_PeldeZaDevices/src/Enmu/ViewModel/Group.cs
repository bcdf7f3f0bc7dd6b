using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Group : NotifyPropertyChanged
    {
        public Group(EnmuViewModel viewModel, bool isDefault) { }
    }
}

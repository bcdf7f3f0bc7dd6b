using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Common : NotifyPropertyChanged
    {
        public Common(EnmuViewModel viewModel) { }
    }
}

using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ParameterAddress : NotifyPropertyChanged
    {
        public ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel) { }
    }
}

using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ParameterAddressTuDouble : ParameterAddress
    {
        public ParameterAddressTuDouble(string name, Device device, EnmuViewModel viewModel) : base(name, ParameterTypeEnum.Tu, device, viewModel) { }
    }
}

using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ParameterAddressTu : ParameterAddress
    {
        public ParameterAddressTu(string name, Device device, EnmuViewModel viewModel) : base(name, ParameterTypeEnum.Tu, device, viewModel) { }
    }
}

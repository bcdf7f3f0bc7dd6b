using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ParameterAddressSp : ParameterAddress
    {
        public ParameterAddressSp(string name, Device device, EnmuViewModel viewModel) : base(name, ParameterTypeEnum.Sp, device, viewModel) { }
    }
}

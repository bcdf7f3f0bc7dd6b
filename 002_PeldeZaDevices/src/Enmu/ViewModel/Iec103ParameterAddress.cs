using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Iec103ParameterAddress : ParameterAddress
    {
        public Iec103ParameterAddress(string name, ParameterTypeEnum parameterType, object asdu, Device device, EnmuViewModel viewModel) : base(name, parameterType, device, viewModel) { }
    }
}

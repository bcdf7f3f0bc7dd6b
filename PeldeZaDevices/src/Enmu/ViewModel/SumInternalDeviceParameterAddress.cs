/*
 * A parameter address whose candidate list holds every parameter in the view model's addressing
 * that has the same type as this one, rebuilt on each read; Copy adds nothing to the base copy.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class SumInternalDeviceParameterAddress : ParameterAddress
    {
        public virtual List<ParameterAddress> ListInternalParametes => _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterType).ToList();


        public SumInternalDeviceParameterAddress(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel)
             : base(name, parameterType, device, viewModel)
        {

        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
        }
    }
}

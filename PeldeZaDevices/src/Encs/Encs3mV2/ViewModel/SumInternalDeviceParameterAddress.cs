/*
 * Base for internal-device parameters whose candidate inputs are other addressed parameters.
 * ListInternalParametes offers the view model's parameters of the same ParameterType, and
 * subclasses can override it to filter differently. Copy adds nothing to the base class.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class SumInternalDeviceParameterAddress : ParameterAddress
    {
        public virtual List<ParameterAddress> ListInternalParametes
        {
            get { return _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => p.ParameterType == this.ParameterType).ToList(); }
        }

        public SumInternalDeviceParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mV2ViewModel viewModel) :
            base(name, parameterType,device, viewModel)
        {
        }

        public override void Copy(ParameterAddress parameter)
        {
            base.Copy(parameter);
        }
    }

  
}

/*
 * Base converter between the device model and its view model. The one-argument Parse sets
 * reCreate, builds a fresh view model from the model's version and passes both to the two-argument
 * overload. That overload returns null here unless a derived parser overrides it.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2Parser
    {
        protected Encs3mV2Model _model;
        protected Encs3mV2ViewModel _viewModel;
        protected bool reCreate = false;

        public virtual Encs3mV2ViewModel Parse(Encs3mV2Model model)
        {
            reCreate = true;
            return Parse(new Encs3mV2ViewModel(model.deviceInfo.version), model);
        }

        public virtual Encs3mV2ViewModel Parse(Encs3mV2ViewModel viewModel, Encs3mV2Model model)
        {
            return null;
        }

        public virtual Encs3mV2Model Parse(Encs3mV2ViewModel viewModel, Encs3mV2Initializer initializer)
        {
            return null;
        }
    }
}

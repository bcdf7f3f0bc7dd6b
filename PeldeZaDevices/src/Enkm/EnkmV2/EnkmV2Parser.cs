/*
 * Base converter between the EnkmV2 model and its view model. The one-argument Parse builds a view
 * model from the device version and delegates to the two-argument overload; both other overloads
 * return null here.
 */
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    public class EnkmV2Parser
    {
        protected EnkmV2Model _model;
        protected EnkmV2ViewModel _viewModel;
        protected bool reCreate;

        #region VModel <=> Model

        public virtual EnkmV2ViewModel Parse(EnkmV2Model enkm)
        {
            // Flag the conversion as building a new view model, as opposed to the overload that
            // fills one passed in by the caller.
            reCreate = true;
            return Parse(new EnkmV2ViewModel(enkm.deviceInfo.version), enkm);
        }

        public virtual EnkmV2ViewModel Parse(EnkmV2ViewModel viewModel, EnkmV2Model encs3m)
        {
            return null;
        }

        public virtual EnkmV2Model Parse(EnkmV2ViewModel viewModel, EnkmV2Initializer initializer)
        {
            return null;
        }

        #endregion VModel <=> Model
    }
}

/*
 * Base parser that holds the model, the view model and a reCreate flag shared by the versioned
 * conversion steps. At this level both two-argument Parse overloads return null.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
using ViewModel = PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
	public class Encm3V5Parser
	{
		protected Encm3V5Model _model;
		protected ViewModel.Encm3V5ViewModel _viewModel;
		protected bool reCreate;

		public virtual Encm3V5ViewModel Parse(Encm3V5Model model)
		{
			// Makes the following steps build new view-model objects instead of refilling existing
			// ones.
			reCreate = true;
			return Parse(new Encm3V5ViewModel(model.deviceInfo.version), model);
		}

		public virtual Encm3V5ViewModel Parse(Encm3V5ViewModel viewModel, Encm3V5Model model)
		{
			return null;
		}

		public virtual Encm3V5Model Parse(Encm3V5ViewModel viewModel, Encm3V5Initializer initializer)
		{
			return null;
		}
	}
}

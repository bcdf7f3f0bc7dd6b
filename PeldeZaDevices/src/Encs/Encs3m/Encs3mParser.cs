/*
 * Converts between an Encs3m model and its view model: the one-argument Parse sets the reCreate
 * flag, builds a view model from the device version and passes both to the two-argument overload,
 * which here returns null.
 */
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3m
{
	public class Encs3mParser
	{
		protected Encs3mModel _model;
		protected Encs3mViewModel _viewModel;
		protected bool reCreate;

		public virtual Encs3mViewModel Parse(Encs3mModel encs3m)
		{
			reCreate = true;
			return Parse(new Encs3mViewModel(encs3m.deviceInfo.version), encs3m);
		}

		public virtual Encs3mViewModel Parse(Encs3mViewModel viewModel, Encs3mModel encs3m)
		{
			return null;
		}

		public virtual Encs3mModel Parse(Encs3mViewModel viewModel, Encs3mInitializer initializer)
		{
			return null;
		}
	}
}

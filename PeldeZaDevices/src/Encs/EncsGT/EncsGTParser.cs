using PeldeZa.Devices.Encs.EncsGT.Model;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;

namespace PeldeZa.Devices.Encs.EncsGT
{
    /// <summary>
    /// Base parser whose Parse overloads all return null, so callers need a version-specific
    /// subclass.
    /// </summary>
    public class EncsGTParser
	{
        protected EncsGTModel _model;

        protected EncsGTViewModel _viewModel;

        public virtual EncsGTViewModel Parse(EncsGTModel model)
        {
            return null;
        }

        public virtual EncsGTViewModel Parse(EncsGTViewModel viewModel, EncsGTModel model)
        {
            return null;
        }

        public virtual EncsGTModel Parse(EncsGTViewModel viewModel, EncsGTInitializer initializer)
        {
            return null;
        }
    }
}

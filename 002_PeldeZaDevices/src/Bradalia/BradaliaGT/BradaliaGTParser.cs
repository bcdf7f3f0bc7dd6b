using PeldeZa.Devices.Bradalia.BradaliaGT.Model;
using PeldeZa.Devices.Bradalia.BradaliaGT.ViewModel;

namespace PeldeZa.Devices.Bradalia.BradaliaGT
{
    /// <summary>
    /// Base parser whose Parse overloads all return null, so callers need a version-specific
    /// subclass.
    /// </summary>
    public class BradaliaGTParser
	{
        protected BradaliaGTModel _model;

        protected BradaliaGTViewModel _viewModel;

        public virtual BradaliaGTViewModel Parse(BradaliaGTModel model)
        {
            return null;
        }

        public virtual BradaliaGTViewModel Parse(BradaliaGTViewModel viewModel, BradaliaGTModel model)
        {
            return null;
        }

        public virtual BradaliaGTModel Parse(BradaliaGTViewModel viewModel, BradaliaGTInitializer initializer)
        {
            return null;
        }
    }
}

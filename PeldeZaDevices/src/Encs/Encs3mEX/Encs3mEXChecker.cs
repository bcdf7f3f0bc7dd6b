/*
 * Base checker for Encs3mEX settings: both virtual check methods return the success text, and
 * subclasses override them to add real checks.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXChecker
    {
        /// <summary>
        /// Starts empty; the derived checkers store the formatted message for the first failed
        /// check here.
        /// </summary>
        protected string CheckResult = string.Empty;
        protected string GoodCheckResult = Properties.Localization.ConfiguringFormedSuccessfully;

        public virtual string CheckViewModel(Encs3mEXViewModel viewModel)
        {
            return GoodCheckResult;
        }

        public virtual string CheckModel(Encs3mEXModel model)
        {
            return GoodCheckResult;
        }
    }
}

using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Base of the version checkers: it accepts everything. The version checkers set CheckResult
    /// to the first failure and return it.
    /// </summary>
    public class Encm3V5Checker
    {
        protected string CheckResult = string.Empty;

        /// <summary>
        /// Текст, если проверка прошла
        /// </summary>
        protected string GoodCheckResult = Properties.Localization.ConfiguringFormedSuccessfully;

        public virtual string CheckViewModel(Encm3V5ViewModel viewModel)
        {
            return GoodCheckResult;
        }

        public virtual string CheckModel(Encm3V5Model model)
        {
            return GoodCheckResult;
        }
    }
}

/*
 * Validates Enmu view models and models; in this base form both virtual checks accept any input
 * and report success.
 */
namespace PeldeZa.Devices.Enmu
{
    using Properties;
    using PeldeZa.Devices.Enmu.Model;
    using PeldeZa.Devices.Enmu.ViewModel;


    public class EnmuChecker
    {
        protected string CheckResult = string.Empty;
        /// <summary>
        /// Read from Localization each time a checker is constructed; both checks return it.
        /// </summary>
        protected string GoodCheckResult = Localization.ConfiguringFormedSuccessfully;


        public virtual string CheckViewModel(EnmuViewModel viewModel)
        {
            return GoodCheckResult;
        }


        public virtual string CheckModel(EnmuModel model)
        {
            return GoodCheckResult;
        }
    }
}

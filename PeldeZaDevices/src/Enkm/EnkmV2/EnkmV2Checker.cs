/*
 * Validates an EnkmV2 view model or model and returns a result string; in this base class both
 * checks return the success message without inspecting their argument, and derived classes can
 * override either check.
 */
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using PeldeZa.Properties;
using System;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    public class EnkmV2Checker
    {
        protected string CheckResult = String.Empty;

        protected string GoodCheckResult = Localization.ConfiguringFormedSuccessfully;


        #region Public methods

        public EnkmV2Checker()
        { }

        public virtual string CheckViewModel(EnkmV2ViewModel viewModel)
        {
            return GoodCheckResult;
        }

        public virtual string CheckModel(EnkmV2Model model)
        {
            return GoodCheckResult;
        }

        #endregion
    }
}

/*
 * Holds the shared CheckResult text and the success message; both check methods here return the
 * success message without inspecting their argument, so subclasses supply the real rules.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2Checker
    {
        protected string CheckResult = string.Empty;
        protected string GoodCheckResult = Localization.ConfiguringFormedSuccessfully;//"Конфигурирование сформировано без ошибок";

        public virtual string CheckViewModel(Encs3mV2ViewModel viewModel)
        {
            return GoodCheckResult;
        }

        public virtual string CheckModel(Encs3mV2Model model)
        {
            return GoodCheckResult;
        }
    }
}

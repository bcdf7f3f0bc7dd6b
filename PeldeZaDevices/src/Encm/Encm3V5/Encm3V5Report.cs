using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Отчет о конфигурации ЭНКМ-3 v5. The driver of the firmware version picks the report class;
    /// Init hands it the view model and builds the document.
    /// </summary>
    public class Encm3V5Report : DeviceReport
    {
        protected Encm3V5ViewModel _viewModel;

        public virtual void Init(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            Create();
        }
    }
}

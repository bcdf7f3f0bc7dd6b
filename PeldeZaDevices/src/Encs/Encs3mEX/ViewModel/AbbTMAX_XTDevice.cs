/*
 * Configures an AbbEkipDevice for the TMAX_XT model. The model is stored and a list built through
 * the base setter, then replaced here by the same six entries and initialised with Init.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Расцепитель ABB TMAX_XT
    /// </summary>
    public class AbbTMAX_XTDevice : AbbEkipDevice
    {
        /// <summary>
        /// Расцепитель ABB TMAX_XT
        /// </summary>
        /// <param name="viewModel"></param>
        public AbbTMAX_XTDevice(Encs3mEXViewModel viewModel) : base(viewModel, AbbEkipModel.TMAX_XT)
        {
            this.AbbEkipModel = AbbEkipModel.TMAX_XT;

            // The smallest Ekip list: state, SwitchOn, TrippedProtection and three phase currents,
            // matching the TMAX_XT case in UpdateParameters.
            this.Parameters = new ObservableCollection<ParameterAddress>
              {
                  new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                  new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                  new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                  new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                  new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                  new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel)
              };
            this.Init();
        }

        /// <inheritdoc/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;
    }
}

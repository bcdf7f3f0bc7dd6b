/*
 * Configures an AbbEkipDevice for the EMAX2_2 model. Setting the model stores it in Password[0]
 * and rebuilds Parameters through UpdateParameters; the constructor then replaces that list with
 * its own seven entries and calls Init.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Расцепитель ABB EMAX2_2
    /// </summary>
    public class AbbEMAX2_2Device : AbbEkipDevice
    {
        /// <summary>
        /// Расцепитель ABB EMAX2_2
        /// </summary>
        /// <param name="viewModel"></param>
        public AbbEMAX2_2Device(Encs3mEXViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2_2)
        {
            this.AbbEkipModel = AbbEkipModel.EMAX2_2;

            // State entry, three Ts switch states and three phase currents, identical to the
            // EMAX2_2 case in UpdateParameters.
            this.Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel)
            };

            // Init runs on this replacement list after the setter has already built and
            // initialised one.
            this.Init();
        }

        /// <inheritdoc/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;
    }
}

/*
 * Configures an AbbEkipDevice for the TMAX_T5 model. As in the other Ekip subclasses, setting the
 * model stores it in Password[0] and rebuilds Parameters through UpdateParameters. The constructor
 * then replaces that list with its own nine entries and runs Init.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Расцепитель ABB TMAX_T5
    /// </summary>
    public class AbbTMAX_T5Device : AbbEkipDevice
    {
        /// <summary>
        /// Расцепитель ABB TMAX_T5
        /// </summary>
        /// <param name="viewModel"></param>
        public AbbTMAX_T5Device(Encs3mEXViewModel viewModel) : base(viewModel, AbbEkipModel.TMAX_T5)
        {
            this.AbbEkipModel = AbbEkipModel.TMAX_T5;

            // State entry, two Ts switch states with no SwitchOff, three phase currents and three
            // phase voltages, the same as the TMAX_T5 case in UpdateParameters.
            this.Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel)
            };
            // Init runs on this replacement list after the setter has already built and
            // initialised one.
            this.Init();
        }

        /// <inheritdoc/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;
    }
}

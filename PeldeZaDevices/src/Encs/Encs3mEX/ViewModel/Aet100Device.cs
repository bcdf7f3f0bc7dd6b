/*
 * Describes the AET100 model of the AetDevice family and gives it a fixed 12-entry parameter list.
 * The model is passed to the base constructor and then assigned again through AetModel. The list
 * is assigned afterwards and Init runs last, so Init sees this list rather than any earlier one.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// AET100
    /// </summary>
    public class Aet100Device : AetDevice
    {
        /// <summary>
        /// AET100
        /// </summary>
        /// <param name="viewModel"></param>
        public Aet100Device(Encs3mEXViewModel viewModel) : base(viewModel, AetModel.AET100)
        {
            this.AetModel = AetModel.AET100;

            // One TsOprosa state entry, then 11 Ti measurements: phase voltages A, B, C and 0,
            // currents A, B, C and 0, then the three line voltages AB, BC and CA.
            this.Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa , this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel)
            };

            // Called only after Parameters holds all 12 entries.
            this.Init();
        }

        /// <inheritdoc/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;
    }
}

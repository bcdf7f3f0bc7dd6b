/*
 * Configures an AbbEkipDevice for the EMAX2 model and installs the 20-entry parameter list for
 * that model. The base constructor already receives EMAX2, and its model setter builds a list
 * through UpdateParameters. This constructor then sets the model again, which rebuilds the list
 * once more. Finally it replaces the list with its own and calls Init. The list here has the same
 * labels, types and order as the EMAX2 case of AbbEkipDevice.UpdateParameters, so the two must be
 * changed together.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Расцепитель ABB EMAX2
    /// </summary>
    public class AbbEMAX2Device : AbbEkipDevice
    {
        /// <summary>
        /// Расцепитель ABB EMAX2
        /// </summary>
        /// <param name="viewModel"></param>
        public AbbEMAX2Device(Encs3mEXViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2)
        {
            // Goes through the AbbEkipModel setter: it stores the model byte in Password[0] and
            // calls UpdateParameters, which also refreshes ChannelsAdressing when present.
            this.AbbEkipModel = AbbEkipModel.EMAX2;

            // One TsOprosa entry, three Ts switch-state entries and 16 Ti measurements, matching
            // the EMAX2 case in UpdateParameters entry for entry.
            this.Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("U3o", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel)
            };
            // Init runs again for this replacement list; the lists built earlier by
            // UpdateParameters were initialised there.
            this.Init();
        }

        /// <inheritdoc/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;
    }
}

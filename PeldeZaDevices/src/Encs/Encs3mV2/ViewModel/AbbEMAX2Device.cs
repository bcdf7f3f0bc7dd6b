/*
 * Fixes an ABB Ekip breaker to the EMAX2 model and publishes its twenty-entry parameter list: a
 * polling-state signal, three switch signals and sixteen measurements. The model byte and the
 * rebuild logic live in AbbEkipDevice. Building one instance rebuilds the list three times: in the
 * base constructor, in the model setter below, and in the direct assignment.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
	/// Модбасный прибор
	/// </summary>
    public class AbbEMAX2Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;

        /// <summary>
        /// The base constructor already stores EMAX2 and runs UpdateParameters, so Parameters holds
        /// the EMAX2 list before this body starts.
        /// </summary>
        public AbbEMAX2Device(Encs3mV2ViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2)
        {
            // Setting the same value again still goes through the setter, which writes Password[0]
            // and calls UpdateParameters a second time.
            AbbEkipModel = AbbEkipModel.EMAX2;
            // Same entries in the same order as the EMAX2 branch of UpdateParameters; the default
            // branch differs by placing cos right after U3o.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Properties.Localization.SwitchOff, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("U3o", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.ApparentPowerWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.ActiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.ReactiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            };

            // Unlike UpdateParameters, no explicit Parameters notification or ChannelsAdressing
            // refresh follows this Init.
            Init();
        }
    }
}

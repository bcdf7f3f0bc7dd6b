/*
 * Configures an AbbEkipDevice for the EMAX2_2_withControl model. Its seven-entry list is the same
 * as the EMAX2_2 one, so this class and AbbEMAX2_2Device differ only in the model value they pass
 * and store in Password[0].
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Расцепители ABB EMAX2_2_withControl
    /// </summary>
    public class AbbEMAX2_2_withControlDevice : AbbEkipDevice
    {
        /// <summary>
        /// Расцепители ABB EMAX2_2_withControl
        /// </summary>
        /// <param name="viewModel"></param>
        public AbbEMAX2_2_withControlDevice(Encs3mEXViewModel viewModel) : base(viewModel,
            AbbEkipModel.EMAX2_2_withControl)
        {
            this.AbbEkipModel = AbbEkipModel.EMAX2_2_withControl;

            // Same seven entries as the EMAX2_2_withControl case in UpdateParameters. The list
            // replaces the one the setter above already built, and Init then runs on it.
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, viewModel),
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

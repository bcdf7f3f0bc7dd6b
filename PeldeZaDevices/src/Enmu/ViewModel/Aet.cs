/*
 * Defines three polling-device variants that share the AetDevice base and differ only in the model
 * value they carry and the parameter list they build. Each constructor passes its model to the
 * base, sets AetModel again, fills Parameters with ParameterAddress entries tied to this device
 * and the shared EnmuViewModel, and calls Init last. The lists grow by model: 16 entries for the
 * 200, 27 for the 300 and 28 for the 400. Each list starts with its only TsOprosa entry, followed
 * by Ti entries.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// Smallest of the three lists: a TsOprosa state entry, then phase and zero voltages, phase and
    /// zero currents, line voltages, and per-phase plus total active power.
    /// </summary>
    public class Aet200Device : AetDevice
    {
        #region Implementation of IDevice

        /// <summary>
        /// All three classes return the same Aet value here, so code that must tell the models
        /// apart has to read AetModel rather than Type.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;

        #endregion

        /// <summary>
        /// The same view model is passed to the base and to every ParameterAddress, so the entries
        /// and the device share one owner.
        /// </summary>
        public Aet200Device(EnmuViewModel viewModel) : base(viewModel, AetModel.AET200)
        {
            // Repeats the model already handed to the base constructor, so AetModel holds AET200
            // by the time Parameters is built and Init runs.
            AetModel = AetModel.AET200;
            // A new collection replaces whatever Parameters held before. Only the TsState entry is
            // typed TsOprosa; the other 15 are Ti. The current labels are literal strings, while
            // the voltage and power labels come from Localization.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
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
                new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel)
            };
            // Called last, after AetModel and Parameters are both assigned, so Init sees this
            // class's full list rather than an empty or base-built one.
            Init();
        }
    }

    /// <summary>
    /// Extends the 200 list with reactive and apparent power entries, ending at 27 entries.
    /// </summary>
    public class Aet300Device : AetDevice
    {
        #region Implementation of IDevice

        /// <summary>
        /// Same Type value as the 200 and 400; the model difference lives only in AetModel and the
        /// parameter list.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;

        #endregion

        /// <summary>
        /// The constructor follows the same order as the 200: call the base with the model, set
        /// AetModel, build Parameters, then call Init.
        /// </summary>
        public Aet300Device(EnmuViewModel viewModel) : base(viewModel, AetModel.AET300)
        {
            // Set before the parameter list, matching the 200, so AetModel reads AET300 throughout
            // the rest of the constructor.
            AetModel = AetModel.AET300;
            // The first 16 entries match the 200 list in the same order. Entries 17 to 20 are
            // reactive power (phases A, B, C, total). Entries 21 to 24 are apparent power (A, B,
            // C, total). Entries 25 to 27 reuse the reactive phase A, B and C labels.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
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
                new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel)
            };
            // Must stay after the Parameters assignment, as in the other two classes, so Init
            // works on these 27 entries.
            Init();
        }
    }

    /// <summary>
    /// Largest list: the 300 list plus a frequency entry, 28 entries in all.
    /// </summary>
    public class Aet400Device : AetDevice
    {
        #region Implementation of IDevice

        /// <summary>
        /// Same Type value as the other two variants.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;

        #endregion

        /// <summary>
        /// Uses the same construction order as the 200 and 300: base call, AetModel, Parameters,
        /// then Init.
        /// </summary>
        public Aet400Device(EnmuViewModel viewModel) : base(viewModel, AetModel.AET400)
        {
            // Same reassignment pattern as the other classes, so AetModel reads AET400 before the
            // list is built.
            AetModel = AetModel.AET400;
            // Entries 1 to 27 repeat the 300 list in the same order, and the frequency entry is
            // appended at the end. A new entry added to the shared part has to be added to each
            // class's list separately.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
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
                new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel)
            };
            // Runs once the 28-entry list is in place, the same final step as in the 200 and 300
            // constructors.
            Init();
        }
    }
}

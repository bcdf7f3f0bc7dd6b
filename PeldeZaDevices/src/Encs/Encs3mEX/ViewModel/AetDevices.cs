/*
 * Defines three device view models that differ only in the model value they carry and in how many
 * readings they expose. Each constructor passes its view model and model value to the AetDevice
 * base and sets AetModel to that same value. It then fills Parameters with one TsOprosa entry
 * followed by Ti entries, and only then calls Init. The lists nest: the sixteen AET200 entries
 * open the AET300 list, and the twenty-seven AET300 entries open the AET400 list. Every
 * ParameterAddress receives the owning device and the shared view model.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Smallest variant, with the state entry plus voltages, currents and active powers: sixteen
    /// parameters in all, indices 0 through 15.
    /// </summary>
    public class Aet200Device : AetDevice
    {
        /// <summary>
        /// All three variants report the same polling type, so code that branches on Type cannot
        /// tell them apart; only AetModel and the length of Parameters differ.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;
        /// <summary>
        /// The same viewModel goes to the base constructor and to every ParameterAddress, so each
        /// entry refers back to the view model its device was built with.
        /// </summary>
        public Aet200Device(Encs3mEXViewModel viewModel) : base(viewModel, AetModel.AET200)
        {
            // The model is assigned here as well as passed to the base, so AetModel holds AET200
            // from this point on, whatever the base constructor did with its argument.
            AetModel = AetModel.AET200;

            // Parameters is replaced with a fresh collection rather than appended to. Entry 0 is
            // the only TsOprosa entry and the rest are Ti, in an order that the larger variants
            // repeat for their shared readings.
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
            };

            // Init runs last, after AetModel and Parameters are both assigned. Moving it above
            // those assignments would let it run before this variant's list exists.
            Init();
        }
    }

    /// <summary>
    /// Middle variant: the sixteen AET200 entries in the same order, then eleven more Ti entries
    /// with reactive and apparent power labels, twenty-seven in all.
    /// </summary>
    public class Aet300Device : AetDevice
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;
        public Aet300Device(Encs3mEXViewModel viewModel) : base(viewModel, AetModel.AET300)
        {
            // As in the AET200 constructor, the property is set explicitly so it matches the value
            // handed to the base.
            AetModel = AetModel.AET300;
            // Indices 0 to 15 match the AET200 list exactly. Indices 16 to 19 carry reactive power
            // labels, 20 to 23 apparent power labels, and 24 to 26 the phase A, B and C reactive
            // labels once more.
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
            };

            // Called only after the twenty-seven-entry list is in place, for the same reason as in
            // the AET200 constructor.
            Init();
        }
    }

    /// <summary>
    /// Largest variant: the twenty-seven AET300 entries followed by a frequency reading,
    /// twenty-eight in all.
    /// </summary>
    public class Aet400Device : AetDevice
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Aet;
        public Aet400Device(Encs3mEXViewModel viewModel) : base(viewModel, AetModel.AET400)
        {
            // The explicit assignment keeps AetModel equal to the AET400 value passed to the base.
            AetModel = AetModel.AET400;
            // This list is identical to the AET300 list through index 26, and index 27, the
            // frequency reading, is the only addition. A change to any shared entry has to be
            // repeated in all three constructors to keep the positions aligned.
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

                new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
            };

            // Init again comes last, so it runs after the full twenty-eight-entry list has been
            // assigned.
            Init();
        }
    }
}

/*
 * Defines four AET device models, 100, 200, 300 and 400, as AetDevice subclasses. They differ only
 * in the model they pass on and in the parameter list they build. Each constructor passes its
 * model to the base constructor, sets the AetModel property to the same value, fills Parameters
 * and then calls Init, in that order. The lists grow from model to model: each starts with the
 * same twelve entries, one TsOprosa state and eleven Ti voltage and current readings. Later models
 * append power readings, and the 400 also adds a frequency reading. All four report the same
 * polling type, so only AetModel tells them apart.
 */
using System;
using System.Collections.ObjectModel;
using System.Timers;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Smallest model, with twelve parameters: the poll-state entry, four phase voltages including
    /// the zero phase, four currents and three line voltages.
    /// </summary>
    public class Aet100Device : AetDevice
    {
        /// <summary>
        /// Gives the same value as the other three models; the model itself is carried by AetModel,
        /// not by Type.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }

        /// <summary>
        /// The model is handed to AetDevice here and then set again on the property inside the
        /// body.
        /// </summary>
        public Aet100Device(Encs3mV2ViewModel viewModel) : base(viewModel, AetModel.AET100)
        {
            // Assigned after the base constructor has finished, so the property already reads
            // AET100 when Parameters is built and Init runs.
            AetModel = AetModel.AET100;
            // Index 0 is the TsOprosa entry and indexes 1 to 11 are Ti readings. The units are
            // part of the labels, which is why the current labels carry ", A" inline.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, viewModel),

                new ParameterAddress(Localization.VoltageLineABWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
            };
            // Called last, once both AetModel and Parameters are set.
            Init();
        }


    }
    /// <summary>
    /// Sixteen parameters: the twelve of the AET100 in the same order, followed by four active
    /// power readings.
    /// </summary>
    public class Aet200Device : AetDevice
    {
        /// <summary>
        /// Same polling type as every AET model; use AetModel to tell this one apart.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }

        /// <summary>
        /// The model value goes to the base constructor and is then also stored on the property.
        /// </summary>
        public Aet200Device(Encs3mV2ViewModel viewModel) : base(viewModel, AetModel.AET200)
        {
            // Assigned before Parameters and Init, so both run with AET200 already set.
            AetModel = AetModel.AET200;
            // Entries 0 to 11 match Aet100Device one for one; entries 12 to 15 are active power
            // for phases A, B and C and the total.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, viewModel),

                new ParameterAddress(Localization.VoltageLineABWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitV,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
            };
            // Init sees the complete sixteen-entry list.
            Init();
        }



    }
    /// <summary>
    /// Twenty-seven parameters: the sixteen of the AET200, then reactive power for three phases and
    /// the total, apparent power for three phases and the total, and three more reactive power
    /// phase entries.
    /// </summary>
    public class Aet300Device : AetDevice
    {
        /// <summary>
        /// Same polling type as the other AET models.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }
        /// <summary>
        /// Passes AET300 to the base constructor before the body runs.
        /// </summary>
        public Aet300Device(Encs3mV2ViewModel viewModel) : base(viewModel, AetModel.AET300)
        {
            // Set before the list is built, so AetModel already reads AET300 during Init.
            AetModel = AetModel.AET300;
            // Count: 16 entries as in the AET200, plus 4 reactive, 4 apparent and 3 more reactive,
            // gives 27, so the last index is 26.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState,ParameterTypeEnum.TsOprosa,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhase0WithUnitV,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, viewModel),

                new ParameterAddress(Localization.VoltageLineABWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitV,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),

            };
            // Init runs once the twenty-seven entries are in place.
            Init();
        }


    }
    /// <summary>
    /// Twenty-eight parameters: the AET300 list in the same order, with a frequency reading added
    /// as the last entry at index 27.
    /// </summary>
    public class Aet400Device : AetDevice
    {
        /// <summary>
        /// Same polling type as the other AET models; AetModel is what identifies this one as the
        /// 400.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }

        /// <summary>
        /// Passes AET400 to AetDevice, and the body sets it again on the property.
        /// </summary>
        public Aet400Device(Encs3mV2ViewModel viewModel) : base(viewModel, AetModel.AET400)
        {
            // Assigned before Parameters, so the model is known by the time Init runs.
            AetModel = AetModel.AET400;
            // Entries 0 to 26 repeat Aet300Device in the same order; the frequency reading comes
            // last, so the earlier indexes stay the same as in the smaller models.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState,ParameterTypeEnum.TsOprosa,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltagePhase0WithUnitV,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, viewModel),

                new ParameterAddress(Localization.VoltageLineABWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitV,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitV,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,ParameterTypeEnum.Ti,this, viewModel),

                new ParameterAddress(Localization.FrequencyWithUnitHz,ParameterTypeEnum.Ti,this, viewModel),
            };
            // Called last, after both the model and the twenty-eight-entry list are set.
            Init();
        }


    }
}

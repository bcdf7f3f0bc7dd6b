/*
 * Base view model for ABB Ekip circuit breakers polled over Modbus, where the selected breaker
 * model decides which signals and measurements the device exposes. The model has no field of its
 * own: it lives in the first byte of the inherited Password array. Every write through the
 * AbbEkipModel setter rebuilds the parameter list via UpdateParameters. That method picks a fixed
 * list per model, runs Init on it, raises a Parameters change and then asks the view model's
 * ChannelsAdressing, when present, to refresh. The per-model subclasses pass their model to this
 * constructor and then assign the same lists again themselves.
 */
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class AbbEkipDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;
        /// <summary>
        /// Returns Visible for every model.
        /// </summary>
        public override Visibility AbbEkipVisibility { get => Visibility.Visible; }
        /// <summary>
        /// Because the model is stored in Password[0], anything that copies or persists the
        /// Password bytes carries the model along. Password must have at least one element before
        /// this property is read or written.
        /// </summary>
        public AbbEkipModel AbbEkipModel
        {
            get
            {
                // A byte that matches no enum member still casts without error, and
                // UpdateParameters then takes its default branch.
                return (AbbEkipModel)Password[0];
            }
            set
            {
                Password[0] = (byte)value;
                // Every assignment, even of the current value, rebuilds Parameters, so existing
                // ParameterAddress objects are replaced rather than kept.
                UpdateParameters();
            }
        }

        /// <summary>
        /// Lists the five models that have their own branch in UpdateParameters, in the order
        /// EMAX2, EMAX2_2_withControl, EMAX2_2, TMAX_XT, TMAX_T5.
        /// </summary>
        public List<AbbEkipModel> AbbEkipModels { get; set; }

        public AbbEkipDevice(Encs3mV2ViewModel viewModel, AbbEkipModel type) : base(viewModel)
        {
            AbbEkipModels = new List<AbbEkipModel>() { AbbEkipModel.EMAX2, AbbEkipModel.EMAX2_2_withControl, AbbEkipModel.EMAX2_2,
                AbbEkipModel.TMAX_XT, AbbEkipModel.TMAX_T5, };
            // Runs after the Device base constructor and goes through the setter, so a new device
            // already has the parameter list for type.
            AbbEkipModel = type;
        }

        public override void CopySpecific(Device device)
        {
            // Throws InvalidCastException when device is not an AbbEkipDevice. Copying goes
            // through the setter, so the target's list is rebuilt for the copied model rather than
            // taken from the source.
            AbbEkipModel = ((AbbEkipDevice)device).AbbEkipModel;
        }

        /// <summary>
        /// Replaces Parameters with a new collection chosen by the model: EMAX2 gets 20 entries,
        /// EMAX2_2 and EMAX2_2_withControl get 7, TMAX_XT gets 6 and TMAX_T5 gets 9, and any other
        /// value gets the 20-entry default. Each list starts with the TsOprosa polling-state entry,
        /// then the Ts switch signals, then the Ti measurements.
        /// </summary>
        public override void UpdateParameters()
        {
            switch (AbbEkipModel)
            {
                case AbbEkipModel.EMAX2:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("U3o", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.ApparentPowerWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("cos", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.ActiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.ReactiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // This list and the EMAX2_2 one are identical.
                case AbbEkipModel.EMAX2_2_withControl:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                case AbbEkipModel.EMAX2_2:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // Drops the SwitchOff signal, leaving two Ts entries and the three phase currents.
                case AbbEkipModel.TMAX_XT:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // Like TMAX_XT, without SwitchOff, plus the three phase voltages.
                case AbbEkipModel.TMAX_T5:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                    {
                        new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // Used for model bytes outside the five listed models. It has the same 20 entries
                // as EMAX2, but cos sits right after U3o, so indexes 14 to 17 hold different
                // parameters than in the EMAX2 list.
                default:
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
                        {
                            new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                            new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                            new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                            new ParameterAddress(Properties.Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                            new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress("U3o", ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress("cos", ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.ApparentPowerWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.ActiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel),
                            new ParameterAddress(Properties.Localization.ReactiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel),
                        };
                    break;
            }
            // Init has already run on the new collection by the time listeners receive the
            // Parameters change.
            Init();
            OnPropertyChanged("Parameters");

            // When ChannelsAdressing is null, only this device's list is rebuilt and no channel
            // addressing refresh happens.
            if (_viewModel.ChannelsAdressing != null)
            {
                _viewModel.ChannelsAdressing.UpdateParameters();
            }
        }

        public override void UpdateVersion()
        {
        }
    }
}

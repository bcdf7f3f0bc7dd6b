/*
 * Base for the ABB Ekip trip units, polled over MODBUS. The selected model is kept as a single
 * byte in Password[0] rather than in a field, so it shares storage with the password bytes and
 * changes whenever Password[0] does. Every assignment to AbbEkipModel rebuilds the Parameters list
 * for that model through UpdateParameters, runs Init, raises the Parameters change and asks the
 * view model's ChannelsAdressing, if present, to refresh. The constructor sets the model from its
 * argument, so a device starts with a matching list; subclasses then set the same model and
 * replace the list with an identical one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Расцепители ABB EKIP 
    /// </summary>
    public class AbbEkipDevice : Device
    {
        /// <inheritdoc/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;

        /// <inheritdoc/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

        /// <inheritdoc/>
        public override Visibility AbbEkipVisibility => Visibility.Visible;

        /// <inheritdoc/>
        public AbbEkipModel AbbEkipModel
        {
            // Reads the model back from Password[0]. A byte that matches none of the five listed
            // models still casts to an AbbEkipModel and sends UpdateParameters to its default
            // list.
            get { return (AbbEkipModel) Password[0]; }
            set
            {
                // Narrows the enum to one byte, so the round trip through Password[0] holds only
                // for model values 0–255.
                Password[0] = (byte) value;
                // Rebuilds Parameters on every set, even when the same model is assigned again, so
                // the previous ParameterAddress objects are replaced by new ones each time.
                UpdateParameters();
            }
        }

        /// <inheritdoc/>
        public List<AbbEkipModel> AbbEkipModels { get; set; }

        /// <inheritdoc/>
        public AbbEkipDevice(Encs3mEXViewModel viewModel, AbbEkipModel type) : base(viewModel)
        {
            // The five models that UpdateParameters handles with a case of its own, in a different
            // order from the switch. UpdateParameters does not read this list, and the public
            // setter allows it to be replaced.
            AbbEkipModels = new List<AbbEkipModel>
            {
                AbbEkipModel.EMAX2,
                AbbEkipModel.EMAX2_2_withControl,
                AbbEkipModel.EMAX2_2,
                AbbEkipModel.TMAX_XT,
                AbbEkipModel.TMAX_T5
            };

            // Runs through the setter, so the model byte is written and a matching parameter list
            // is built, initialised and announced before any subclass constructor body runs.
            AbbEkipModel = type;
        }

        /// <inheritdoc/>
        public override void CopySpecific(Device device)
        {
            // Throws InvalidCastException if device is not an AbbEkipDevice. Copying through the
            // setter also rebuilds this device's Parameters for the copied model, so copying from
            // an EMAX2 source leaves this device with the 20-entry EMAX2 list.
            this.AbbEkipModel = ((AbbEkipDevice)device).AbbEkipModel;
        }

        /// <summary>
        /// Обновить структуру параметров
        /// </summary>
        public override void UpdateParameters()
        {
            // Each case builds a new list that starts with the TsOprosa state entry, then Ts
            // switch states, then Ti measurements. The entry counts are EMAX2 20,
            // EMAX2_2_withControl 7, EMAX2_2 7, TMAX_XT 6, TMAX_T5 9, and default 20.
            switch (AbbEkipModel)
            {
                case AbbEkipModel.EMAX2:
                    // Same entries and order as the list in AbbEMAX2Device; keep the two in step.
                    this.Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("U3o", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("cos", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break;
                case AbbEkipModel.EMAX2_2_withControl:
                    // Identical to the EMAX2_2 case below: state entry, three switch states and
                    // three phase currents.
                    this.Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break;
                case AbbEkipModel.EMAX2_2:
                    this.Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break;
                case AbbEkipModel.TMAX_XT:
                    // TMAX_XT and TMAX_T5 have no SwitchOff entry, so their currents start at the
                    // fourth position instead of the fifth.
                    this.Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break;
                case AbbEkipModel.TMAX_T5:
                    // The six TMAX_XT entries plus the three phase voltages.
                    this.Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break;
                default:
                    // Reached only for a Password[0] value outside the five listed models. It has
                    // the same 20 labels as EMAX2, but cos comes right after U3o and ahead of the
                    // three powers, so positions 15–18 differ from the EMAX2 list.
                    this.Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("U3o", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("cos", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActivePowerWithUnitW, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactivePowerWithUnitVar, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ApparentPowerWithUnitVa, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ActiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress(Localization.ReactiveEnergyWithUnitVarH, ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break;
            }

            // Init runs once per rebuild, after Parameters holds the new list.
            this.Init();

            // Announced only after Init has run on the new list.
            OnPropertyChanged("Parameters");

            // Skipped when the view model has no ChannelsAdressing; otherwise it is told to
            // refresh only after this device's new list is in place.
            if (_viewModel.ChannelsAdressing != null)
            {
                _viewModel.ChannelsAdressing.UpdateParameters();
            }
        }

        /// <inheritdoc/>
        public override void UpdateVersion()
        {
           
        }
    }
}

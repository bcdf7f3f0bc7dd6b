/*
 * Base view model for the AbbEkip device family, which is polled over Modbus. It keeps the
 * selected model and keeps the list of polled points in step with it. The model has no field of
 * its own and lives in the first byte of the inherited Password array, so anything that writes
 * Password[0] changes the model this class reports. Each assignment to AbbEkipModel runs
 * UpdateParameters, which replaces Parameters with that model's fixed list, calls Init, announces
 * the change and asks the view model's channel addressing to refresh. The constructor assigns the
 * model, so this whole flow already runs once during construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AbbEkipDevice : Device
    {
        /// <summary>
        /// Each subclass overrides Type with this same value, so only AbbEkipModel distinguishes
        /// the models.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.AbbEkip; } }
        /// <summary>
        /// Every model in this family uses the Modbus protocol; the subclasses do not override
        /// this.
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;
        public override Visibility AbbEkipVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Выбранная модель устройства
        /// </summary>
        public AbbEkipModel AbbEkipModel
        {
            // Reads the model back from Password[0]. Any byte value casts, and one that names none
            // of the five handled models falls to the default case of UpdateParameters.
            get { return (AbbEkipModel)Password[0]; }
            set
            {
                // Stores the model in the password bytes instead of a field. Only byte 0 is
                // written, and the rest of Password is left as it was.
                Password[0] = (byte)value;
                // Rebuilding here keeps Parameters matching the model on every assignment,
                // including the ones in the constructor and in CopySpecific.
                UpdateParameters();
            }
        }
        /// <summary>
        /// Список доступных моделей устройства
        /// </summary>
        public List<AbbEkipModel> AbbEkipModels
        {
            get;
            set;
        }

        public AbbEkipDevice(Encm3V5ViewModel viewModel, AbbEkipModel type) : base(viewModel)
        {
            // Holds exactly the five models that have their own case in UpdateParameters. Adding a
            // model means adding it both here and as a case there.
            AbbEkipModels = new List<AbbEkipModel>()
            {
                AbbEkipModel.EMAX2,
                AbbEkipModel.EMAX2_2_withControl,
                AbbEkipModel.EMAX2_2,
                AbbEkipModel.TMAX_XT,
                AbbEkipModel.TMAX_T5

            };
            // Runs the setter, so this base constructor already builds Parameters, calls Init and
            // notifies. Subclasses that assign the model and a list again repeat this work, and
            // their last assignment decides the final list.
            AbbEkipModel = type;
        }

        public override void CopySpecific(Device device)
        {
            // The source must be an AbbEkipDevice, or the cast throws InvalidCastException.
            // Copying through the property rebuilds this device's Parameters from the copied model
            // rather than taking over the source's list.
            AbbEkipModel = ((AbbEkipDevice)device).AbbEkipModel;
        }

        public override void UpdateParameters()
        {
            // Picks a fixed point list for each model. Every list starts with the TsOprosa state
            // point, SwitchOn and TrippedProtection; the models differ in whether SwitchOff,
            // voltages, powers and energies follow. Entry counts are EMAX2 20, EMAX2_2_withControl
            // 7, EMAX2_2 7, TMAX_XT 6, TMAX_T5 9 and default 20.
            switch (AbbEkipModel)
            {
                case Encm3V5.ViewModel.AbbEkipModel.EMAX2:
                    // The same 20 entries in the same order as the list in AbbEMAX2Device's
                    // constructor; keep the two in step.
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Properties.Localization .TsState,                      ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOn,                    this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.TrippedProtection,           this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOff,                   this,                       _viewModel),
                        new ParameterAddress("Ia, A",                                               ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ib, A",                                               ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ic, A",                                               ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineABWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineBCWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineCAWithUnitV,       ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("U3o",                                                 ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ActivePowerWithUnitW,          ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ReactivePowerWithUnitVar,      ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ApparentPowerWithUnitVa,       ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("cos",                                                 ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ActiveEnergyWithUnitVarH,      ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ReactiveEnergyWithUnitVarH,    ParameterTypeEnum.Ti,       this, _viewModel)
                    };
                    break;
                // Identical to the EMAX2_2 case below, because the two models share their points.
                case Encm3V5.ViewModel.AbbEkipModel.EMAX2_2_withControl:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Properties.Localization.TsState,                   ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOn,                this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.TrippedProtection,       this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOff,               this,                       _viewModel),
                        new ParameterAddress("Ia, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ib, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ic, A",                                           ParameterTypeEnum.Ti,       this, _viewModel)
                    };
                    break;
                case Encm3V5.ViewModel.AbbEkipModel.EMAX2_2:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Properties.Localization.TsState,                   ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOn,                this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.TrippedProtection,       this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOff,               this,                       _viewModel),
                        new ParameterAddress("Ia, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ib, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ic, A",                                           ParameterTypeEnum.Ti,       this, _viewModel)
                    };
                    break;
                // The TMAX models have no SwitchOff point, so both of their lists go from
                // TrippedProtection straight to the currents.
                case Encm3V5.ViewModel.AbbEkipModel.TMAX_XT:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Properties.Localization.TsState,                   ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOn,                this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.TrippedProtection,       this,                       _viewModel),
                        new ParameterAddress("Ia, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ib, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ic, A",                                           ParameterTypeEnum.Ti,       this, _viewModel)
                    };
                    break;
                // The TMAX_XT set plus the three phase voltages, 9 entries in all.
                case Encm3V5.ViewModel.AbbEkipModel.TMAX_T5:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Properties.Localization.TsState,                   ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOn,                this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.TrippedProtection,       this,                       _viewModel),
                        new ParameterAddress("Ia, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ib, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ic, A",                                           ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV,    ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV,    ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV,    ParameterTypeEnum.Ti,       this, _viewModel)
                    };
                    break;
                // Reached when Password[0] holds a byte that matches none of the five cases. It
                // lists the same 20 points as EMAX2 but puts cos before the three powers, so the
                // point order differs from the EMAX2 case.
                default:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Properties.Localization.TsState,                       ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOn,                    this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.TrippedProtection,           this,                       _viewModel),
                        new ParameterAddressTs(Properties.Localization.SwitchOff,                   this,                       _viewModel),
                        new ParameterAddress("Ia, A",                                               ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ib, A",                                               ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("Ic, A",                                               ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineABWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineBCWithUnitV,        ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.VoltageLineCAWithUnitV,       ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("U3o",                                                 ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress("cos",                                                 ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ActivePowerWithUnitW,          ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ReactivePowerWithUnitVar,      ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ApparentPowerWithUnitVa,       ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ActiveEnergyWithUnitVarH,      ParameterTypeEnum.Ti,       this, _viewModel),
                        new ParameterAddress(Properties.Localization.ReactiveEnergyWithUnitVarH,    ParameterTypeEnum.Ti,       this, _viewModel)
                    };
                    break;
            }
            // Init is called after every rebuild, because the new list replaces the old one
            // entirely.
            Init();
            // The change is raised after Init has run on the new list.
            OnPropertyChanged("Parameters");
            // Channel addressing is refreshed only when the view model holds one; when it is null
            // the refresh is skipped and the rebuild still completes.
            if (_viewModel.ChannelsAdressing != null)
            {
                _viewModel.ChannelsAdressing.UpdateParameters();
            }
        }
        /// <summary>
        /// Does nothing for this family, because here the model selection, not a version, drives
        /// the parameter list and visibilities.
        /// </summary>
        public override void UpdateVersion()
        {
            
        }
    }
}

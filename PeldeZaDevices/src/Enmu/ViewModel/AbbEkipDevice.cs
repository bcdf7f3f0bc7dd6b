/*
 * Models ABB Ekip breaker releases polled over MODBUS, where one class covers several hardware
 * variants and the variant decides which parameters are polled. The selected variant lives in the
 * first byte of the inherited Password buffer. Setting AbbEkipModel writes that byte and calls
 * UpdateParameters, which rebuilds Parameters for the variant, calls Init, raises a change
 * notification and refreshes the view model's channel addressing when it exists. Each subclass
 * fixes one variant: its constructor passes the variant to the base constructor, sets it again,
 * then assigns a list equal to that variant's switch branch and calls Init.
 */
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// Type reports AbbEkip for this class and for every subclass here, so only the stored model
    /// byte distinguishes EMAX2 from TMAX devices.
    /// </summary>
    public class AbbEkipDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.AbbEkip;
            }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.MODBUS;
            }
        }

        public override Visibility AbbEkipVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// The model is stored as one byte, so its enum value must fit in 0 to 255 to read back
        /// unchanged. Reading casts whatever byte is in Password[0]. A byte that matches none of
        /// the listed variants therefore sends UpdateParameters to its default branch.
        /// </summary>
        public AbbEkipModel AbbEkipModel
        {
            get
            {
                return (AbbEkipModel)Password[0];
            }
            set
            {
                Password[0] = (byte)value;
                // Every assignment rebuilds the parameter list, even when the model is unchanged,
                // and replaces the existing ParameterAddress instances with new ones.
                UpdateParameters();
            }
        }

        /// <summary>
        /// The choices offered for model selection. The constructor fills it with the five variants
        /// that have their own branches in UpdateParameters.
        /// </summary>
        public List<AbbEkipModel> AbbEkipModels {get; set;}

        public AbbEkipDevice(EnmuViewModel viewModel, AbbEkipModel type)
            : base(viewModel)
        {
            // The list is filled before AbbEkipModel is assigned. That assignment runs
            // UpdateParameters, which reads _viewModel, and the base(viewModel) initializer is
            // guaranteed to have completed by this point.
            AbbEkipModels = new List<AbbEkipModel>{
                AbbEkipModel.EMAX2,
                AbbEkipModel.EMAX2_2_withControl,
                AbbEkipModel.EMAX2_2,
                AbbEkipModel.TMAX_XT,
                AbbEkipModel.TMAX_T5
                };
            // Parameters is built here through the property setter, not assigned directly by this
            // constructor.
            AbbEkipModel = type;
        }

        /// <summary>
        /// Casts the source to AbbEkipDevice, so passing any other Device type throws
        /// InvalidCastException. Copying the model rebuilds this device's own parameter list for
        /// that variant; the source's ParameterAddress objects are not copied.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            AbbEkipModel = ((AbbEkipDevice)device).AbbEkipModel;
        }

        /// <summary>
        /// Each branch builds a fresh collection that starts with the TsOprosa state entry, then Ts
        /// switch-state entries, then Ti measurements. Sizes: EMAX2 20, EMAX2_2 and
        /// EMAX2_2_withControl 7 each, TMAX_XT 6, TMAX_T5 9, default 20.
        /// </summary>
        public override void UpdateParameters()
        {
            switch(AbbEkipModel)
            {
                // EMAX2 lists four state entries, three currents, three phase and three line
                // voltages, U3o, active, reactive and apparent power, cos, and two energies,
                // twenty in all.
                case AbbEkipModel.EMAX2:
                    Parameters = new ObservableCollection<ParameterAddress>()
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
                // The two EMAX2_2 variants produce identical lists: the state entry, three switch
                // entries and three phase currents.
                case AbbEkipModel.EMAX2_2_withControl:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                case AbbEkipModel.EMAX2_2:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel),
                    };
                    break;
                // TMAX_XT has no SwitchOff entry, so its currents sit one position earlier than in
                // the EMAX2 lists: Ia is at index 3 here and at index 4 there.
                case AbbEkipModel.TMAX_XT:
                    Parameters = new ObservableCollection<ParameterAddress>()
                    {
                        new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, _viewModel),
                        new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, _viewModel),
                        new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, _viewModel),
                        new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, _viewModel)
                    };
                    break ;
                // TMAX_T5 is the TMAX_XT list plus the three phase voltages, nine entries in
                // total.
                case AbbEkipModel.TMAX_T5:
                    Parameters = new ObservableCollection<ParameterAddress>()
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
                // Any other value, including a stored byte that matches no listed variant, gets a
                // twenty-entry list. It differs from EMAX2 only in putting cos before the three
                // powers: cos is at index 14 here and at index 17 in the EMAX2 branch.
                default:
                    Parameters = new ObservableCollection<ParameterAddress>()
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

            // Init runs after the new collection is assigned, and the Parameters change is then
            // raised explicitly.
            Init();
            OnPropertyChanged(nameof(Parameters));

            // The null check lets a rebuild proceed when the view model has no ChannelsAdressing.
            // Without it, that case would throw a NullReferenceException here.
            if (_viewModel.ChannelsAdressing != null)
            {
                _viewModel.ChannelsAdressing.UpdateParameters();
            }
        }

        /// <summary>
        /// No version-specific behaviour for ABB Ekip devices.
        /// </summary>
        public override void UpdateVersion()
        {
        }
    }

    /// <summary>
    /// Fixed EMAX2 variant. Its constructor runs UpdateParameters twice, once through the base
    /// constructor and once through its own AbbEkipModel assignment. It then replaces Parameters
    /// once more and calls Init. This final replacement does not itself call OnPropertyChanged or
    /// ChannelsAdressing.UpdateParameters.
    /// </summary>
    public class AbbEMAX2Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.AbbEkip;
            }
        }

        public AbbEMAX2Device(EnmuViewModel viewModel)
            : base(viewModel, AbbEkipModel.EMAX2)
        {
            // Setting the same model again runs UpdateParameters a second time, because the setter
            // does not compare the new value with the current one.
            AbbEkipModel = AbbEkipModel.EMAX2;
            // The same twenty entries in the same order as the EMAX2 branch of UpdateParameters.
            // Keep the two in step if either changes.
            Parameters = new ObservableCollection<ParameterAddress>()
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
            // Init runs on this final collection; the earlier UpdateParameters calls ran Init on
            // collections that have now been replaced.
            Init();
        }
    }

    /// <summary>
    /// EMAX2_2 variant. Its seven-entry list equals the EMAX2_2 branch of UpdateParameters.
    /// </summary>
    public class AbbEMAX2_2Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.AbbEkip;
            }
        }

        public AbbEMAX2_2Device(EnmuViewModel viewModel)
            : base(viewModel, AbbEkipModel.EMAX2_2)
        {
            AbbEkipModel = AbbEkipModel.EMAX2_2;
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
            };
            Init();
        }
    }

    /// <summary>
    /// Same seven entries as AbbEMAX2_2Device; only the stored model byte differs.
    /// </summary>
    public class AbbEMAX2_2_withControlDevice : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.AbbEkip;
            }
        }

        public AbbEMAX2_2_withControlDevice(EnmuViewModel viewModel)
            : base(viewModel, AbbEkipModel.EMAX2_2_withControl)
        {
            AbbEkipModel = AbbEkipModel.EMAX2_2_withControl;
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.SwitchOff, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel)
            };
            Init();
        }
    }

    /// <summary>
    /// TMAX_T5 variant. Its nine entries match the TMAX_T5 branch of UpdateParameters.
    /// </summary>
    public class AbbTMAX_T5Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.AbbEkip;
            }
        }

        public AbbTMAX_T5Device(EnmuViewModel viewModel)
            : base(viewModel, AbbEkipModel.TMAX_T5)
        {
            AbbEkipModel = AbbEkipModel.TMAX_T5;
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel)
            };
            Init();
        }
    }

    /// <summary>
    /// TMAX_XT variant. Its six entries match the TMAX_XT branch and have no SwitchOff entry.
    /// </summary>
    public class AbbTMAX_XTDevice : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.AbbEkip;
            }
        }

        public AbbTMAX_XTDevice(EnmuViewModel viewModel)
            : base(viewModel, AbbEkipModel.TMAX_XT)
        {
            AbbEkipModel = AbbEkipModel.TMAX_XT;
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel)
            };
            Init();
        }
    }
}

/*
 * Defines two polling-device view models for the Encm3V5 configuration screen. Each is a Device
 * subclass that reports its device type and protocol, builds its own Parameters list in the
 * constructor, and then calls Init. EnipDevice keeps two option flags in bytes 0 and 2 of the
 * inherited Password array, and its parameter list never changes. InternalDevice has no address
 * and builds its Ts, Tu and DO lists from the firmware version in deviceInformation. Its
 * InternalTuType setter grows or trims the trailing Tu entries, then refreshes parameter names and
 * channel addressing. UpdateVersion raises visibility notifications, and CopySpecific copies
 * device-specific settings from another instance of the same class.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Device polled over FT3 whose parameter set is fixed; unlike InternalDevice below, it does
    /// not look at the firmware version.
    /// </summary>
    public class EnipDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Enip; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public override Visibility FilterAmpVoltVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Stored in byte 0 of Password: any nonzero byte reads as true. The setter writes 1 for
        /// true or 0 for false, then notifies so bound controls refresh.
        /// </summary>
        public bool FilterAmpVolt
        {
            get
            {
                return Convert.ToBoolean(Password[0]);
            }
            set
            {
                Password[0] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FilterAmpVolt));
            }
        }

        /// <summary>
        /// Encm3V5Features decides from this device whether the option is shown. The answer can
        /// change with the version, which is why UpdateVersion re-raises it.
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility
        {
            get { return Encm3V5Features.FreqTwoSignAfterDotVisibility(this); }
        }

        /// <summary>
        /// Same scheme as FilterAmpVolt, but on byte 2 of Password.
        /// </summary>
        public bool FreqTwoSignAfterDot
        {
            get
            {
                return Convert.ToBoolean(Password[2]);
            }
            set
            {
                Password[2] = Convert.ToByte(value);
                OnPropertyChanged(nameof(FreqTwoSignAfterDot));
            }
        }

        public EnipDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // Builds the list in this order: one TsOprosa entry, eight Ts inputs numbered 01 to
            // 08, 35 Ti measurements and two Tu outputs created by Encm3V5Features.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 01", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 02", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 03", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 04", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 05", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 06", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 07", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 08", this, viewModel),
                new ParameterAddress($"{Localization.FrequencyWithUnitHz}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltagePhaseAWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerPhaseAWithUnitW}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerPhaseAWithUnitVar}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerTotalWithUnitW}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltagePhaseBWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerPhaseBWithUnitW}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerPhaseBWithUnitVar}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltagePhaseCWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerPhaseCWithUnitW}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerPhaseCWithUnitVar}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerTotalWithUnitVar}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActiveEnergyImportWithUnitVarH}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActiveEnergyExportWithUnitVarH}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactiveEnergyImportWithUnitVarH}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactiveEnergyExportWithUnitVarH}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltageLineAverageWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltagePhaseAverageWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.CurrentAverageWithUnitA}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltageLineABWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltageLineCAWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltageLineBCWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"cos a", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"cos b", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"cos c", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.CosinusAverage}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ApparentPowerPhaseAWithUnitVa}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ApparentPowerPhaseBWithUnitVa}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ApparentPowerPhaseCWithUnitVa}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ApparentPowerTotalWithUnitVa}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltageFirstHarmonicWithUnitV}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("I1_, A", ParameterTypeEnum.Ti, this, viewModel),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 01", this),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 02", this),
            };

            // Init is called only once Parameters holds the complete list.
            Init();
        }

        /// <summary>
        /// Only re-announces the frequency-format visibility; the stored FreqTwoSignAfterDot byte
        /// is left unchanged.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException if the source is not an EnipDevice.
            // FilterAmpVolt is assigned through its setter, so this also writes Password[0] and
            // raises a notification.
            EnipDevice deviceTyped = (EnipDevice)device;
            FilterAmpVolt = deviceTyped.FilterAmpVolt;
        }
    }
    /// <summary>
    /// Device for the controller's own inputs and outputs: protocol None, no address (IsHasAddress
    /// is false), the TsOprosa option hidden and the internal settings shown.
    /// </summary>
    public class InternalDevice : Device
    {
        /// <summary>
        /// Backing field for InternalTuType; the constructor sets it to 0 or 1 through the setter.
        /// </summary>
        private byte _internalTuType;

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Internal; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.None; }
        }

        public override bool IsHasAddress
        {
            get { return false; }
        }

        public override Visibility DisableTsOprosaVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override Visibility InternalSettingsVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility InternalDIVisibility
        {
            get
            {
                // The DI panel and the Tu-type selector are shown only when Encm3V5Features
                // reports support for the current view model.
                return Encm3V5Features.DeviceInternalDIIsSupport(_viewModel) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility InternalTuTypeVisibility
        {
            get
            {
                return Encm3V5Features.DeviceInternalTuTypeSupport(_viewModel) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public ObservableCollection<string> ListInternalTuType { get; set; }

        public string InternalTuTypeDescription { get { return Localization.TuType; } }

        /// <summary>
        /// Indexes the two-entry ListInternalTuType by InternalTuType, so only values 0 and 1
        /// resolve: 0 maps to OneCommonDO and 1 to ThreeIndependentDO.
        /// </summary>
        public string InternalTuTypeToolTip { get { return ListInternalTuType[InternalTuType]; } }

        /// <summary>
        /// Selects how the Tu outputs are exposed and reshapes the tail of Parameters to match. It
        /// relies on the Tu entries being the last items in Parameters, as the constructor builds
        /// them.
        /// </summary>
        public byte InternalTuType
        {
            get { return _internalTuType; }
            set
            {
                _internalTuType = value;
                OnPropertyChanged(nameof(InternalTuType));
                // Mode 0 keeps one Tu by removing countTu - 1 entries from the end. With firmware
                // 10 or later there are four Tu, so Tu 04, 03 and 02 are removed and Tu 01
                // remains.
                if (_internalTuType == 0)
                {
                    int countTu = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count;
                    for (int i = 0; i < countTu - 1; i++)
                    {
                        Parameters.RemoveAt(Parameters.Count - 1);
                    }
                }
                else if (_internalTuType == 1)
                {
                    // Mode 1 tops the Tu count up to three, naming each entry by its 1-based
                    // position padded to two digits. With one Tu present, i runs 1 and 2 and adds
                    // Tu 02 and Tu 03. If three or four are already present the loop does not run,
                    // and values other than 0 and 1 change no entries.
                    int countTu = Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count;
                    for (int i = countTu; i < 3; i++)
                    {
                        var newTu = Encm3V5Features.DeviceCreateParameterTu(_viewModel, $"{Localization.Tu} {(i + 1).ToString().PadLeft(2, '0')}", this);
                        // Each new entry goes through ParameterInit before it joins the
                        // collection, because the constructor's Init call has already run by the
                        // time this setter executes.
                        ParameterInit(newTu);
                        Parameters.Add(newTu);
                    }
                }
                // Every parameter's name is refreshed after any change, including when no entries
                // were added or removed.
                foreach (var parameter in Parameters)
                {
                    parameter.UpdateName();
                }
                // Channel addressing is re-synced only when the view model has one; otherwise this
                // step is skipped.
                if (_viewModel.ChannelsAdressing != null)
                {
                    _viewModel.ChannelsAdressing.UpdateParameters();
                }
            }
        }

        /// <summary>
        /// DO entries are three by default, with a fourth from firmware version 10. They are kept
        /// apart from Parameters, so the Tu-type setter never touches them.
        /// </summary>
        public ObservableCollection<InternalDeviceDO> ListParametersDO_DI { get; set; }

        public InternalDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // Entries are appended in a set order: TsOprosa, then Ts and virtual DO inputs, then
            // three analog Ti values, and the Tu outputs last, which the InternalTuType setter
            // depends on.
            Parameters = new ObservableCollection<ParameterAddress>
            {
            };

            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));
            Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 01", this, viewModel));
            Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 02", this, viewModel));
            Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 03", this, viewModel));
            Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 04", this, viewModel));
            Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 05", this, viewModel));
            Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 06", this, viewModel));
            Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 07", this, viewModel));
            // Firmware thresholds: 9 adds Ts 08 and virtual DO 01-03, 10 adds virtual DO 04, and
            // 14 adds the RS-232 Ts. For example, version 14 yields TsOprosa plus 13 Ts-type
            // entries, while version 8 yields TsOprosa plus seven.
            if (viewModel.deviceInformation.firmwareVersion.ver_proshivka >= 9)
            {
                Parameters.Add(new ParameterAddressTs($"{Localization.Ts} 08", this, viewModel));
                Parameters.Add(new ParameterAddressTs($"{Localization.VirtualDO} 01", this, viewModel));
                Parameters.Add(new ParameterAddressTs($"{Localization.VirtualDO} 02", this, viewModel));
                Parameters.Add(new ParameterAddressTs($"{Localization.VirtualDO} 03", this, viewModel));
            }
            if (viewModel.deviceInformation.firmwareVersion.ver_proshivka >= 10)
            {
                Parameters.Add(new ParameterAddressTs($"{Localization.VirtualDO} 04", this, viewModel));
            }
            if (viewModel.deviceInformation.firmwareVersion.ver_proshivka >= 14)
            {
                Parameters.Add(new ParameterAddressTs($"{Localization.Ts} RS-232", this, viewModel));
            }

            Parameters.Add(new ParameterAddress($"AI1, uA", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"AI2, uA", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress($"AI delta, uA", ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 01", this));
            Parameters.Add(Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 02", this));
            Parameters.Add(Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 03", this));
            // Tu 04 uses the same version-10 threshold as virtual DO 04 and DO 04, so version 10
            // and later start with four Tu entries before the Tu type is applied.
            if (viewModel.deviceInformation.firmwareVersion.ver_proshivka >= 10)
            {
                Parameters.Add(Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 04", this));
            }

            ListParametersDO_DI = new ObservableCollection<InternalDeviceDO>();
            ListParametersDO_DI.Add(new InternalDeviceDO("DO 01", this, viewModel));
            ListParametersDO_DI.Add(new InternalDeviceDO("DO 02", this, viewModel));
            ListParametersDO_DI.Add(new InternalDeviceDO("DO 03", this, viewModel));
            if (viewModel.deviceInformation.firmwareVersion.ver_proshivka >= 10)
            {
                ListParametersDO_DI.Add(new InternalDeviceDO("DO 04", this, viewModel));
            }

            // Init runs before DisableTsOprosa and the Tu type are set, so those later assignments
            // act on the initialised list.
            Init();

            // The TsOprosa option is forced on here, while DisableTsOprosaVisibility keeps its
            // control hidden.
            DisableTsOprosa = true;

            // The list is filled before InternalTuType is assigned, because the tooltip indexes it
            // by that value.
            ListInternalTuType = new ObservableCollection<string>();
            ListInternalTuType.Add(Localization.OneCommonDO);
            ListInternalTuType.Add(Localization.ThreeIndependentDO);
            // With Tu-type support the device starts in mode 0 and is trimmed to one Tu; without
            // it, mode 1 ensures at least three. Because the setter runs here, the Parameters
            // count after construction can differ from what the Add calls alone give.
            if (Encm3V5Features.DeviceInternalTuTypeSupport(_viewModel))
            {
                InternalTuType = 0;
            }
            else
            {
                InternalTuType = 1;
            }
        }

        public override void UpdateVersion()
        {
            // Re-announces the Tu-type visibility so bindings re-query Encm3V5Features after a
            // version change; InternalTuType and Parameters are left as they are.
            OnPropertyChanged(nameof(InternalTuTypeVisibility));
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws if the source is not an InternalDevice. The value is assigned
            // through the setter rather than the field, so the copy also reshapes the Tu entries
            // and refreshes names.
            InternalDevice deviceTyped = (InternalDevice)device;
            InternalTuType = deviceTyped.InternalTuType;
        }
    }
}

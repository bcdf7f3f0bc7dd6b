/*
 * Defines the Enip device type, polled over the FT3 protocol. It carries a fixed parameter table
 * and two option flags stored inside the Password byte array. The constructor fills Parameters
 * with one poll-state entry, eight Ts inputs, thirty-five Ti values and two Tu entries built as
 * ParameterAddressTuDouble, then calls Init. FilterAmpVolt lives in Password[0] and
 * FreqTwoSignAfterDot in Password[2]. Both setters raise property-changed notifications for
 * binding. Whether the frequency option is shown comes from Encs3mEXFeatures, and UpdateVersion
 * re-raises that visibility so the view asks again. CopySpecific carries both flags over from
 * another EnipDevice.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

using System;
using System.Windows;

using Belvovex.Common;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Localization = PeldeZa.Properties.Localization;

public class EnipDevice : Device
{
    public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enip;
    public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

    /// <summary>
    /// Always visible for this device type, unlike FreqTwoSignAfterDotVisibility, which depends on
    /// a feature check against the view model.
    /// </summary>
    public override Visibility FilterAmpVoltVisibility => Visibility.Visible;

    /// <summary>
    /// Kept as byte 0 of Password. Convert.ToBoolean reads any nonzero byte as true, and
    /// Convert.ToByte writes 1 or 0. So a stored byte of 5 reads as true and becomes 1 the next
    /// time the flag is set.
    /// </summary>
    public bool FilterAmpVolt
    {
        get => Convert.ToBoolean(this.Password[0]);
        set
        {
            this.Password[0] = Convert.ToByte(value);
            this.OnPropertyChanged("FilterAmpVolt");
        }
    }

    /// <summary>
    /// Decided by Encs3mEXFeatures from the view model and this device, and recomputed on every
    /// read. The view only picks up a change when a notification for this name fires, as
    /// UpdateVersion raises.
    /// </summary>
    public override Visibility FreqTwoSignAfterDotVisibility => Encs3mEXFeatures.FreqTwoSignAfterDotVisibility(_viewModel, this);

    /// <summary>
    /// Same encoding as FilterAmpVolt, but in byte 2 of Password; byte 1 isn't touched by this
    /// class.
    /// </summary>
    public bool FreqTwoSignAfterDot
    {
        get => Convert.ToBoolean(this.Password[2]);
        set
        {
            this.Password[2] = Convert.ToByte(value);
            this.OnPropertyChanged("FreqTwoSignAfterDot");
        }
    }

    public EnipDevice(Encs3mEXViewModel viewModel) : base(viewModel)
    {
        // Entries go in this order: the poll-state entry, Ts 01 to 08, thirty-five Ti values, then
        // Tu 01 and Tu 02 as ParameterAddressTuDouble, 46 in all. Some Ti labels are literal
        // strings rather than localized texts.
        Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
        {
            new(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            new($"{Localization.Ts} 01", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 02", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 03", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 04", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 05", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 06", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 07", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 08", ParameterTypeEnum.Ts, this, viewModel),
            new(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
            new("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.CurrentAverageWithUnitA, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new("cos a", ParameterTypeEnum.Ti, this, viewModel),
            new("cos b", ParameterTypeEnum.Ti, this, viewModel),
            new("cos c", ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.CosinusAverage, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ApparentPowerTotalWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltageFirstHarmonicWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new("I1_, A", ParameterTypeEnum.Ti, this, viewModel),

            new ParameterAddressTuDouble($"{Localization.Tu} 01", this, viewModel),
            new ParameterAddressTuDouble($"{Localization.Tu} 02", this, viewModel),
        };
        // Runs only after Parameters is assigned, so Init sees the complete list.
        Init();
    }

    /// <summary>
    /// Re-raises FreqTwoSignAfterDotVisibility so bindings call the feature check again; no state
    /// is changed here.
    /// </summary>
    public override void UpdateVersion()
    {
        OnPropertyChanged("FreqTwoSignAfterDotVisibility");
    }

    /// <summary>
    /// The cast throws InvalidCastException when device isn't an EnipDevice. Assigning through the
    /// setters writes Password bytes 0 and 2 and raises both notifications. Parameters are not
    /// copied by this method.
    /// </summary>
    public override void CopySpecific(Device device)
    {
        var copyDevice = (EnipDevice)device;
        FilterAmpVolt = copyDevice.FilterAmpVolt;
        FreqTwoSignAfterDot = copyDevice.FreqTwoSignAfterDot;
    }
}

/*
 * Defines the Enmv device type, polled over the FT3 protocol. Its only content is a fixed
 * parameter table: one poll-state entry, twenty-four Ts inputs and two Tu entries built as
 * ParameterAddressTuDouble, twenty-seven in total. It overrides no visibility, copy or version
 * members, so all other behaviour comes from Device.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

using PeldeZa.Properties;

/// <summary>
/// Adds only the device type, the FT3 protocol and the parameter table to Device.
/// </summary>
public class EnmvDevice : Device
{
    public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enmv;
    public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

    public EnmvDevice(Encs3mEXViewModel viewModel) : base(viewModel)
    {
        // Ts labels join the localized Ts text with a two-digit number, from 01 to 24. There are
        // no Ti entries, and the two Tu entries close the list after the last Ts.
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
            new($"{Localization.Ts} 09", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 10", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 11", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 12", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 13", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 14", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 15", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 16", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 17", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 18", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 19", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 20", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 21", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 22", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 23", ParameterTypeEnum.Ts, this, viewModel),
            new($"{Localization.Ts} 24", ParameterTypeEnum.Ts, this, viewModel),
            new ParameterAddressTuDouble($"{Localization.Tu} 01", this, viewModel),
            new ParameterAddressTuDouble($"{Localization.Tu} 02", this, viewModel),
        };
        // Called once Parameters is assigned, so Init works on all twenty-seven entries.
        Init();
    }
}

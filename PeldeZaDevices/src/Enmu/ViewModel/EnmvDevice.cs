/*
 * Describes a polled Enmv device for the Enmu view model. It reports FT3 as its protocol, and its
 * constructor builds a fixed list of 27 parameters before calling Init. It adds no TI measurements
 * and no Password-backed options, and overrides nothing beyond type and protocol.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class EnmvDevice : Device
    {
        /// <summary>
        /// Type and protocol are fixed per class, so every instance reports Enmv over FT3.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enmv;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

        /// <summary>
        /// Entries come in this order: the TS state entry, TS 01 to TS 24, then two double TU
        /// entries. There are no TI entries, so this device exposes only discrete signals and
        /// control outputs.
        /// </summary>
        public EnmvDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // Each entry is tied to this device and the shared view model. Labels combine a
            // Localization resource with a zero-padded number, for example TS 07 or TU 02. The TU
            // entries fit here because ParameterAddressTuDouble must derive from ParameterAddress.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState,                ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 01",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 02",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 03",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 04",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 05",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 06",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 07",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 08",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 09",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 10",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 11",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 12",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 13",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 14",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 15",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 16",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 17",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 18",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 19",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 20",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 21",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 22",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 23",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 24",             ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddressTuDouble($"{Localization.Tu} 01",     this, viewModel),
                new ParameterAddressTuDouble($"{Localization.Tu} 02",     this, viewModel)
            };
            // Init runs after Parameters is assigned, so it works on the full 27-entry list rather
            // than an empty one.
            Init();
        }
    }
}

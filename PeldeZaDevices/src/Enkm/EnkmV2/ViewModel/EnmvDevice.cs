/*
 * Defines a device of kind Enmv for the EnkmV2 view model, reported as polled over FT3. The
 * constructor replaces Parameters with twenty-seven entries, each tied to this device and to the
 * shared view model, then calls Init so that setup acts on the new list. Compared with the Enkm
 * device, it has twenty-four status signals instead of sixteen. It places the state signal before
 * the commands rather than last, and it has two Tu command entries in place of the Ti
 * measurements. The two property overrides return fixed values that name the device kind and
 * protocol.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using static PeldeZa.Devices.Enkm.EnkmV2.ViewModel.EnkmV2Features;
namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// Device of type Enmv polled over FT3, with status signals and two commands but no
    /// measurements, so the measurement section stays hidden.
    /// </summary>
    public class EnmvDevice : Device
    {
        /// <summary>
        /// Index layout: 0 to 23 hold the Ts signals labelled 01 to 24, 24 holds the state signal,
        /// and 25 and 26 hold the Tu commands labelled 01 and 02, for 27 entries in all. Index 19
        /// is the state signal on the Enkm device but an ordinary status signal here, so pairing
        /// entries by position only matches like with like between devices of the same kind. Each
        /// label joins the localized prefix with a hand-written two-digit number, so adding a
        /// signal means adding a line with the next number and keeping the state signal after the
        /// last Ts entry.
        /// </summary>
        public EnmvDevice(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // Twenty-four status signals, the state signal and two commands; Copy pairs items by
            // index, so the order must match between copied devices.
            Parameters = new ObservableCollection<ParameterAddress>()
                {
                        new ParameterAddress($"{Localization.Ts} 01",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 02",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 03",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 04",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 05",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 06",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 07",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 08",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 09",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 10",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 11",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 12",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 13",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 14",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 15",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 16",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 17",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 18",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 19",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 20",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 21",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 22",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 23",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress($"{Localization.Ts} 24",ParameterTypeEnum.Ts, this, viewModel),
                        new ParameterAddress(Localization.TsState,ParameterTypeEnum.Ts, this, viewModel),

                        new ParameterAddress($"{Localization.Tu} 01",ParameterTypeEnum.Tu, this, viewModel),
                        new ParameterAddress($"{Localization.Tu} 02",ParameterTypeEnum.Tu, this, viewModel)
                    };
            // Run again because the base constructor initialised the list that has just been
            // replaced.
            Init();
        }
        /// <summary>
        /// This value is fixed for every instance and identifies the class as the Enmv kind.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enmv;
        /// <summary>
        /// FT3 is the protocol reported for this kind. It goes with the two Tu command entries in
        /// the list above, whereas the Enkm device reports None and carries no commands.
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;
    }
}

/*
 * Defines a device of kind Enkm for the EnkmV2 view model. Its constructor replaces whatever
 * Parameters held after the base constructor with a fixed list of twenty entries, then calls Init
 * so that setup runs on the new list. Each entry is a ParameterAddress tied both to this device
 * and to the shared view model passed in. Status labels come from localized resources, while the
 * three measurement labels are fixed text and are not translated. The two property overrides
 * return constants that name the device kind and report no polling protocol.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using static PeldeZa.Devices.Enkm.EnkmV2.ViewModel.EnkmV2Features;
namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// Device of type Enkm with no polling protocol and no commands; it keeps every optional
    /// section hidden.
    /// </summary>
    public class EnkmDevice : Device
    {
        /// <summary>
        /// The same view model instance goes to the base constructor and to every entry, so the
        /// device and all twenty entries share one model. The index layout is fixed: 0 to 15 are
        /// the Ts signals labelled 01 to 16, 16 to 18 are the Ti measurements, and 19 is the state
        /// signal. The state signal's index is therefore 19 here but 24 on the Enmv device.
        /// </summary>
        public EnkmDevice(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // Sixteen status signals, three measurements and the state signal; Copy depends on
            // this order and count.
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

                        new ParameterAddress($"Ia, A",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"Ib, A",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress($"delta",ParameterTypeEnum.Ti, this, viewModel),
                        new ParameterAddress(Localization.TsState ,ParameterTypeEnum.Ts, this, viewModel)
                    };
            // Gives the replacement list its channel addresses, because the base Init ran on the
            // old list.
            Init();
        }
        /// <summary>
        /// This value is the same for every instance and reports the Enkm kind whatever the
        /// parameter list holds.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enkm;
        /// <summary>
        /// None marks this kind as not polled over any protocol. Matching that, the list above has
        /// no Tu command entries, unlike the Enmv device, which reports FT3.
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;
    }
}

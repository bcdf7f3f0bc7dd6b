/*
 * Defines a MODBUS-polled device kind whose parameter list is fixed at construction rather than
 * depending on a stored model byte. The list holds 28 numbered Ts entries, a TsState entry and one
 * Tu entry, 30 in all, and Init is called once the collection is assigned.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Mr300Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.MR300;
            }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.MODBUS;
            }
        }

        public Mr300Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // The labels combine the localized Ts text with a two-digit number written into each
            // format string, for example "{0} 07" gives the Ts label followed by " 07". The
            // numbering runs from 01 to 28 with no gaps.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(string.Format("{0} 01", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 02", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 03", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 04", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 05", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 06", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 07", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 08", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 09", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 10", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 11", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 12", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 13", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 14", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 15", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 16", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 17", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 18", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 19", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 20", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 21", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 22", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 23", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 24", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 25", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 26", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 27", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 28", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 01", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
            };
            // Init is called only after Parameters has been assigned, so it works on the complete
            // 30-entry list.
            Init();
        }
    }
}

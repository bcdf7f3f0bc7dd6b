/*
 * Describes the MS1202 module as a device polled over FT3 with a fixed set of parameters: the TS
 * status row followed by eight discrete TS inputs. No count setters or feature checks are involved
 * in building the list.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Ms1202Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1202; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        #region Конструктор

        public Ms1202Device(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            // The status row comes first and is followed by TS 01 through TS 08, so the list
            // always holds nine rows.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.Ts + " 01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " 07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " 08", ParameterTypeEnum.Ts, this, viewModel)
            };

            // Init is called once the complete list exists.
            Init();
        }

        #endregion Конструктор
    }
}

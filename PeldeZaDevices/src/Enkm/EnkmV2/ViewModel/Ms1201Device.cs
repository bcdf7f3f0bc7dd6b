/*
 * Describes the FT3-polled Ms1201 device, whose polled parameters are one Ts state entry followed
 * by three Tu entries labelled 01 to 03.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Ms1201Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1201; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// The parameter list is fixed and assigned in full before Init runs; the state entry comes
        /// first, ahead of the Tu outputs.
        /// </summary>
        public Ms1201Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
			{
				new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 01", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
                new ParameterAddress(string.Format("{0} 02", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
                new ParameterAddress(string.Format("{0} 03", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel)
			};

            Init();
        }
    }
}

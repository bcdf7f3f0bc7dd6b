/*
 * Describes the MS1201 module as a device polled over FT3. Its fixed list holds one TS status row
 * and three TU outputs, and the TU rows are created by Encs3mV2Features rather than built directly
 * here.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Ms1201Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1201; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        #region Конструктор

        public Ms1201Device(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            // The list does not change with counts: it holds the status row, then TU 01 to TU 03.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Properties.Localization.Tu + " 01", this),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Properties.Localization.Tu + " 02", this),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Properties.Localization.Tu + " 03", this)
            };

            Init();
        }

        #endregion Конструктор
    }
}

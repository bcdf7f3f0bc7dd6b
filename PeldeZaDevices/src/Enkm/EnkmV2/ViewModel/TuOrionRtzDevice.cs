/*
 * Defines a MODBUS-polled device kind that has only Tu parameters: two entries labelled 01 and 02.
 * Init runs once the list is assigned in the constructor.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class TuOrionRtzDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.TuOrionRTZ;
            }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get
            {
                return TypePollingProtocolEnum.MODBUS;
            }
        }
        public TuOrionRtzDevice(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // Both entries are of type Tu, and their labels pair the localized Tu text with the
            // numbers 01 and 02.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(string.Format("{0} 01", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
                new ParameterAddress(string.Format("{0} 02", Localization.Tu), ParameterTypeEnum.Tu, this, viewModel),
                
            };
            // Init is called after the two-entry collection is assigned.
            Init();
        }
    }
}

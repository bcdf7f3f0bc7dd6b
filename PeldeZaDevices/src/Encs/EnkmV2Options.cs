/*
 * Groups the Ethernet and serial-port option sets of one device model, each bound to its own
 * controller, under one multi-option.
 */
using PeldeZa.Devices.Options;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs
{
    public class EnkmV2Options : DeviceMultiOption
    {
        public EnkmV2Options(ConfiguratorModel configModel, EnkmEthernetController enkmEthernet, EnkmSerialPortController enkmSerial)
            :base(OEM.Encm3_v2, Localization.Interface)
        {
            Options.Add(new EnkmEthernetOptions(configModel, enkmEthernet));
            Options.Add(new EnkmSerialPortOptions(configModel, enkmSerial));
        }
    }
}

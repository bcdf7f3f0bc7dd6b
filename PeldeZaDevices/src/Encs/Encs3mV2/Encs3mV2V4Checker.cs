/*
 * Adds IEC 101 address limits and gives Goose devices their own port range, 10 through 12. Every
 * other type except Avr keeps the limit of 10.
 */
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V4Checker : Encs3mV2V3Checker
    {
        /// <summary>
        /// Tests run in order. Device address 0 fails first. A device address above 255 needs
        /// LenChannelAddress set, and an ASDU address above 255 needs LenAsduAddress set. For
        /// example, address 300 with LenChannelAddress false fails, while 255 passes either way.
        /// </summary>
        public override bool CheckViewModelDeviceAddressIec101(Device device)
        {
            if (device.DeviceAddress == 0)
            {
                CheckResult = $"{device.Name}:{DeviceAddressError} - {device.DeviceAddress.ToString()} ({Localization.CanNotBeEqualToZero})";

                return false;
            }
            if (device.DeviceAddress > 255 && !device.LenChannelAddress)
            {
                CheckResult = $"{device.Name}:{DeviceAddressError} - {device.DeviceAddress.ToString()} ({Localization.MustNotExceedTheLengthChannelLevelAddress})";
                return false;
            }
            if (device.AsduAddress > 255 && !device.LenAsduAddress)
            {
                CheckResult = $"{device.Name}:{DeviceAsduAddressError} - {device.AsduAddress.ToString()} ({Localization.MustNotExceedTheLengthAsduAddress})";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Goose ports must be 10, 11 or 12. An index above 12 is reported against 12, and one
        /// below 10 against 10.
        /// </summary>
        public virtual bool CheckViewModelDeviceGoosePort(Device device)
        {
            if (device.Port.Index > 12)
            {
                CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? 0 : device.Port.Index)} ({Localization.ValueShouldNotBeMoreThan} {12})";
                return false;
            }
            if (device.Port.Index < 10)
            {
                CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? 0 : device.Port.Index)} ({Localization.ValueShouldNotBeMoreThan} {10})";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Avr devices skip the check, and the port must not be empty. Goose devices then use the
        /// 10 to 12 range, and all other types a maximum of 10.
        /// </summary>
        public override bool CheckViewModelDevicePort(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr)
                return true;
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device))
                    return false;
            }
            else if (device.Port.Index > 10)
            {
                CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? 0 : device.Port.Index)} ({Localization.ValueShouldNotBeMoreThan} {10})";
                return false;
            }
            return true;
        }
    }
}

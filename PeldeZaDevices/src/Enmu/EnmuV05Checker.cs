/*
 * Checks a device's port number against what its polling type allows and stores any error text in
 * CheckResult. Internal, summing and logic devices skip the check. The rest must first pass the
 * base emptiness check. Goose devices then need ports 6 to 9. Other types are accepted on ports 0
 * to 2, and only ModbusIed may go above that, into the range 16 up to 16 plus the channel count,
 * exclusive.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuV05Checker : EnmuV04Checker
    {
        public override bool CheckViewModelDevicePort(Device device)
        {
            // These four internal types have no physical port, so they pass before the emptiness
            // check.
            if (device.Type == TypePollingDeviceEnum.SumInternal)
                return true;
            if (device.Type == TypePollingDeviceEnum.InternalDevice)
                return true;
            if (device.Type == TypePollingDeviceEnum.InternalDIDevice)
                return true;
            if (device.Type == TypePollingDeviceEnum.LogicDO)
                return true;
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;


            // Goose ports go through their own range test; the following check against 2 does not
            // apply to them. For example, port 7 passes, while 5 and 10 are both rejected.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (device.Port.Index > 9)
                {
                    CheckResult = GetErrorMessage(
                        device.Name, DevicePortError,
                        (device.Port == null ? 0.ToString() : device.Port.Index.ToString()), $"{Localization.ValueShouldNotBeMoreThan} {5}");
                    return false;
                }
                else if (device.Port.Index < 6)
                {
                    CheckResult = GetErrorMessage(
                        device.Name, DevicePortError,
                        (device.Port == null ? 0.ToString() : device.Port.Index.ToString()), $"{Localization.ValueShouldNotBeMoreThan} {2}");
                    return false;
                }
            }
            else if (device.Port.Index > 2)
            {
                // Only ModbusIed may use a port above 2, and it must then fall inside the channel
                // range.
                if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (device.Port.Index < 16)
                    {
                        CheckResult = GetErrorMessage(
                            device.Name, DevicePortError,
                            (device.Port == null ? 0.ToString() : device.Port.Index.ToString()), $"{Localization.ValueShouldNotBeMoreThan} {16}");
                        return false;
                    }
                    // The upper bound grows with the configured channels. For example, with 3
                    // channels ports 16, 17 and 18 pass, and 19 is rejected.
                    if (device.Port.Index >= 16 + _viewModel.ChannelsSetting.Channels.Count)
                    {
                        CheckResult = GetErrorMessage(
                            device.Name, DevicePortError,
                            (device.Port == null ? 0.ToString() : device.Port.Index.ToString()), $"{Localization.ValueShouldNotBeMoreThan} {16 + _viewModel.ChannelsSetting.Channels.Count}");
                        return false;
                    }
                }
                else
                {
                    CheckResult = GetErrorMessage(
                        device.Name, DevicePortError,
                        (device.Port == null ? 0.ToString() : device.Port.Index.ToString()), $"{Localization.ValueShouldNotBeMoreThan} {2}");
                    return false;
                }
            }

            return true;

        }

    }

}

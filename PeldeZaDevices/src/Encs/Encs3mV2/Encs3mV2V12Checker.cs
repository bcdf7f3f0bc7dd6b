/*
 * Tightens the inherited port rules. Goose devices must use ports 10 to 12. ModbusIed devices may
 * also use ports from 16 up to 15 plus the number of configured channels, and IEC 101 devices get
 * the same high range beyond their own limit of 12. CheckViewModelDevicePort picks the Goose or
 * Modbus range check by device type. Each check writes its message to CheckResult and returns
 * false at the first rule broken.
 */
using System;
using System.Dynamic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V12Checker : Encs3mV2V11Checker
    {
        /// <summary>
        /// Accepts only ports 10 through 12. The upper bound is tested first, so port 13 is
        /// reported against the limit 12 and port 9 against 10.
        /// </summary>
        public override bool CheckViewModelDeviceGoosePort(Device device)
        {
            if (device.Port.Index > 12)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    (device.Port == null ? 0 : device.Port.Index).ToString(),
                    $"{Localization.ValueShouldNotBeMoreThan} {12}");
                return false;
            }
            if (device.Port.Index < 10)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    (device.Port == null ? 0 : device.Port.Index).ToString(),
                    $"{Localization.ValueShouldNotBeMoreThan} {10}");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts ports from 16 up to, but not including, 16 plus the channel count. With 3
        /// channels, ports 16, 17 and 18 pass and 19 fails; with no channels every port fails.
        /// </summary>
        public virtual bool CheckViewModelDeviceModbusPort(Device device)
        {
            if (device.Port.Index < 16)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    (device.Port == null ? 0 : device.Port.Index).ToString(),
                    $"{Localization.ValueShouldNotBeMoreThan} {16}");
                return false;
            }
            // The upper bound is computed from the channel list as it stands when the check runs.
            if (device.Port.Index >= 16 + _viewModel.ChannelsSetting.Channels.Count)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError,
                    (device.Port == null ? 0 : device.Port.Index).ToString(),
                    $"{Localization.ValueShouldNotBeMoreThan} {16 + _viewModel.ChannelsSetting.Channels.Count}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Avr devices skip the check entirely, and an empty port fails before any index is read.
        /// Non-Goose ports up to 10 pass. Above 10, only ModbusIed devices go on to the Modbus
        /// range, so ports 11 to 15 always fail; for example, port 11 on a ModbusIed device fails
        /// the lower bound of 16.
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
                if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (!CheckViewModelDeviceModbusPort(device))
                        return false;
                }
                else
                {
                    CheckResult = GetErrorMessage(device.Name, DevicePortError,
                        (device.Port == null ? 0 : device.Port.Index).ToString(),
                        $"{Localization.ValueShouldNotBeMoreThan} {10}");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// IEC 101 ports up to 12 pass and ports 13 to 15 fail. Higher ports pass only while below
        /// 16 plus the channel count, the same high range ModbusIed devices use.
        /// </summary>
        public override bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;
            if (device.Port.Index > 12)
            {
                // This branch is reached only for indexes above 12, so it rejects exactly 13, 14
                // and 15.
                if (device.Port.Index < 16)
                {
                    CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? 0 : device.Port.Index)} ({Localization.ValueShouldNotBeMoreThan} {12})";
                    return false;
                }
                if (device.Port.Index >= 16 + _viewModel.ChannelsSetting.Channels.Count)
                {
                    CheckResult = $"{device.Name}: {DevicePortError} - {(device.Port == null ? 0 : device.Port.Index)} ({Localization.ValueShouldNotBeMoreThan} {16 + _viewModel.ChannelsSetting.Channels.Count})";
                    return false;
                }
            }
            return true;
        }
    }
}

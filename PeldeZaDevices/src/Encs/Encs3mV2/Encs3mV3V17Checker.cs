/*
 * Validates view-model devices against limits that depend on the configured SettingsVersion: the
 * highest supported device type, UART port numbers, and TCP/IEC port ranges. It also checks that a
 * T54 device has a valid parameter selection. CheckViewModelDevicesSpesific walks every device and
 * picks the general or type-specific checks by device type. Each check returns false on the first
 * problem and leaves the message in CheckResult, so callers read CheckResult only after a false
 * result. The port checks call CheckViewModelDevicePortIsEmpty first, and only then read
 * device.Port.Index.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V17Checker : Encs3mV3V16Checker
    {
        public override bool CheckViewModelDeviceType(Device device)
        {
            // The enum is compared as a byte against the version's limit. A type whose numeric
            // value is above max_support_type fails; equal passes.
            if ((byte)device.Type > Encs3mV3Constants.max_support_type(_viewModel.SettingsVersion))
            {
                CheckResult = GetErrorMessage(
                    device.Name,
                    DeviceTypeError,
                    device.Type.ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, Encs3mV3Constants.max_support_type(_viewModel.SettingsVersion)));
                return false;
            }

            return true;
        }

        public override bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

            // The upper bound is the version's TCP start index plus 3. For example, a start index
            // of 5 gives 8, so port 8 passes and port 9 fails.
            int max_uart_iec_port = Encs3mV3Constants.DeviceTcpPortStartIndex(_viewModel.SettingsVersion) + 2 + 1;

            if (device.Port.Index > max_uart_iec_port)
            {
                CheckResult = GetErrorMessage(
                    device.Name,
                    DevicePortError,
                    (device.Port == null ? 0 : device.Port.Index).ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, max_uart_iec_port - 1));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Used by CheckViewModelDevicePort for TCP-capable devices whose port lies past the UART
        /// range. It applies the same start-index-plus-3 bound as the IEC 101 check.
        /// </summary>
        public virtual bool CheckViewModelDeviceTcpPort(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

            int maxTcpPort = Encs3mV3Constants.DeviceTcpPortStartIndex(_viewModel.SettingsVersion) + 2 + 1;

            if (device.Port.Index > maxTcpPort)
            {
                CheckResult = GetErrorMessage(
                    device.Name,
                    DevicePortError,
                    (device.Port == null ? 0 : device.Port.Index).ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, maxTcpPort - 1));
                return false;
            }

            return true;
        }

        public override bool CheckViewModelDevicePort(Device device)
        {
            // AVR and internal-sum devices have no physical port, so they pass before any port
            // lookup.
            if (device.Type == TypePollingDeviceEnum.Avr || device.Type == TypePollingDeviceEnum.SumInternal)
                return true;

            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

            // Goose devices have their own port rule and skip the UART/TCP range logic.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device))
                {
                    return false;
                }
            }
            else if (device.Port.Index > Encs3mV3Constants.uart_number(_viewModel.SettingsVersion))
            {
                if (device.IsTcpAvailable)
                {
                    if (!CheckViewModelDeviceTcpPort(device))
                    {
                        return false;
                    }
                }
                else
                {
                    CheckResult = GetErrorMessage(
                        device.Name,
                        DevicePortError,
                        (device.Port == null ? 0 : device.Port.Index).ToString(),
                        string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, Encs3mV3Constants.uart_number(_viewModel.SettingsVersion)));
                    return false;
                }
            }

            return true;
        }

        public virtual bool CheckViewModelDeviceIec61850Port(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

            int maxTCPPort = Encs3mV3Constants.DeviceTcpPortStartIndex(_viewModel.SettingsVersion) + 2 + 1;

            if (device.Port.Index > maxTCPPort)
            {
                CheckResult = GetErrorMessage(
                    device.Name,
                    DevicePortError,
                    (device.Port == null ? 0 : device.Port.Index).ToString(),
                    string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, maxTCPPort - 1));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fails when no parameter is chosen, or when the chosen one is not an entry of
        /// ListParameters. A stale selection left over from another list is therefore rejected.
        /// </summary>
        public virtual bool CheckViewModelDeviceT54(T54Device device)
        {
            var parameter = device.Parameter;
            if (parameter.Parameter == null || parameter.ListParameters.IndexOf(parameter.Parameter) < 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesParametersCountError, 0.ToString(), string.Format("{0} {1}", Localization.ValueMustBeGreater, 0));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks devices in list order and stops at the first failure, so only the first bad
        /// device is reported.
        /// </summary>
        public override bool CheckViewModelDevicesSpesific()
        {
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                // IEC 101 devices go through CheckViewModelDeviceIec101 instead of the general
                // CheckViewModelDevice, not in addition to it.
                if (device.Type == TypePollingDeviceEnum.Iec101)
                {
                    if (!CheckViewModelDeviceIec101(device))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CheckViewModelDevice(device))
                    {
                        return false;
                    }
                }

                // Each cast below relies on the Type value matching the device's runtime class; a
                // mismatch would throw InvalidCastException.
                if (device.Type == TypePollingDeviceEnum.SumInternal)
                {
                    if (!CheckViewModelDeviceSumInternal((SumInternalDevice)device))
                    {
                        return false;
                    }
                }

                if (device.Type == TypePollingDeviceEnum.Iec103Ied)
                {
                    if (!CheckViewModelDeviceIec103((Iec103Device)device))
                    {
                        return false;
                    }
                }

                if (device.Type == TypePollingDeviceEnum.T54)
                {
                    if (!CheckViewModelDeviceT54((T54Device)device))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

    }
}

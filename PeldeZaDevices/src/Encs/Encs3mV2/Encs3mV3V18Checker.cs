/*
 * Extends the version-17 checks with the LogicDO device. LogicDO and KeyDO devices skip port
 * validation entirely. Each LogicDO device must have every TU/TS link it uses selected.
 * CheckViewModelDevicesSpesific repeats the earlier per-device dispatch and adds the LogicDO check
 * at the end. The first failure still sets CheckResult and stops all checking.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// + LogicDO
    /// </summary>
    public class Encs3mV3V18Checker : Encs3mV3V17Checker
    {
        /// <summary>
        /// Identical to the version-17 port rule except for the two extra types that are exempt
        /// from it.
        /// </summary>
        public override bool CheckViewModelDevicePort(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr)
                return true;

            if (device.Type == TypePollingDeviceEnum.SumInternal)
                return true;

            // LogicDO and KeyDO are exempt like AVR and internal-sum devices, so a missing port on
            // them is not reported.
            if (device.Type == TypePollingDeviceEnum.LogicDO)
                return true;

            if (device.Type == TypePollingDeviceEnum.KeyDO)
                return true;

            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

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

        /// <summary>
        /// Only parameters of the LogicTuTs address type are checked. For each one, the TS device
        /// and the expected TS state are always required. The ON and OFF commands are required only
        /// when their Use flags are set. The checks run in that order, so the first missing item in
        /// the first bad parameter is the one reported.
        /// </summary>
        public virtual bool CheckViewModelDeviceLogicDO_LogicTuTs(LogicDODevice device)
        {
            // The `as` test filters out other parameter kinds, so the later cast cannot fail.
            var logicTuTs = device.Parameters.Where(p => p as LogicDODeviceParameterAddressLogicTuTs != null).Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();

            foreach (var parameter in logicTuTs)
            {
                if (parameter.TsDevice == null)
                {
                    // The literal "null" fills the error-kind slot of GetErrorMessage, and the
                    // parameter's description names the missing field.
                    CheckResult = GetErrorMessage(
                        device.Name,
                        "null",
                        parameter.Name,
                        string.Format("{0} '{1}' {2}", Localization.Parameter, parameter.TsDeviceDescription, Localization.shouldBeSelected));
                    return false;
                }
                if (parameter.TsMustBe == null)
                {
                    CheckResult = GetErrorMessage(
                        device.Name,
                        "null",
                        parameter.Name,
                        string.Format("{0} '{1}' {2}", Localization.Parameter, parameter.TsMustBeDescription, Localization.shouldBeSelected));
                    return false;
                }

                if (parameter.UseTuOn && parameter.TuOn == null)
                {
                    CheckResult = GetErrorMessage(
                        device.Name,
                        "null",
                        parameter.Name,
                        string.Format("{0} '{1}' {2}", Localization.Parameter, "ON", Localization.shouldBeSelected));
                    return false;
                }

                if (parameter.UseTuOff && parameter.TuOff == null)
                {
                    CheckResult = GetErrorMessage(
                        device.Name,
                        "null",
                        parameter.Name,
                        string.Format("{0} '{1}' {2}", Localization.Parameter, "OFF", Localization.shouldBeSelected));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A separate entry point for all LogicDO rules; currently it delegates only to the TU/TS
        /// link check.
        /// </summary>
        public virtual bool CheckViewModelDeviceLogicDO(LogicDODevice device)
        {
            if (!CheckViewModelDeviceLogicDO_LogicTuTs(device)) return false;

            return true;
        }

        public override bool CheckViewModelDevicesSpesific()
        {
            foreach (var device in _viewModel.Devices.ListDevices)
            {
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

                // Runs after the general port and device checks, so a LogicDO device is checked
                // here only if those passed.
                if (device.Type == TypePollingDeviceEnum.LogicDO)
                {
                    if (!CheckViewModelDeviceLogicDO((LogicDODevice)device))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }

}

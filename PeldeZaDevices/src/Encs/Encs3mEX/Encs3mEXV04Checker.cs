/*
 * Adds V04 rules for each device's port and type-specific checks for SumInternal and LogicDO
 * devices. CheckViewModelDevicesSpesific walks the view model's device list and runs either the
 * Iec101 check or the general device check. It then runs the SumInternal or LogicDO check where
 * the type matches. Every check stops at the first problem, stores a formatted message in
 * CheckResult and returns false, so one run reports at most one error. Port indexes above
 * port_number are sent to the TCP or Modbus range checks.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV04Checker : Encs3mEXV03Checker
    {
        /// <summary>
        /// The TCP range ends at DeviceTcpPortStartIndex plus Num_Ethernet. Example: start index 5
        /// with 2 Ethernet ports gives lastIndex 8, so 7 is the highest accepted index.
        /// </summary>
        public virtual bool CheckViewModelDeviceTcpPort(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            int lastIndex = Encs3mEXConstants.DeviceTcpPortStartIndex(_viewModel.SettingsVersion)
                + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion) + 1;
            if (device.Port.Index >= lastIndex)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError
                    , (device.Port == null ? 0 : device.Port.Index).ToString()
                    , $"{Localization.ValueShouldNotBeMoreThan} {lastIndex - 1}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Avr, SumInternal and LogicDO devices pass without any port check. Goose devices use
        /// their own check. For other devices, an index up to port_number passes here, and a higher
        /// index needs a further range check.
        /// </summary>
        public override bool CheckViewModelDevicePort(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr) return true;
            if (device.Type == TypePollingDeviceEnum.SumInternal) return true;
            if (device.Type == TypePollingDeviceEnum.LogicDO) return true;

            // Placed after the type exemptions so the exempt types are never rejected for an empty
            // port.
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device)) return false;
            }
            else if (device.Port.Index > Encs3mEXConstants.port_number(_viewModel.SettingsVersion))
            {
                // The index is above port_number. IsTcpAvailable is tested before the type, so a
                // TCP-capable ModbusIed device is checked against the TCP range, not the Modbus
                // one.
                if (device.IsTcpAvailable)
                {
                    if (!CheckViewModelDeviceTcpPort(device)) return false;
                }
                else if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (!CheckViewModelDeviceModbusPort(device)) return false;
                }
                else
                {
                    // Any other device beyond the serial ports fails, and the message names
                    // port_number as the maximum.
                    CheckResult = GetErrorMessage(device.Name, DevicePortError
                        , (device.Port == null ? 0 : device.Port.Index).ToString()
                        , $"{Localization.ValueShouldNotBeMoreThan} {Encs3mEXConstants.port_number(_viewModel.SettingsVersion)}");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks each LogicTuTs parameter of a LogicDO device in order. TsDevice and TsMustBe must
        /// always be chosen, while TuOn and TuOff must be chosen only when UseTuOn or UseTuOff is
        /// set. Other parameter kinds are filtered out by the type test.
        /// </summary>
        public virtual bool CheckViewModelDeviceLogicDO_LogicTuTs(LogicDODevice device)
        {
            List<LogicDODeviceParameterAddressLogicTuTs> LogicTuTsParameters
                = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs)
                .Select(p => (LogicDODeviceParameterAddressLogicTuTs)p).ToList();

            foreach (LogicDODeviceParameterAddressLogicTuTs p in LogicTuTsParameters)
            {
                if (p.TsDevice == null)
                {
                    // The error field is the literal text "null", the value is the parameter name,
                    // and the detail names the missing selection.
                    CheckResult = GetErrorMessage(device.Name, "null", p.Name
                        , $"{Localization.Parameter} '{p.TsDeviceDescription}' {Localization.shouldBeSelected}");
                    return false;
                }
                if (p.TsMustBe == null)
                {
                    CheckResult = GetErrorMessage(device.Name, "null", p.Name
                        , $"{Localization.Parameter} '{p.TsMustBeDescription}' {Localization.shouldBeSelected}");
                    return false;
                }
                if (p.UseTuOn && p.TuOn == null)
                {
                    CheckResult = GetErrorMessage(device.Name, "null", p.Name
                        , $"{Localization.Parameter} '{"ON"}' {Localization.shouldBeSelected}");
                    return false;
                }
                if (p.UseTuOff && p.TuOff == null)
                {
                    CheckResult = GetErrorMessage(device.Name, "null", p.Name
                        , $"{Localization.Parameter} '{"OFF"}' {Localization.shouldBeSelected}");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The LogicTuTs check is the only LogicDO rule at this level, and subclasses can override
        /// this method to add more.
        /// </summary>
        public virtual bool CheckViewModelDeviceLogicDO(LogicDODevice device)
        {
            if (!CheckViewModelDeviceLogicDO_LogicTuTs(device)) return false;
            return true;
        }

        /// <summary>
        /// Fails when NumTs and NumTi are both zero. Also fails when any DI or AI parameter has no
        /// group; in that case the reported value is the null group name and the detail is an empty
        /// string.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternalParametersCount(SumInternalDevice device)
        {
            if (device.NumTs == 0 && device.NumTi == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsTiCountError
                    , (device.NumTs + device.NumTi).ToString()
                    , $"{Localization.ValueMustBeGreater} {0}");
                return false;
            }

            foreach (SumInternalDeviceParameterAddressTs p_DI in device.ParametersDI)
            {
                if (p_DI.Group == null)
                {
                    CheckResult = GetErrorMessage($"{device.Name} {p_DI.AddressName}", DeviceTsGroupError
                        , p_DI.Group?.Name, String.Format(""));
                    return false;
                }
            }
            foreach (SumInternalDeviceParameterAddressTi p_AI in device.ParametersAI)
            {
                if (p_AI.Group == null)
                {
                    CheckResult = GetErrorMessage($"{device.Name} {p_AI.AddressName}", DeviceTiGroupError
                        , p_AI.Group?.Name, String.Format(""));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each DI parameter needs at least one input parameter and each AI parameter at least one
        /// sum parameter. The reported value is the address name followed by the count, which is 0
        /// whenever this fires.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternalSubParametersCount(SumInternalDevice device)
        {
            foreach (SumInternalDeviceParameterAddressTs p_DI in device.ParametersDI)
            {
                if (p_DI.ListInputParameters.Count == 0)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicesTsCountError
                        , $"{p_DI.AddressName} {p_DI.ListInputParameters.Count}"
                        , $"{Localization.ValueMustBeGreater} {0}");
                    return false;
                }
            }
            foreach (SumInternalDeviceParameterAddressTi p_AI in device.ParametersAI)
            {
                if (p_AI.ListSumParameters.Count == 0)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicesTiCountError
                        , $"{p_AI.AddressName} {p_AI.ListSumParameters.Count}"
                        , $"{Localization.ValueMustBeGreater} {0}");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only DI parameters marked IsDoubleDi are checked. DoubleTsOn and DoubleTsOff must both
        /// be set and still be in the view model's ParametersAdressing list, so a link to an
        /// address no longer in that list fails like an unset one.
        /// </summary>
        public virtual bool CheckViewModelDevice_DoubleDi(SumInternalDevice device)
        {
            foreach (SumInternalDeviceParameterAddressTs p in device.ParametersDI)
            {
                if (p.IsDoubleDi)
                {
                    if (p.DoubleTsOn == null || _viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(p.DoubleTsOn) < 0)
                    {
                        CheckResult = GetErrorMessage(device.Name, DeviceParameterUnCorrectValue
                            , p.AddressName + " ON"
                            , Localization.ValueMustBeSet);
                        return false;
                    }
                    if (p.DoubleTsOff == null || _viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(p.DoubleTsOff) < 0)
                    {
                        CheckResult = GetErrorMessage(device.Name, DeviceParameterUnCorrectValue
                            , p.AddressName + " OFF"
                            , Localization.ValueMustBeSet);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The order only decides which message is reported first: counts and groups, then
        /// sub-parameter counts, then double DI links.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternal(SumInternalDevice device)
        {
            if (!CheckViewModelDeviceSumInternalParametersCount(device)) return false;
            if (!CheckViewModelDeviceSumInternalSubParametersCount(device)) return false;
            if (!CheckViewModelDevice_DoubleDi(device)) return false;

            return true;
        }

        /// <summary>
        /// Localized texts used as the error field in the SumInternal count message and the double
        /// DI message.
        /// </summary>
        public string DevicesTsTiCountError = Localization.UnCorrectTsAndTiAmount;
        public string DeviceParameterUnCorrectValue = Localization.UnCorrectValue;

        /// <summary>
        /// Devices are checked in list order and the first failure ends the walk. The SumInternal
        /// and LogicDO casts assume the device's Type matches its class.
        /// </summary>
        public override bool CheckViewModelDevicesSpesific()
        {
            foreach (Device d in _viewModel.Devices.ListDevices)
            {
                if (d.Type == TypePollingDeviceEnum.Iec101Ied)
                {
                    if (!CheckViewModelDeviceIec101(d)) return false;
                }
                else
                {
                    if (!CheckViewModelDevice(d)) return false;
                }

                if (d.Type == TypePollingDeviceEnum.SumInternal)
                {
                    if (!CheckViewModelDeviceSumInternal((SumInternalDevice)d)) return false;
                }

                if (d.Type == TypePollingDeviceEnum.LogicDO)
                {
                    if (!CheckViewModelDeviceLogicDO((LogicDODevice)d)) return false;
                }
            }
            return true;
        }
    }
}

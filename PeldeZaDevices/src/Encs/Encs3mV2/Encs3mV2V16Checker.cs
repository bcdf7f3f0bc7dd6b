/*
 * Adds checks for SumInternal and IEC 103 devices and wires them into the per-device pass.
 * CheckViewModelDevicesSpesific walks the device list and runs the base device check that fits the
 * protocol, then the type-specific extras. CheckViewModelDeviceSumInternal chains a count and
 * group check, a sub-parameter check and a double-input check. Every check sets CheckResult and
 * returns false at the first problem, so one call reports a single message.
 */
using System;
using System.Linq;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;


namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V16Checker : Encs3mV2V15Checker
    {
        /// <summary>
        /// Label for a SumInternal device that has neither TS nor TI parameters; it is read from
        /// Localization when the checker is constructed.
        /// </summary>
        public string DevicesTsTiCountError = Localization.UnCorrectTsAndTiAmount;
        /// <summary>
        /// Label for a double-input ON or OFF reference that is missing or not in the addressing
        /// list.
        /// </summary>
        public string DeviceParameterUnCorrectValue = Localization.UnCorrectValue;
        
        /// <summary>
        /// Also exempts SumInternal devices, which skip the empty-port test as well as the range
        /// tests. Other types keep the inherited rules: Goose on ports 10 to 12, ModbusIed above 10
        /// only in the Modbus range, and every other type at most 10.
        /// </summary>
        public override bool CheckViewModelDevicePort(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr)
                return true;

            if (device.Type == TypePollingDeviceEnum.SumInternal)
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
        /// Fails when NumTs and NumTi are both zero and reports their sum, 0; a device with one TS
        /// and no TI passes this step. After that, every DI and then every AI parameter must have a
        /// Group, and the first one without it is named by device name and address name.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternalParametersCount(SumInternalDevice device)
        {
            if (device.NumTs == 0 && device.NumTi == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsTiCountError,
                    (device.NumTs + device.NumTi).ToString(),
                    $"{Localization.ValueMustBeGreater} {0}");
                return false;
            }
            foreach (ParameterAddress param in device.ParametersDI)
            {
                if (param.Group == null)
                {
                    CheckResult = GetErrorMessage($"{device.Name} {param.AddressName}", DeviceTsGroupError,
                        param.Group?.Name, $"");
                    return false;
                }
            }
            foreach (ParameterAddress param in device.ParametersAI)
            {
                if (param.Group == null)
                {
                    CheckResult = GetErrorMessage($"{device.Name} {param.AddressName}", DeviceTiGroupError,
                        param.Group?.Name, $"");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Each DI entry must list at least one input parameter, and each AI entry at least one sum
        /// parameter. The foreach element types cast every entry, so a DI or AI parameter of
        /// another class throws InvalidCastException instead of returning false.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternalSubParametersCount(SumInternalDevice device)
        {
            foreach (SumInternalDeviceParameterAddressTs param in device.ParametersDI)
            {
                if (param.ListInputParameters.Count == 0)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicesTsCountError,
                        $"{param.AddressName} {param.ListInputParameters.Count}",
                        $"{Localization.ValueMustBeGreater} {0}");
                    return false;
                }
            }
            foreach (SumInternalDeviceParameterAddressTi param in device.ParametersAI)
            {
                if (param.ListSumParameters.Count == 0)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicesTiCountError,
                        $"{param.AddressName} {param.ListSumParameters.Count}",
                        $"{Localization.ValueMustBeGreater} {0}");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Only DI entries flagged IsDoubleDi are checked. Both the ON and OFF references must be
        /// set and still present in the view model's ParametersAdressing list, so a reference to a
        /// parameter that is no longer in that list fails even when it is not null. ON is tested
        /// before OFF.
        /// </summary>
        public virtual bool CheckViewModelDevice_DoubleDi(SumInternalDevice device)
        {
            foreach (SumInternalDeviceParameterAddressTs param in device.ParametersDI)
            {
                if (param.IsDoubleDi)
                {
                    if (param.DoubleTsOn == null || this._viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(param.DoubleTsOn) < 0)
                    {
                        CheckResult = GetErrorMessage(device.Name, DeviceParameterUnCorrectValue,
                            $"{param.AddressName} ON", Localization.ValueMustBeSet);
                        return false;
                    }
                    if (param.DoubleTsOff == null || this._viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(param.DoubleTsOff) < 0)
                    {
                        CheckResult = GetErrorMessage(device.Name, DeviceParameterUnCorrectValue,
                            $"{param.AddressName} OFF", Localization.ValueMustBeSet);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The order decides which message is reported: counts and groups first, then the
        /// sub-parameter lists, then double inputs.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternal(SumInternalDevice device)
        {
            if (!CheckViewModelDeviceSumInternalParametersCount(device))
                return false;
            if (!CheckViewModelDeviceSumInternalSubParametersCount(device))
                return false;
            if (!CheckViewModelDevice_DoubleDi(device))
                return false;
            return true;
        }

        /// <summary>
        /// Only ASDU id 4 is constrained: it must hold exactly one TI, at Bit 1, with a Group set.
        /// The count test runs first, so ListTi[0] always exists when it is read. Other ASDU ids
        /// pass untouched.
        /// </summary>
        public virtual bool CheckViewModelDeviceIec103(Iec103Device device)
        {
            foreach (Iec103AsduTi asduTi in device.ListAsduTi)
            {
                if (asduTi.AsduId == 4)
                {
                    if (asduTi.ListTi.Count != 1)
                    {
                        CheckResult = GetErrorMessage(device.Name, asduTi.Name,
                            $"{Localization.TiCount} '{asduTi.ListTi.Count}'", Localization.ValueMustBeEqual + " 1");
                        return false;
                    }
                    if (asduTi.ListTi[0].Bit != 1)
                    {
                        CheckResult = GetErrorMessage(device.Name, asduTi.ListTi[0].Name,
                            $"{Localization.Position} '{asduTi.ListTi[0].Bit}'", Localization.ValueMustBeEqual + " 1");
                        return false;
                    }
                    if (asduTi.ListTi[0].Group == null)
                    {
                        CheckResult = GetErrorMessage(device.Name, asduTi.ListTi[0].Name,
                            Localization.Group ?? "", Localization.ValueMustBeSet ?? "");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// IEC 101 devices go through CheckViewModelDeviceIec101 and every other device through
        /// CheckViewModelDevice. SumInternal and Iec103Ied devices then get their extra checks, and
        /// the explicit casts throw if Type does not match the runtime class. The first failing
        /// device ends the walk.
        /// </summary>
        public override bool CheckViewModelDevicesSpesific()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                if (device.Type == TypePollingDeviceEnum.Iec101)
                {
                    if (!CheckViewModelDeviceIec101(device))
                        return false;
                }
                else
                {
                    if (!CheckViewModelDevice(device))
                        return false;
                }
                if (device.Type == TypePollingDeviceEnum.SumInternal
                    && !CheckViewModelDeviceSumInternal((SumInternalDevice)device))
                    return false;
                if (device.Type == TypePollingDeviceEnum.Iec103Ied
                    && !CheckViewModelDeviceIec103((Iec103Device)device))
                    return false;
            }
            return true;
        }
    }
}

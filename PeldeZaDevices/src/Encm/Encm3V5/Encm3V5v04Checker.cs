/*
 * Extends the v03 checker with port rules per device type and with validation of internal summing
 * devices. CheckViewModelDevicesSpesific walks every device in the view model. IEC 101 devices go
 * to their own check and all others to the generic device check. Summing devices then also run
 * CheckViewModelDeviceSumInternal, which chains the count, sub-parameter and double DI checks.
 * Each check stops at the first problem, writes its message to CheckResult and returns false, so a
 * caller sees one error at a time.
 */
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v04Checker : Encm3V5v03Checker
    {
        /// <summary>
        /// Message texts passed to GetErrorMessage as the kind of error. Being public instance
        /// fields, they can be replaced per checker object.
        /// </summary>
        public string DevicesTsTiCountError = Localization.UnCorrectTsAndTiAmount;
        public string DeviceParameterUnCorrectValue = Localization.UnCorrectValue;

        public override bool CheckViewModelDevicePort(Device device)
        {
            // Avr and SumInternal devices skip every port rule, including the emptiness check
            // below.
            if (device.Type == TypePollingDeviceEnum.Avr)
            {
                return true;
            }

            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                return true;
            }

            // The emptiness check runs before any type-specific rule, so a device failing it never
            // reaches the Goose or index checks.
            if(!CheckViewModelDevicePortIsEmpty(device))
            {
                return false;
            }

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if(!CheckViewModelDeviceGoosePort(device))
                {
                    return false;
                }
            }
            else
            {
                // Non-Goose ports are limited to index 5. For example, index 6 on a ModbusIed
                // device goes on to the Modbus port check, while index 6 on any other type fails
                // with the value "6" and a limit of 5.
                if (device.Port.Index > 5)
                {
                    if (device.Type == TypePollingDeviceEnum.ModbusIed)
                    {
                        if (!CheckViewModelDeviceModbusPort(device))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0 : device.Port.Index).ToString(),
                           string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, (byte)5));
                        return false;
                    }
                }
            }            

            return true;
        }

        /// <summary>
        /// Requires at least one TS or TI overall, and a group on every DI and AI parameter. With
        /// NumTs = 0 and NumTi = 0, the reported value is "0".
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternalParametersCount(SumInternalDevice device)
        {
            if (device.NumTs == 0 && device.NumTi == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsTiCountError, (device.NumTs + device.NumTi).ToString(),
                           string.Format("{0} {1}", Localization.ValueMustBeGreater, 0));
                return false;
            }

            foreach (SumInternalDeviceParameterAddressTs ts in device.ParametersDI)
            {
                if (ts.Group == null)
                {
                    CheckResult = GetErrorMessage(device.Name + " " + ts.AddressName, DeviceTsGroupError, ts.Group?.Name,
                        string.Format(""));
                    return false;
                }
            }

            foreach (SumInternalDeviceParameterAddressTi ti in device.ParametersAI)
            {
                if (ti.Group == null)
                {
                    CheckResult = GetErrorMessage(device.Name + " " + ti.AddressName, DeviceTiGroupError, ti.Group?.Name,
                        string.Format(""));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each TS must list at least one input parameter and each TI at least one sum parameter.
        /// The message shows the parameter name followed by its count.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternalSubParametersCount(SumInternalDevice device)
        {
            foreach (SumInternalDeviceParameterAddressTs ts in device.ParametersDI)
            {
                if (ts.ListInputParameters.Count == 0)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicesTsCountError, ts.AddressName + " " + ts.ListInputParameters.Count,
                        string.Format("{0} {1}", Localization.ValueMustBeGreater, 0));
                    return false;
                }
            }

            foreach (SumInternalDeviceParameterAddressTi ti in device.ParametersAI)
            {
                if (ti.ListSumParameters.Count == 0)
                {
                    CheckResult = GetErrorMessage(device.Name, DevicesTiCountError, ti.AddressName + " " + ti.ListSumParameters.Count,
                        string.Format("{0} {1}", Localization.ValueMustBeGreater, 0));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every DI marked as double needs both an ON and an OFF reference. Each reference must be
        /// non-null and still present in the view model's addressing list; IndexOf below 0 rejects
        /// one that is missing from it.
        /// </summary>
        public virtual bool CheckViewModelDevice_DoubleDi(SumInternalDevice device)
        {
            foreach (SumInternalDeviceParameterAddressTs dis in device.ParametersDI)
            {
                if (dis.IsDoubleDi)
                {
                    if (dis.DoubleTsOn == null || _viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(dis.DoubleTsOn) < 0)
                    {
                        CheckResult = GetErrorMessage(device.Name, DeviceParameterUnCorrectValue,
                            dis.AddressName + " ON", Localization.ValueMustBeSet);
                        return false;
                    }

                    if (dis.DoubleTsOff == null || _viewModel.ChannelsAdressing.ParametersAdressing.IndexOf(dis.DoubleTsOff) < 0)
                    {
                        CheckResult = GetErrorMessage(device.Name, DeviceParameterUnCorrectValue,
                            dis.AddressName + " OFF", Localization.ValueMustBeSet);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the three summing-device checks in order and returns at the first failure, so
        /// CheckResult holds that check's message.
        /// </summary>
        public virtual bool CheckViewModelDeviceSumInternal(SumInternalDevice device)
        {
            if(!CheckViewModelDeviceSumInternalParametersCount(device))
            {
                return false;
            }

            if (!CheckViewModelDeviceSumInternalSubParametersCount(device))
            {
                return false;
            }

            if(!CheckViewModelDevice_DoubleDi(device))
            {
                return false;
            }


            return true;
        }

        public override bool CheckViewModelDevicesSpesific()
        {
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                // IEC 101 devices take their own check in place of the generic one, never both.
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
                
                // Summing devices get this extra check only after passing the generic device check
                // above.
                if(device.Type == TypePollingDeviceEnum.SumInternal)
                {
                    if (!CheckViewModelDeviceSumInternal(device as SumInternalDevice))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}

/*
 * Validates a device view model through a chain of versioned checkers, where each version inherits
 * the one below it and overrides only what changed. V08 walks every device through
 * CheckViewModelDeviceSpesific, which runs either the IEC 101 check or the general check and then
 * a check for the device's type. V11 adds a SpaBus group check to that walk. V09 adds LogicDO
 * threshold checks and SNMP OID checks to the parameter pass, and V13 replaces the device port
 * check. The shown checks stop at the first failure, which leaves a message in CheckResult and
 * returns false.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using System.Linq;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV14Checker : Encs3mEXV13Checker
    {
    }
    public class Encs3mEXV13Checker : Encs3mEXV12Checker
    {
        /// <summary>
        /// Avr, SumInternal, LogicDO and KeyDO devices pass without any port check. Every other
        /// device must first pass the empty-port check. Goose devices then get their own port
        /// check. A port index above the limit for the settings version is accepted only through
        /// the TCP check, or through the Modbus check for ModbusIed; anything else fails. For
        /// example, if the limit is 4, index 5 on a plain serial device reports "should not be more
        /// than 4". An index at or below the limit passes with no further check here.
        /// </summary>
        public override bool CheckViewModelDevicePort(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Avr)
                return true;
            if (device.Type == TypePollingDeviceEnum.SumInternal)
                return true;
            if (device.Type == TypePollingDeviceEnum.LogicDO)
                return true;
            if (device.Type == TypePollingDeviceEnum.KeyDO)
                return true;
            if (!CheckViewModelDevicePortIsEmpty(device))
                return false;

            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device))
                    return false;
            }
            else if (device.Port.Index > Encs3mEXConstants.port_number(_viewModel.SettingsVersion))
            {
                if (device.IsTcpAvailable)
                {
                    if (!CheckViewModelDeviceTcpPort(device))
                    {
                        return false;
                    }
                }
                else if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (!CheckViewModelDeviceModbusPort(device))
                    {
                        return false;
                    }
                }
                else
                {
                    CheckResult =
                        GetErrorMessage
                            (device.Name, DevicePortError, (device.Port?.Index ?? 0).ToString(), $"{Localization.ValueShouldNotBeMoreThan} {Encs3mEXConstants.port_number(_viewModel.SettingsVersion)}");
                    return false;
                }
            }
            return true;
        }
    }
    public class Encs3mEXV12Checker : Encs3mEXV11Checker
    {

    }
    public class Encs3mEXV11Checker : Encs3mEXV10Checker
    {
        /// <summary>
        /// Every parameter of every request must belong to a group listed in GroupsSettings.Groups,
        /// since IndexOf gives -1 when it is absent. The message names the parameter's parent
        /// device and its address.
        /// </summary>
        public virtual bool CheckViewModelDeviceSpaBus(SpaBusDevice device)
        {
            foreach (var request in device.RequestList)
            {
                foreach (var param in request.ParametersList)
                {
                    if (_viewModel.GroupsSettings.Groups.IndexOf(param.Group) < 0)
                    {
                        CheckResult = $"{param.ParentDevice.Name} {param.AddressName}:{DeviceTsGroupError}";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The V08 checks run first, so SpaBus is checked only after the general and type checks
        /// pass. The cast relies on a SpaBus type always being a SpaBusDevice.
        /// </summary>
        public override bool CheckViewModelDeviceSpesific(Device device)
        {
            if (!base.CheckViewModelDeviceSpesific(device))
            {
                return false;
            }
            if (device.Type == TypePollingDeviceEnum.SpaBus)
            {
                if (!CheckViewModelDeviceSpaBus((SpaBusDevice)device))
                {
                    return false;
                }
            }
            return true;
        }
    }
    public class Encs3mEXV10Checker : Encs3mEXV09Checker
    {

    }
    public class Encs3mEXV09Checker : Encs3mEXV08Checker
    {
        /// <summary>
        /// Error texts are public fields, so callers can replace them before checking.
        /// </summary>
        public string OidValueError = Localization.SnmpDeviceOidValueError;
        public string OidLengthOverflow = Localization.SnmpDeviceOidLengthOverflow;


        //V17001 - LogicDO
        public virtual bool CheckViewModelDevicesParameters_LogicDO()
        {
            // LogicDO entries are taken from the channel addressing parameters, not from the
            // device list.
            var logicDoDevices = _viewModel.ChannelsAdressing.ParametersAdressing.Where(x => x is LogicDODeviceParameterAddressTiTs).Select(x => (LogicDODeviceParameterAddressTiTs)x).ToList();

            foreach (LogicDODeviceParameterAddressTiTs device in logicDoDevices)
            {
                // Thresholds are compared only in modes 2 and 3. Equal low and high values pass.
                if (device.ModeIndex == 2 || device.ModeIndex == 3)
                {
                    if (device.Thershold > device.ThersholdHi)
                    {
                        CheckResult =
                            $"{device.FullName}: '{Localization.LowerThreshold}' ({device.thershold}) {Localization.ValueShouldNotBeMoreThan} '{Localization.UpperThreshold}' ({device.thersholdHi})";
                        return false;
                    }

                }
            }
            return true;
        }

        //V17001 - Модель устройства SNMP
        public virtual bool CheckViewModelDevicesParameters_Snmp()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                if (device.Type == TypePollingDeviceEnum.Snmp)
                {
                    // Only a count of exactly one is rejected here, and the message is formatted
                    // with 0.
                    if (device.Parameters.Count == 1)
                    {
                        CheckResult = string.Format(Localization.IedParametersCountError_MustHaveAtLeastOneParameter,
                            DevicesParametersCountError, 0);
                        return false;
                    }
                    int amountDwords = device.NumTi;
                    foreach (var parameter in device.Parameters)
                    {
                        if (parameter is SnmpParameterAddress)
                        {
                            SnmpParameterAddress pr = (SnmpParameterAddress)parameter;
                            if (pr.ParameterType == ParameterTypeEnum.TsOprosa)
                            {
                                // The first parameter of type TsOprosa ends the scan, so later
                                // parameters of that device are not checked.
                                break;
                            }
                            string[] arr = pr.Oid.Split('.');
                            for (int i = 0; i < arr.Length; i++)
                            {
                                ushort value = 0;
                                // Every dot-separated part must parse as a ushort (0 to 65535), so
                                // "1.70000" fails. An OID with no dot also fails because it splits
                                // into a single part.
                                if (!ushort.TryParse(arr[i], out value) || arr.Length == 1)
                                {
                                    CheckResult = device.Name + ": " + pr.AddressName + " " + OidValueError;
                                    return false;
                                }
                            }
                            amountDwords += pr.Oid.Length + 1;

                            // V17001 - Суммарно размер area2 устройства SNMP
                            if (amountDwords > 1024)
                            {
                                CheckResult = device.Name + ": " + pr.AddressName + " " + OidLengthOverflow;
                                return false;
                            }
                        }

                    }
                }
            }
            return true;
        }
        /// <summary>
        /// LogicDO runs before SNMP, so only the first failing check's message survives.
        /// </summary>
        public virtual bool CheckViewModelDevicesParameters_Spesific()
        {
            if (!CheckViewModelDevicesParameters_LogicDO())
            {
                return false;
            }
            if (!CheckViewModelDevicesParameters_Snmp())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The inherited parameter checks must pass before the V09 checks run.
        /// </summary>
        public override bool CheckViewModelDevicesParameters()
        {
            if (!base.CheckViewModelDevicesParameters())
            {
                return false;
            }
            if (!CheckViewModelDevicesParameters_Spesific())
            {
                return false;
            }
            return true;
        }

    }
    public class Encs3mEXV08Checker : Encs3mEXV07Checker
    {
        /// <summary>
        /// An empty request list fails, and the reported count is NumTs + NumTi. Every parameter in
        /// every request then needs a non-null group; otherwise the message picks the TS or TI
        /// group error from IsTs.
        /// </summary>
        public virtual bool CheckViewModelDeviceModbusNewParametersCount(ModbusNewDevice device)
        {
            if (device.RequestList.Count == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsTiCountError, (device.NumTs + device.NumTi).ToString(), $"{Localization.ValueMustBeGreater} {0}");
                return false;
            }
            foreach (var request in device.RequestList)
            {
                foreach (var param in request.ParametersList)
                {
                    if (param.Group == null)
                    {
                        CheckResult = GetErrorMessage(device.Name + " " + param.AddressName, (param.IsTs) ? DeviceTsGroupError : DeviceTiGroupError, param.Group?.Name, $"");
                        return false;
                    }
                }
            }
            return true;
        }

        public virtual bool CheckViewModelDeviceModbusNew(ModbusNewDevice device)
        {
            if (!CheckViewModelDeviceModbusNewParametersCount(device))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// IEC 101 devices get the IEC 101 check instead of the general device check. After that,
        /// SumInternal, LogicDO and ModbusNew get one extra check each. The casts rely on each Type
        /// matching its device class.
        /// </summary>
        public virtual bool CheckViewModelDeviceSpesific(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Iec101Ied)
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
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                if (!CheckViewModelDeviceLogicDO((LogicDODevice)device))
                {
                    return false;
                }
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
            {
                if (!CheckViewModelDeviceModbusNew((ModbusNewDevice)device))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Devices are checked in list order, and the walk stops at the first one that fails.
        /// </summary>
        public override bool CheckViewModelDevicesSpesific()
        {
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                if (!CheckViewModelDeviceSpesific(device))
                {
                    return false;
                }
            }
            return true;
        }
    }
    public class Encs3mEXV17Checker : Encs3mEXV16Checker
    {

    }
    public class Encs3mEXV16Checker : Encs3mEXV15Checker
    {

    }
    public class Encs3mEXV15Checker : Encs3mEXV14Checker
    {

    }
}

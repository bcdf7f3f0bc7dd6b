/*
 * Validates devices by type. CheckViewModelDevicesSpesific passes each device in
 * _viewModel.Devices.ListDevices to CheckViewModelDeviceSpesific, which picks the IEC 101 check or
 * the general device check and then adds SumInternal and LogicDO checks. CheckViewModelDevicePort
 * gates ports: internal types pass, Goose ports get their own check, and an index above 5 is
 * allowed only for ModbusIed through the Modbus port check. Each check stops at the first failure
 * and leaves its message in CheckResult.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Port, LogicDO link and per-device checks, with IEC 101 devices routed to their own check.
    /// </summary>
    public class Encm3V5v10Checker : Encm3V5v09Checker
    {
        #region Проверка устройств
        /// <summary>
        /// Example: a non-Goose device at index 4 passes. At index 7 it passes only if it is
        /// ModbusIed and CheckViewModelDeviceModbusPort accepts it. Any other type at index 7 gets
        /// the not-more-than-5 error.
        /// </summary>
        public override bool CheckViewModelDevicePort(Device device)
        {
            // Internal device types have no port and pass before the empty-port check.
            if (device.Type == TypePollingDeviceEnum.Avr) return true;
            if (device.Type == TypePollingDeviceEnum.SumInternal) return true;
            if (device.Type == TypePollingDeviceEnum.LogicDO) return true;
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            // Goose devices are judged only by their own port check, so the limit of 5 below never
            // applies to them.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device)) return false;
            }
            else if (device.Port.Index > 5)
            {
                if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (!CheckViewModelDeviceModbusPort(device)) return false;
                }
                else
                {
                    CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 5));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Picks the LogicDODeviceParameterAddressLogicTuTs entries out of device.Parameters by
        /// type. A device with none of them passes.
        /// </summary>
        public virtual bool CheckViewModelDeviceLogicDO_LogicTuTs(LogicDODevice device)
        {
            // Each logic TU/TS entry needs a TsDevice and a TsMustBe. The ON and OFF commands are
            // required only when enabled. This order decides which missing item is reported first.
            List<LogicDODeviceParameterAddressLogicTuTs> logicTuts = device.Parameters.Where(p => p is LogicDODeviceParameterAddressLogicTuTs).Select(p => p as LogicDODeviceParameterAddressLogicTuTs).ToList();
            foreach (var logicTu in logicTuts)
            {
                if (logicTu.TsDevice == null)
                {
                    // The entry's own description texts name the missing TsDevice and TsMustBe
                    // fields, while the ON and OFF cases use fixed labels.
                    CheckResult = GetErrorMessage(device.Name, "null", logicTu.Name, string.Format("{0} '{1}' {2}", Localization.Parameter, logicTu.TsDeviceDescription, Localization.shouldBeSelected));
                    return false;
                }
                if (logicTu.TsMustBe == null)
                {
                    CheckResult = GetErrorMessage(device.Name, "null", logicTu.Name, string.Format("{0} '{1}' {2}", Localization.Parameter, logicTu.TsMustBeDescription, Localization.shouldBeSelected));
                    return false;
                }
                if ((logicTu.UseTuOn) && (logicTu.TuOn == null))
                {
                    CheckResult = GetErrorMessage(device.Name, "null", logicTu.Name, string.Format("{0} '{1}' {2}", Localization.Parameter, "ON", Localization.shouldBeSelected));
                    return false;
                }
                if ((logicTu.UseTuOff) && (logicTu.TuOff == null))
                {
                    CheckResult = GetErrorMessage(device.Name, "null", logicTu.Name, string.Format("{0} '{1}' {2}", Localization.Parameter, "OFF", Localization.shouldBeSelected));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Passes exactly when the logic TU/TS check passes. It is virtual, so a subclass can add
        /// further LogicDO checks here.
        /// </summary>
        public virtual bool CheckViewModelDeviceLogicDO(LogicDODevice device)
        {
            if (!CheckViewModelDeviceLogicDO_LogicTuTs(device)) return false;
            return true;
        }

        /// <summary>
        /// The SumInternal and LogicDO checks run only after the general or IEC 101 check passes,
        /// so that check's error is the one reported.
        /// </summary>
        public virtual bool CheckViewModelDeviceSpesific(Device device)
        {
            // IEC 101 devices get their own check in place of the general device check.
            if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                if (!CheckViewModelDeviceIec101(device)) return false;
            }
            else
            {
                if (!CheckViewModelDevice(device)) return false;
            }
            // The as casts rely on the Type value matching the device's runtime class.
            if ((device.Type == TypePollingDeviceEnum.SumInternal) && (!CheckViewModelDeviceSumInternal((device as SumInternalDevice)))) return false;
            if ((device.Type == TypePollingDeviceEnum.LogicDO) && (!CheckViewModelDeviceLogicDO((device as LogicDODevice)))) return false;
            return true;
        }
        /// <summary>
        /// An empty device list returns true. The v16 checker adds to the per-device checks by
        /// overriding CheckViewModelDeviceSpesific, which this loop calls.
        /// </summary>
        public override bool CheckViewModelDevicesSpesific()
        {
            // Stops at the first device that fails, leaving its message in CheckResult.
            foreach(Device device in _viewModel.Devices.ListDevices)
            {
                if (!CheckViewModelDeviceSpesific(device)) return false;
            }
            return true;
        }

        #endregion
    }
}

/*
 * Tightens the IEC 101 and Modbus device port checks: each override first requires a port through
 * CheckViewModelDevicePortIsEmpty, then rejects a port index above 9 by putting a GetErrorMessage
 * text in CheckResult and returning false. The two methods follow the same steps and differ only
 * in which inherited check they replace.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;
using System;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Raises the IEC 101 and Modbus port limit.
    /// </summary>
    public class Encm3V5v08Checker : Encm3V5v07Checker
    {
        #region Проверка устройств
        /// <summary>
        /// Example: port index 9 passes and index 10 fails.
        /// </summary>
        public override bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            // IEC 101 port indexes up to 9 are accepted.
            int numPorts = 9;
            if (device.Port.Index > numPorts)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, numPorts - 1));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Called from CheckViewModelDevicePort for ModbusIed devices whose port index is above 5.
        /// </summary>
        public override bool CheckViewModelDeviceModbusPort(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            // Modbus port indexes up to 9 are accepted.
            int numPorts = 9;
            if (device.Port.Index > numPorts)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, numPorts - 1));
                return false;
            }
            return true;
        }

        #endregion
    }
}

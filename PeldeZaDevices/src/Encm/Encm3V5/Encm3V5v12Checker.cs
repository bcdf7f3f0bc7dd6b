/*
 * Extends the port rule with a TCP branch. CheckViewModelDevicePort first asks the virtual
 * CheckViewModelDevicePort_IsInternal whether the device type has no port. For indexes above 5 it
 * sends devices with IsTcpAvailable to CheckViewModelDeviceTcpPort and ModbusIed devices to the
 * Modbus port check, and it rejects the rest. The TCP check follows the same steps as the v08 port
 * checks, with a limit of 10.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;
using System;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Lets devices with IsTcpAvailable use port indexes above 5.
    /// </summary>
    public class Encm3V5v12Checker : Encm3V5v11Checker
    {
        #region Проверка устройств
        /// <summary>
        /// Example: index 10 passes and 11 fails. CheckViewModelDevicePort calls it only for
        /// indexes above 5, but it repeats the empty-port test itself.
        /// </summary>
        public virtual bool CheckViewModelDeviceTcpPort(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            // TCP-capable devices accept port indexes up to 10.
            int numPorts = 10;
            if (device.Port.Index > numPorts)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, numPorts - 1));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Avr, SumInternal and LogicDO count as internal. The method is virtual, so a subclass can
        /// change this set and with it which devices skip the port check.
        /// </summary>
        public virtual bool CheckViewModelDevicePort_IsInternal(Device device)
        {
            if ((device.Type == TypePollingDeviceEnum.Avr) ||
                (device.Type == TypePollingDeviceEnum.SumInternal) ||
                (device.Type == TypePollingDeviceEnum.LogicDO))
            {
                return true;
            }
            return false;
        }
        public override bool CheckViewModelDevicePort(Device device)
        {
            // Internal device types have no port, so they pass before the empty-port check.
            if (CheckViewModelDevicePort_IsInternal(device)) return true;
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                if (!CheckViewModelDeviceGoosePort(device)) return false;
            }
            else if (device.Port.Index > 5)
            {
                if (device.IsTcpAvailable)
                {
                    // TCP support is tested first, so a TCP-capable ModbusIed device gets the TCP
                    // limit, not the Modbus one.
                    if (!CheckViewModelDeviceTcpPort(device)) return false;
                }
                else if (device.Type == TypePollingDeviceEnum.ModbusIed)
                {
                    if (!CheckViewModelDeviceModbusPort(device)) return false;
                }
                else
                {
                    // A device that is neither TCP-capable nor ModbusIed stays limited to index 5,
                    // as in the v10 checker.
                    CheckResult = GetErrorMessage(device.Name, DevicePortError, (device.Port == null ? 0 : device.Port.Index).ToString(), string.Format("{0} {1}", Localization.ValueShouldNotBeMoreThan, 5));
                    return false;
                }
            }
            return true;
        }


        #endregion
    }
}

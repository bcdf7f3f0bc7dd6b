/*
 * Adds ModbusNew checks after the version 16 checks: such a device needs at least one request, and
 * each parameter in each request needs a group. The first failure stores its message in
 * CheckResult and returns false.
 */
using System;
using System.Windows;
using PeldeZa.Controls;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v17Checker : Encm3V5v16Checker
    {
        public virtual bool CheckViewModelDeviceModbusNewParametersCount(ModbusNewDevice device)
        {
            // An empty request list fails at once. The message shows NumTs + NumTi as the value,
            // so 2 TS and 3 TI show "5".
            if (device.RequestList.Count == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsTiCountError, (device.NumTs + device.NumTi).ToString(),
                    $"{Localization.ValueMustBeGreater} {0}");
                return false;
            }
            foreach (ModbusNewRequest request_list in device.RequestList)
            {
                foreach (var parameter in request_list.ParametersList)
                {
                    // The first parameter with no group ends the scan. The message names the
                    // device and the parameter address, and IsTs picks the TS or TI wording.
                    if (parameter.Group == null)
                    {
                        CheckResult = GetErrorMessage(device.Name + " " + parameter.AddressName, parameter.IsTs ? DeviceTsGroupError : DeviceTiGroupError,
                            parameter.Group?.Name, string.Format($""));
                        return false;
                    }
                }
            }
            return true;
        }
        public virtual bool CheckViewModelDeviceModbusNew(ModbusNewDevice device)
        {
            if (!CheckViewModelDeviceModbusNewParametersCount(device)) return false;
            return true;
        }

        public override bool CheckViewModelDeviceSpesific(Device device)
        {
            if (!base.CheckViewModelDeviceSpesific(device)) return false;
            // Base checks run first. Only ModbusNew devices are cast and checked further; other
            // types pass when the base passes.
            if (device.Type == TypePollingDeviceEnum.ModbusNew && !CheckViewModelDeviceModbusNew((ModbusNewDevice)device)) return false;
            return true;
        }
    }
}

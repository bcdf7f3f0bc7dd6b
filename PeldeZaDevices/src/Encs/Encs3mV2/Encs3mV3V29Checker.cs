/*
 * Validates devices for this settings version on top of Encs3mV3V28Checker, adding a ModbusNew
 * rule and a SpaBus group check that CheckViewModelDeviceSpesific runs after the inherited checks
 * pass. Every check stops at the first failing device or parameter, stores the message in
 * CheckResult and returns false.
 */
using System;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V29Checker: Encs3mV3V28Checker
    {
        public string DevicesTsTiTuCountError = Properties.Localization.UnCorrectTsAndTiAndTuAmount;

        public override bool CheckViewModelDeviceModbusNewParametersCount(ModbusNewDevice device)
        {
            // The error fires only when there are no TU and no requests; the reported value is
            // NumTs+NumTi+NumTu, e.g. 3 TS, 2 TI and 0 TU report "5".
            if (device.NumTu == 0 && device.RequestList.Count == 0)
            {
                CheckResult = GetErrorMessage(device.Name, DevicesTsTiTuCountError, (device.NumTs + device.NumTi + device.NumTu).ToString(),
                    $"{Properties.Localization.ValueMustBeGreater} {0}");
                return false;
            }

            foreach (ModbusNewRequest request in device.RequestList)
            {
                foreach (ParameterAddress parameter in request.ParametersList)
                {
                    if (parameter.Group != null) continue;
                    CheckResult = GetErrorMessage(device.Name + " " + parameter.AddressName, parameter.IsTs ? DeviceTsGroupError : DeviceTiGroupError, parameter.Group?.Name, "");
                    return false;
                }
            }

            return true;
        }

        public virtual bool CheckViewModelDeviceSpaBus(SpaBusDevice device)
        {
            foreach (SpaBusRequest request in device.RequestList)
            {
                foreach (ParameterAddress parameter in request.ParametersList)
                {
                    // A group counts only if it is in the view model's group settings list; the
                    // message uses the TS group error for every parameter, TS or TI.
                    if (_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) >= 0) continue;
                    CheckResult = $"{parameter.ParentDevice.Name} {parameter.AddressName}:{DeviceTsGroupError}";
                    return false;
                }
            }
            return true;
        }

        public override bool CheckViewModelDeviceSpesific(Device device)
        {
            if (!base.CheckViewModelDeviceSpesific(device))
                return false;

            if(device.Type == TypePollingDeviceEnum.SpaBus && !CheckViewModelDeviceSpaBus((SpaBusDevice)device))
                return false;

            return true;
        }
    }
}

/*
 * Adds a SpaBus rule to device checking: each parameter of each request must belong to a group in
 * the view model's group settings. The override runs the inherited checks first, and applies this
 * rule only when the device Type is SpaBus.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;
using System;
using System.Net.Sockets;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v16Checker : Encm3V5v15Checker
    {
        #region Проверка устройств

        public virtual bool CheckViewModelDeviceSpaBus(SpaBusDevice device)
        {
            foreach (var request in device.RequestList)
            {
                foreach (var parameter in request.ParametersList)
                {
                    // A negative IndexOf means the group is not configured, and the first such
                    // parameter ends the check.
                    if (_viewModel.GroupsSettings.Groups.IndexOf(parameter.Group) < 0)
                    {
                        CheckResult = string.Format("{0} {1}:{2}", parameter.ParentDevice.Name, parameter.AddressName, DeviceTsGroupError);
                        return false;
                    }
                }
            }
            return true;
        }
        public override bool CheckViewModelDeviceSpesific(Device device)
        {
            if (!base.CheckViewModelDeviceSpesific(device)) return false;
            if ((device.Type == TypePollingDeviceEnum.SpaBus) && (!CheckViewModelDeviceSpaBus((device as SpaBusDevice)))) return false;
            return true;
        }


        #endregion


    }
}

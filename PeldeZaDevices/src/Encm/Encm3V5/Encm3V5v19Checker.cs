/*
 * Replaces the inherited rule for which device types count as internal, with no port.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System;


namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v19Checker : Encm3V5v18Checker
    {
        public override bool CheckViewModelDevicePort_IsInternal(Device device)
        {
            // Avr, SumInternal, LogicDO and InternalPD return true; every other type returns
            // false.
            if (device.Type == TypePollingDeviceEnum.Avr ||
                device.Type == TypePollingDeviceEnum.SumInternal ||
                device.Type == TypePollingDeviceEnum.LogicDO ||
                device.Type == TypePollingDeviceEnum.InternalPD) return true;
            return false;
        }
    }
}

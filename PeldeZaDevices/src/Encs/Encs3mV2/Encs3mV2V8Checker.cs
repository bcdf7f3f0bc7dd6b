/*
 * Runs the device-level checks as one ordered chain that stops at the first failure.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V8Checker : Encs3mV2V7Checker
    {
        /// <summary>
        /// The order is the device count limit, per-device specifics, parameters, then reserving; a
        /// later check runs only if every earlier one passed.
        /// </summary>
        public override bool CheckViewModelDevices()
        {
            if (!CheckViewModelDevicesMax())
                return false;
            if (!CheckViewModelDevicesSpesific())
                return false;
            if (!CheckViewModelDevicesParameters())
                return false;
            if (!CheckViewModelDevicesReserving())
                return false;
            return true;
        }
    }
}

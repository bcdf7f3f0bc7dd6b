using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Checks of version 28: the rules of version 27, then per device the checks of its type
    /// (CheckViewModelDeviceSpesific), which the later versions extend.
    /// </summary>
    public class Encs3mV3V28Checker : Encs3mV3V27Checker
    {
        public override bool CheckViewModelDevicesSpesific()
        {
            if (!base.CheckViewModelDevicesSpesific())
                return false;

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                if (!CheckViewModelDeviceSpesific(device))
                    return false;
            }
            return true;
        }

        public virtual bool CheckViewModelDeviceSpesific(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.ModbusNew && !CheckViewModelDeviceModbusNewParametersCount((ModbusNewDevice)device))
                return false;

            return true;
        }

        /// <summary>
        /// A Modbus device with no TS, TI or TU has nothing to poll.
        /// </summary>
        public virtual bool CheckViewModelDeviceModbusNewParametersCount(ModbusNewDevice device)
        {
            if (device.NumTs + device.NumTi + device.NumTu > 0)
                return true;

            CheckResult = GetErrorMessage(device.Name, Properties.Localization.UnCorrectTsAndTiAndTuAmount, "0",
                $"{Properties.Localization.ValueMustBeGreater} {0}");
            return false;
        }
    }

    /// <summary>
    /// Checks of version 30: the rules of version 29.
    /// </summary>
    public class Encs3mV3V30Checker : Encs3mV3V29Checker
    {
    }

    /// <summary>
    /// Checks of version 31: the rules of version 30.
    /// </summary>
    public class Encs3mV3V31Checker : Encs3mV3V30Checker
    {
    }

    /// <summary>
    /// Checks of version 32: the rules of version 31.
    /// </summary>
    public class Encs3mV3V32Checker : Encs3mV3V31Checker
    {
    }
}

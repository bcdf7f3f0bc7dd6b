/*
 * Overrides the port checks for Iec101 and Modbus devices with a wider index limit. After the
 * empty-port check, the port index must stay below a limit built from the version's port_number
 * plus twice its Num_Ethernet. On failure each method stores a formatted error in CheckResult and
 * returns false.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using System;
using System.Linq;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV02Checker : Encs3mEXV01Checker
    {
        public override bool CheckViewModelDevicePortIec101(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            // Num_Ethernet is added twice. Example: with port_number 4 and Num_Ethernet 2,
            // lastIndex is 4 + 2 + 2 + 1 = 9, so indexes 0 to 8 pass.
            int lastIndex = Encs3mEXConstants.port_number(_viewModel.SettingsVersion)
                + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion)
                + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion) + 1;
            if (device.Port.Index >= lastIndex)
            {
                // The message gives the port index and the highest allowed index, lastIndex - 1.
                CheckResult = GetErrorMessage(device.Name, DevicePortError
                    , (device.Port == null ? 0 : device.Port.Index).ToString()
                    , $"{Localization.ValueShouldNotBeMoreThan} {lastIndex - 1}");
                return false;
            }
            return true;
        }

        public override bool CheckViewModelDeviceModbusPort(Device device)
        {
            if (!CheckViewModelDevicePortIsEmpty(device)) return false;
            // Same limit as the Iec101 check above, so both device kinds accept the same index
            // range.
            int lastIndex = Encs3mEXConstants.port_number(_viewModel.SettingsVersion)
                + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion)
                + Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion) + 1;
            if (device.Port.Index >= lastIndex)
            {
                CheckResult = GetErrorMessage(device.Name, DevicePortError
                    , (device.Port == null ? 0 : device.Port.Index).ToString()
                    , $"{Localization.ValueShouldNotBeMoreThan} {lastIndex - 1}");
                return false;
            }
            return true;
        }
    }
}

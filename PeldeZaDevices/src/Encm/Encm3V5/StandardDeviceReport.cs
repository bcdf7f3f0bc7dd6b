/*
 * Builds the main-settings part of a device report as rows in a WPF TableRowGroup, choosing which
 * setting rows to write from the device's Type. The CreateDevicesMainSettingTableSetting override
 * is the entry point. Sepam and Bmrz devices get only the type and description rows. Every other
 * type goes through CreateDevicesMainSettingTableSetting_Common, which appends rows in a fixed
 * order and adds extra rows for ModbusIed, Ipc3, Ipc17 and Aet devices. Both helpers are virtual,
 * so a subclass can change either sequence.
 */
using System;
using System.Windows.Documents;
using PeldeZa.Properties;
using System.Windows;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Adds no members of its own, so it behaves exactly like StandardDeviceReport;
    /// SumInternalDeviceReport derives from it.
    /// </summary>
    public class IntermediateDeviceReport : StandardDeviceReport
    {
    }
    public class StandardDeviceReport : BaseDeviceReport
    {
        /// <summary>
        /// Appends setting rows to currentRowGroup in the order of the calls below, so the order of
        /// the calls is the order of the rows in the report. Each call adds its rows to the same
        /// group the caller passed in.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting_Common(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingFarDeviceMaskOr(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingIP(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingIec101(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingEnable101(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingSynch(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingStartAdrTs(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTs(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingStartAdrTsOprosa(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTsOprosa(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingStartAdrTi(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTi(device, currentRowGroup);

            // The Type check is what makes the as-cast meaningful: the device is passed as a
            // ModbusDevice only when Type says ModbusIed. The Modbus send-command rows sit between
            // the TI and TU address ranges.
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
                CreateDevicesMainSettingTableSettingModbusSendCommand(device as ModbusDevice, currentRowGroup);

            CreateDevicesMainSettingTableSettingStartAdrTu(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTu(device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.ModbusIed)
                CreateDevicesMainSettingTableSettingModbusTu(device as ModbusDevice,currentRowGroup);

            CreateDevicesMainSettingTableSettingPassword(device, currentRowGroup);

            // The Ipc3, Ipc17 and Aet checks are separate ifs on one Type value, so at most one of
            // these three blocks runs for a given device.
            if (device.Type == TypePollingDeviceEnum.Ipc3)
                CreateDevicesMainSettingTableSettingIpc3(device as Ipc3Device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Ipc17)
                CreateDevicesMainSettingTableSettingIpc17(device as Ipc17Device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Aet)
                CreateDevicesMainSettingTableSettingAet(device as AetDevice, currentRowGroup);

            CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }
        public virtual void CreateDevicesMainSettingTableSetting_OnlySynch(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
        }
        public override void CreateDevicesMainSettingTableSetting(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // For Sepam or Bmrz the return skips the common sequence entirely, leaving just the
            // type and description rows.
            if (device.Type == TypePollingDeviceEnum.Sepam || device.Type == TypePollingDeviceEnum.Bmrz)
            {
                CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                return;
            }

            CreateDevicesMainSettingTableSetting_Common(device, currentRowGroup);
        }
    }
}

/*
 * Builds rows of a WPF flow-document report describing each device. It adds SNMP settings and IEC
 * 101 mode rows to the inherited device-settings section. It also replaces the parameter listing
 * for IEC 101, new Modbus, SNMP and SPA-bus devices. CreateDevicesParametersTableSetting writes a
 * header row, then a blank spacer row, then calls CreateParameter for the per-parameter rows.
 * Other device kinds fall back to the inherited layout.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V28Report : Encs3mV3V27Report
    {
        public virtual void CreateSnmpDevicesMainSettingTableSetting(SnmpDevice device, TableRowGroup currentRowGroup)
        {
            // The boolean SnmpVersion is shown as "V2" when true and "V1" otherwise.
            var row = CreateRow(string.Format(Localization.SnmpVersion), device.SnmpVersion ? "V2": "V1");
            currentRowGroup.Rows.Add(row);

            row = CreateRow("Community", device.Community);
            currentRowGroup.Rows.Add(row);
        }

        public override void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            // Base rows come first, so SNMP rows always follow the common settings.
            base.CreateDevicesMainSettingTableSetting(device, currentRowGroup);

            if (device as SnmpDevice != null)
            {
                CreateSnmpDevicesMainSettingTableSetting((SnmpDevice)device, currentRowGroup);
            }
        }

        public override void CreateDevicesMainSettingTableSetting_Common(Device device, TableRowGroup currentRowGroup)
        {
            base.CreateDevicesMainSettingTableSetting_Common(device, currentRowGroup);

            //iec101
            if (device as Iec101Device != null)
            {
                // Mode is used as an index into ModeList to show its text.
                var row = CreateRow(string.Format(Localization.Mode), ((Iec101Device)device).ModeList[((Iec101Device)device).Mode]);
                currentRowGroup.Rows.Add(row);

                row = CreateRow(string.Format(Localization.Device_Iec101_UserProcessReset), GetBooleanSymbol(((Iec101Device)device).UserProcessReset));
                currentRowGroup.Rows.Add(row);
            }
        }

        /// <summary>
		/// Параметры устройства
		/// </summary>
		/// <param name="device"></param>
		/// <param name="currentRowGroup"></param>
		public override void CreateDevicesParametersTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            // In IEC 101 mode 1, if exactly one parameter has a GroupIndex above 0, only a
            // full-width description header is written. The method then returns, and no parameter
            // rows are listed.
            if (device.Type == TypePollingDeviceEnum.Iec101 && ((Iec101Device)device).Mode == 1)
            {
                if (device.Parameters.Where(x => x.GroupIndex > 0).Count() == 1)
                {
                    currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.IedPollingUdpIec101FullDescription), 10, ReportTable.Columns.Count));
                    return;
                }
                else
                {
                    // Otherwise one row per request lists its start address and parameter count,
                    // under a header row.
                    row = CreateRow(string.Format(Localization.Parameter), Localization.StartAddress + "  " + "Count");
                    currentRowGroup.Rows.Add(row);
                    var Iec101Device = (Iec101Device)device;
                    foreach (var Request in Iec101Device.RequestList)
                    {
                        row = CreateRow(Request.Name ?? "", Request.StartAddressString + "\t" + "\t" + Request.ParametersCountString);
                        currentRowGroup.Rows.Add(row);
                    }
                }
            }
            else if (device is ModbusNewDevice)
            {
                row = CreateRow(string.Format(Localization.Parameter), Localization.StartAddress + "  " + "Count");
                currentRowGroup.Rows.Add(row);
                var modbusDevice = (ModbusNewDevice)device;
                foreach (var Request in modbusDevice.RequestList)
                {
                    row = CreateRow(Request.Name ?? "", Request.StartAddressString + "\t" + "\t" + Request.ParametersCountString);
                    currentRowGroup.Rows.Add(row);
                }
            }
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                row = CreateRow(string.Format(Localization.Parameter), Localization.Group + "\t\t" + Localization.Coeff + "\t\t" + "OID");
                currentRowGroup.Rows.Add(row);
            }
            else
            {
                // Other device kinds use the inherited header layout, but they still get the
                // spacer row and CreateParameter below.
                base.CreateDevicesParametersTableSetting(device, currentRowGroup);
            }

            currentRowGroup.Rows.Add(CreateRow(string.Empty, string.Empty));

            // The row passed in is only the last header row, and CreateParameter replaces it for
            // each line it writes.
            CreateParameter(device, currentRowGroup, row);
        }

        public override void CreateParameter(Device device, TableRowGroup currentRowGroup, TableRow currentRow)
        {
            if (device is Iec101Device)
            {
                foreach (var request in ((Iec101Device)device).RequestList)
                {
                    foreach (var p in request.ParametersList)
                    {
                        // IEC 101 parameters without a group are left out of the report.
                        if (p.Group == null)
                            continue;

                        // A coefficient of 0 is printed as blank rather than as a number.
                        var stringCoef = p.Group?.CoefTransformation == 0 ? string.Empty : p.Group?.CoefTransformationString;
                        currentRow = CreateRow(p.AddressName ?? "", p.Group?.Name + "\t\t" + stringCoef);
                        currentRowGroup.Rows.Add(currentRow);

                    }
                }
            }
            else if (device is ModbusNewDevice)
            {
                foreach (var request in ((ModbusNewDevice)device).RequestList)
                {
                    foreach (var p in request.ParametersList)
                    {
                        // Send-command, double-register and register-order settings belong to the
                        // request. Each is turned into text by indexing its list with the selected
                        // index, so every parameter row repeats its request's values.
                        currentRow = CreateRow(
                            p.AddressName ?? "",
                            p.Group?.Name + "\t\t" +
                            p.Group?.CoefTransformationString + "\t" +
                            request.SendCommandTiList[request.SendCommandTi] + "\t" +
                            request.DoubleRegisterTiList[request.DoubleRegisterTi] + " " +
                            request.RegisterOrderTiList[request.RegisterOrderTi]);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
            else if (device is SpaBusDevice)
            {
                foreach (var request in ((SpaBusDevice)device).RequestList)
                {
                    foreach (var p in request.ParametersList)
                    {
                        currentRow = CreateRow(
                            p.AddressName ?? "",
                            p.Group?.Name + "\t\t" +
                            p.Group?.CoefTransformationString + "\t\t" +
                            request.Request);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
            else
            {
                foreach (var p in device.Parameters)
                {
                    // Polling-status parameters and parameters without a group are not listed.
                    if (p.ParameterType != ParameterTypeEnum.TsOprosa && p.Group != null)
                    {
                        if (device is SnmpDevice)
                        {
                            // For SNMP devices every listed parameter is cast to
                            // SnmpParameterAddress so its OID can be shown; the coefficient is
                            // printed even when it is 0.
                            currentRow = CreateRow(p.AddressName ?? "", p.Group.Name + "\t\t" + p.Group.CoefTransformationString + "\t\t" + ((SnmpParameterAddress)p).Oid);
                        }
                        else
                        {
                        var stringCoef = p.Group?.CoefTransformation == 0 ? string.Empty : p.Group?.CoefTransformationString;
                        currentRow = CreateRow(p.AddressName ?? "", p.Group?.Name + "\t\t" + stringCoef);
                        }
                        currentRowGroup.Rows.Add(currentRow);
                    }


                }
            }
        }



    }
}

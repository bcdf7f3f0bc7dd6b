/*
 * Extends the device report with Iec101 mode rows in the common settings table and with
 * request-based rows for Iec101, ModbusNew and SpaBus devices. The parameters table gets a request
 * summary, a blank row, then the inherited content. CreateParameter lists each parameter as a
 * two-cell row, with group name, coefficient and per-type extras joined by tabs.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v17Report : Encm3V5v16Report
    {
        /// <summary>
        /// Iec101 devices get two extra rows after the inherited ones. The first is the mode text
        /// from ModeList at index Mode, so Mode must be a valid index, and the second is the
        /// UserProcessReset flag as a symbol.
        /// </summary>
        public override void CreateDevicesMainSettingTableSetting_Common(Device device, TableRowGroup currentRowGroup)
        {
            base.CreateDevicesMainSettingTableSetting_Common(device, currentRowGroup);
            if (device is Iec101Device)
            {
                TableRow currentRow = CreateRow(string.Format(Localization.Mode), (device as Iec101Device).ModeList[(device as Iec101Device).Mode]);
                currentRowGroup.Rows.Add(currentRow);
                currentRow = CreateRow(string.Format(Localization.Device_Iec101_UserProcessReset), GetBooleanSymbol((device as Iec101Device).UserProcessReset));
                currentRowGroup.Rows.Add(currentRow);
            }


        }

        public override void CreateDevicesParametersTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            // Only Mode 1 gets this branch. Iec101 devices in other modes fall through to the type
            // tests below.
            if (device.Type == TypePollingDeviceEnum.Iec101 && (device as Iec101Device).Mode == 1)
            {
                {
                    // When exactly one parameter has GroupIndex above 0, e.g. indices 0, 0, 3,
                    // only a descriptive header is written. The method then returns early,
                    // skipping both the blank row and the base table. With none, or with two or
                    // more, the request table is written instead.
                    if (device.Parameters.Where(x => x.GroupIndex > 0).Count() == 1)
                    {
                        currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.IedPollingUdpIec101FullDescription), 10, ReportTable.Columns.Count));
                        return;
                    }
                    else
                    {
                        // The start address and count shown in each request row below are
                        // separated by tabs.
                        TableRow currentRow = CreateRow(string.Format(Localization.Parameter), Localization.StartAddress + "  Count");
                        currentRowGroup.Rows.Add(currentRow);


                        foreach (var request in (device as Iec101Device).RequestList)
                        {
                            currentRow = CreateRow(request.Name ?? "", string.Format("{0}\t\t{1}", request.StartAddressString, request.ParametersCountString));
                            currentRowGroup.Rows.Add(currentRow);
                        }
                    }
                }
            }
            else
            if (device is ModbusNewDevice)
            {
                TableRow currentRow = CreateRow(string.Format(Localization.Parameter), Localization.StartAddress + "  Count");
                currentRowGroup.Rows.Add(currentRow);

                foreach (var request in (device as ModbusNewDevice).RequestList)
                {
                    currentRow = CreateRow(request.Name ?? "", string.Format("{0}\t\t{1}", request.StartAddressString, request.ParametersCountString));
                    currentRowGroup.Rows.Add(currentRow);
                }
            }
            else
            if (device is SpaBusDevice)
            {
                TableRow currentRow = CreateRow(string.Format(Localization.Parameter), Localization.StartAddress + "  Count");
                currentRowGroup.Rows.Add(currentRow);

                foreach (var request in (device as SpaBusDevice).RequestList)
                {
                    // SpaBus rows show the request string and its parameter count in place of a
                    // start address.
                    currentRow = CreateRow(request.Name ?? "", string.Format("{0}\t\t{1}", request.Request, request.ParametersList.Count));
                    currentRowGroup.Rows.Add(currentRow);
                }

            }
            // Separates the request summary from the rows the base method adds.
            currentRowGroup.Rows.Add(CreateRow(string.Empty, string.Empty));

            base.CreateDevicesParametersTableSetting(device, currentRowGroup);
        }

        /// <summary>
        /// The incoming currentRow value is ignored, and one new row is appended for each listed
        /// parameter.
        /// </summary>
        public override void CreateParameter(Device device, TableRowGroup currentRowGroup, TableRow currentRow)
        {
            if (device is Iec101Device)
            {
                foreach (var request in (device as Iec101Device).RequestList)
                {
                    foreach (var parameter in request.ParametersList)
                    {
                        // Iec101 parameters without a group are skipped, while the ModbusNew and
                        // SpaBus branches need every parameter to have a non-null Group.
                        if (parameter.Group != null)
                        {
                            currentRow = CreateRow(parameter.AddressName ?? "", parameter.Group?.Name + "\t\t" + parameter.Group?.CoefTransformationString);
                            currentRowGroup.Rows.Add(currentRow);
                        }
                    }
                }

            }
            else
            if (device is ModbusNewDevice)
            {
                foreach (var request in (device as ModbusNewDevice).RequestList)
                {
                    foreach (var parameter in request.ParametersList)
                    {
                        // Looks up the double-register and register-order texts by the request's
                        // selected index in each list.
                        currentRow = CreateRow(parameter.AddressName ?? "", parameter.Group.Name + "\t\t" + parameter.Group.CoefTransformationString + "\t" + request.DoubleRegisterTiList[request.DoubleRegisterTi] + " " + request.RegisterOrderTiList[request.RegisterOrderTi]);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
            else
            if (device is SpaBusDevice)
            {
                foreach (var request in (device as SpaBusDevice).RequestList)
                {

                    foreach (var parameter in request.ParametersList)
                    {
                        currentRow = CreateRow(parameter.AddressName ?? "", parameter.Group.Name + "\t\t" + parameter.Group.CoefTransformationString + "\t\t" + request.Request);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
            else
            {
                foreach (var parameter in device.Parameters)
                {
                    // Other devices list their flat Parameters, skipping TsOprosa entries and
                    // those without a group.
                    if (parameter.ParameterType != ParameterTypeEnum.TsOprosa)
                    {
                        if (parameter.Group !=null)
                        {
                            if (device is SnmpDevice)
                            {
                                // The cast needs each parameter of an SnmpDevice to be an
                                // SnmpParameterAddress so its Oid can be shown.
                                currentRow = CreateRow(parameter.AddressName ?? "", parameter.Group.Name + "\t\t" + parameter.Group.CoefTransformationString + "\t\t" + (parameter as SnmpParameterAddress).Oid);
                            }
                            else
                            {
                                currentRow = CreateRow(parameter.AddressName ?? "", parameter.Group.Name + "\t\t" + parameter.Group.CoefTransformationString);
                            }
                        currentRowGroup.Rows.Add(currentRow);
                        }

                    }
                }
            }
        }
    }
}

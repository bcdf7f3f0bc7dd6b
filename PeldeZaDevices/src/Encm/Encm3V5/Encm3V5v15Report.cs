/*
 * Extends the v14 report with SNMP and SPA-bus device details and a NAT table. Main device
 * settings gain SNMP version and community rows. SNMP devices get a parameter header that includes
 * an OID column, and CreateParameter writes one row per parameter for SPA-bus, SNMP and other
 * devices. CreateNetworkTable adds the NAT section after the base network tables.
 */
using System;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Linq;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v15Report : Encm3V5v14Report
    {
        #region Create
        /// <summary>
        /// A true SnmpVersion is printed as V2 and false as V1; Community is printed as stored.
        /// </summary>
        public virtual void CreateSnmpDevicesMainSettingTableSetting(SnmpDevice device, TableRowGroup currentRowGroup)
        {
            TableRow currentRow = CreateRow(String.Format(Properties.Localization.SnmpVersion), device.SnmpVersion ? "V2" : "V1");
            currentRowGroup.Rows.Add(currentRow);

            currentRow = CreateRow("Community", device.Community);
            currentRowGroup.Rows.Add(currentRow);
        }
        public override void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            // Base rows come first, so the SNMP rows follow them in the same group.
            base.CreateDevicesMainSettingTableSetting(device, currentRowGroup);

            if (device is SnmpDevice)
                CreateSnmpDevicesMainSettingTableSetting(device as SnmpDevice, currentRowGroup);
        }

        public override void CreateDevicesParametersTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            // SNMP devices get a header row whose value column names Group, Coeff and OID,
            // separated by tabs to line up with the rows CreateParameter adds; other device types
            // keep the base layout.
            if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                TableRow currentRow = CreateRow(String.Format(Properties.Localization.Parameter), Properties.Localization.Group + "\t\t" + Properties.Localization.Coeff + "\t\tOID");
                currentRowGroup.Rows.Add(currentRow);
                CreateParameter(device, currentRowGroup, currentRow);
            }
            else
                base.CreateDevicesParametersTableSetting(device, currentRowGroup);
        }

        /// <summary>
        /// currentRow only serves as scratch: each parameter gets a fresh row, which is appended to
        /// currentRowGroup.
        /// </summary>
        public override void CreateParameter(Device device, TableRowGroup currentRowGroup, TableRow currentRow)
        {
            if (device is SpaBusDevice)
            {
                // SPA-bus parameters come from each request's own list, and the third column holds
                // the request text instead of an OID; a request with three parameters yields three
                // rows that share that text.
                foreach (SpaBusRequest request in ((SpaBusDevice)device).RequestList)
                {
                    foreach (ParameterAddress paramAddress in request.ParametersList)
                    {
                        currentRow = CreateRow(paramAddress.AddressName ?? "", paramAddress.Group.Name + "\t\t" + paramAddress.Group.CoefTransformationString + "\t\t" + request.Request);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
            else
            {
                foreach (ParameterAddress param in device.Parameters)
                {
                    // Parameters of type TsOprosa and parameters without a group are left out; a
                    // null AddressName prints as an empty label.
                    if (param.ParameterType != ParameterTypeEnum.TsOprosa && param.Group != null)
                    {
                        // Each parameter of an SNMP device is cast to SnmpParameterAddress to read
                        // its OID, so that device's parameter list must hold only that type or the
                        // cast throws.
                        if (device is SnmpDevice)
                            currentRow = CreateRow(param.AddressName ?? "", param.Group.Name + "\t\t" + param.Group.CoefTransformationString + "\t\t" + ((SnmpParameterAddress)param).Oid);
                        else
                            currentRow = CreateRow(param.AddressName ?? "", param.Group.Name + "\t\t" + param.Group.CoefTransformationString);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
        }



        // NAT

        public virtual void CreateNetworkNat()
        {
            // Seven columns match the seven cells of each NAT row. The three header rows span all
            // ReportTable columns: a blank spacer, the NAT title, and a smaller blank spacer.
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(7, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow("NAT", 15.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));

            TableRow row = new TableRow();
            row.Cells.Add(new TableCell());
            // One row per NAT entry, in this order: client interface, client IP, local port,
            // server interface, server IP, remote port and live time.
            foreach (var item in _viewModel.Nat.NatList)
            {
                row = new TableRow();
                row.Cells.Add(CreateCell(item.EthClient.ShortDescription));
                row.Cells.Add(CreateCell(item.ClientIp.IPstring));
                row.Cells.Add(CreateCell(item.LocalPort.ToString()));
                row.Cells.Add(CreateCell(item.EthServer.ShortDescription));
                row.Cells.Add(CreateCell(item.ServerIp.IPstring));
                row.Cells.Add(CreateCell(item.RemotePort.ToString()));
                row.Cells.Add(CreateCell(item.LiveTime.ToString()));

                currentRowGroup.Rows.Add(row);
            }
        }

        #endregion

        public override void CreateNetworkTable()
        {
            // The NAT section is built after the base network tables.
            base.CreateNetworkTable();
            CreateNetworkNat();
        }
    }
}

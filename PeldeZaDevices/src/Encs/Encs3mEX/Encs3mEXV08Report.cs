/*
 * Extends the V07 report with rows for V08 settings. Iec101Device entries get Mode and
 * UserProcessReset rows after the base device settings. Parameter rows show the group name and
 * coefficient, with register labels added for ModbusNewDevice requests. The network section gains
 * a NAT table. Rows go into the TableRowGroup the caller passes in, except in CreateNetworkNat,
 * which builds its own group.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using System;
using System.Linq;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV08Report : Encs3mEXV07Report
    {
        /// <summary>
        /// The base rows come first. The Mode text is read from ModeList at the Mode index, and
        /// UserProcessReset is shown through GetBooleanSymbol.
        /// </summary>
        public override void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            base.CreateDevicesMainSettingTableSetting(device, currentRowGroup);
            if (device is Iec101Device iec)
            {
                TableRow row = CreateRow(string.Format(Localization.Mode), iec.ModeList[iec.Mode]); ;
                currentRowGroup.Rows.Add(row);
                row = CreateRow(string.Format(Localization.Device_Iec101_UserProcessReset), GetBooleanSymbol(iec.UserProcessReset));
                currentRowGroup.Rows.Add(row);
            }
        }
        /// <summary>
        /// ModbusNewDevice parameters are listed request by request. For other devices, only
        /// parameters that have a group and are not TsOprosa are listed. A missing AddressName
        /// becomes an empty label.
        /// </summary>
        public override void CreateParameter(Device device, TableRowGroup currentRowGroup, TableRow currentRow)
        {
            if (device is ModbusNewDevice modbus)
            {
                foreach (ModbusNewRequest r in modbus.RequestList)
                {
                    foreach (ParameterAddress pa in r.ParametersList)
                    {
                        // The cell joins group name, coefficient and the request's register labels
                        // with tabs. DoubleRegisterTi and RegisterOrderTi are indexes into their
                        // label lists.
                        currentRow = CreateRow(pa.AddressName ?? ""
                            , pa.Group.Name + "\t\t" + pa.Group.CoefTransformationString + "\t" + r.DoubleRegisterTiList[r.DoubleRegisterTi] + " " + r.RegisterOrderTiList[r.RegisterOrderTi]);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
            else
            {
                foreach (ParameterAddress p in device.Parameters)
                {
                    if (p.ParameterType != ParameterTypeEnum.TsOprosa && p.Group != null)
                    {
                        currentRow = CreateRow(p.AddressName ?? "", p.Group.Name + "\t\t" + p.Group.CoefTransformationString);
                        currentRowGroup.Rows.Add(currentRow);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a seven-column group headed by a blank row, a NAT title and another blank row. An
        /// empty NatList adds a single NatNotSet row and stops. Otherwise it adds one row per entry
        /// with client interface, client IP, local port, server interface, server IP, remote port
        /// and LiveTime.
        /// </summary>
        public virtual void CreateNetworkNat()
        {
            TableRowGroup currentRowGroup = new TableRowGroup(); ;
            CreateTableColumns(7, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow("NAT", 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            if (_viewModel.Nat.NatList.Count == 0)
            {
                currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.NatNotSet), 10, ReportTable.Columns.Count));
                return;
            }

            TableRow currentRow = new TableRow();
            currentRow.Cells.Add(new TableCell());

            foreach (NatItemSettings n in _viewModel.Nat.NatList)
            {
                currentRow = new TableRow();
                currentRow.Cells.Add(CreateCell(n.EthClient.ShortDescription));
                currentRow.Cells.Add(CreateCell(n.ClientIp.IPstring));
                currentRow.Cells.Add(CreateCell(n.LocalPort.ToString()));
                currentRow.Cells.Add(CreateCell(n.EthServer.ShortDescription));
                currentRow.Cells.Add(CreateCell(n.ServerIp.IPstring));
                currentRow.Cells.Add(CreateCell(n.RemotePort.ToString()));
                currentRow.Cells.Add(CreateCell(n.LiveTime.ToString()));

                currentRowGroup.Rows.Add(currentRow);
            }
        }

        /// <summary>
        /// The NAT section is built after the base network table.
        /// </summary>
        public override void CreateNetworkTable()
        {
            base.CreateNetworkTable();
            CreateNetworkNat();
        }
    }
}

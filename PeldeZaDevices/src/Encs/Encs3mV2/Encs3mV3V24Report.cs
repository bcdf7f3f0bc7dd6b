/*
 * Extends the network section of the report with an RSTP table and a PTP table. CreateNetworkTable
 * writes the base network rows, then RSTP, then PTP. Each section starts with a blank spacer row,
 * a title row and another spacer, and then adds its setting rows. Global settings are written as
 * label/value rows. Per-interface settings are written as rows with a label cell followed by one
 * cell per entry of NetWorkLans.ListNetWorkLans, in list order.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;
using System.Windows;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3.24
    /// </summary>
    public class Encs3mV3V24Report : Encs3mV3V23Report
    {
        #region [Filling of the table]

        /// <summary>
        /// Создание таблицы с параметрами сетевого интерфейса
        /// </summary>
        public virtual void CreateNetworkPtp()
        {
            System.Windows.Documents.TableRowGroup currentRowGroup;
            currentRowGroup = new System.Windows.Documents.TableRowGroup();
            // The column layout is sized from the number of LAN interfaces, so that every
            // per-interface row has a column for each interface.
            CreateTableColumns(_viewModel.NetWorkLans.ListNetWorkLans.Count, 200, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow("PTP", 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            // The setting rows go into the same row group that was built above, directly after the
            // title rows.
            CreateNetworkPtpSetting(currentRowGroup);
        }

        /// <summary>
        /// Создание таблицы с параметрами сетевого интерфейса PTP
        /// </summary>
        /// <param name="currentRowGroup"></param>
        public virtual void CreateNetworkPtpSetting(TableRowGroup currentRowGroup)
        {
            // The first three rows are device-wide PTP settings. They are written as plain
            // label/value pairs before the per-interface grid begins.
            System.Windows.Documents.TableRow row = CreateRow(
                 Localization.PTPEnable ?? "",
                 GetBooleanSymbol(_viewModel.NetWorkLans.Ptp.Enable));
            currentRowGroup.Rows.Add(row);
            // The step type and the delay mechanism are looked up by their Index in the matching
            // lists. Unlike the RSTP lookups, these have no bounds check.
            row = CreateRow(
                 Localization.PTPStepType ?? "",
                 _viewModel.NetWorkLans.Ptp.ListStepType[_viewModel.NetWorkLans.Ptp.StepType.Index].ShortDescription ?? "");
            currentRowGroup.Rows.Add(row);
            row = CreateRow(
                 Localization.PTPDelayMechanism ?? "",
                 _viewModel.NetWorkLans.Ptp.ListDelayMechanism[_viewModel.NetWorkLans.Ptp.DelayMechanism.Index].ShortDescription ?? "");
            currentRowGroup.Rows.Add(row);

            // This header row starts with an empty cell and then holds each interface name, so the
            // per-interface rows below line up under the names. With two interfaces, each such row
            // has three cells.
            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(new System.Windows.Documents.TableCell());

            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Name));
            }
            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(CreateCell(Localization.PTPDomain ?? ""));
            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                // Each interface contributes one cell per row, and a null string is replaced with
                // an empty one.
                row.Cells.Add(CreateCell(item.Ptp.DomainString ?? ""));
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(CreateCell(Localization.PTPIsUnicastDelayReqProperty ?? ""));
            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.Ptp.IsUnicastDelayReq) ?? ""));
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(CreateCell(Localization.PTPDelayReqInterval ?? ""));
            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                // Both intervals are shown through the Description of the selected value, not as a
                // raw number.
                row.Cells.Add(CreateCell(item.Ptp.DelayReqInterval.Description ?? ""));
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(CreateCell(Localization.PTPAnnounceInterval ?? ""));
            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.AnnounceInterval.Description ?? ""));
            }
            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(CreateCell(Localization.UseVlan ?? ""));
            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.Ptp.EnableVlan) ?? ""));
            }
            currentRowGroup.Rows.Add(row);

            // The three leading spaces indent the VLAN ID and class-of-service labels under the
            // "use VLAN" row, since these labels depend on it.
            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(CreateCell($"   {Localization.PTPVlanID}"));
            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.VIDString ?? ""));
            }
            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();
            row.Cells.Add(CreateCell($"   {Localization.PTPVlanClassOfService}"));
            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.VlanClassOfServicesString ?? ""));
            }
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Создание таблицы с параметрами сетевого интерфейса
        /// </summary>
        public override void CreateNetworkTable()
        {
            // The order of the calls sets the order of the sections: base network rows, then RSTP,
            // then PTP. A subclass that overrides this method and calls base appends after PTP.
            base.CreateNetworkTable();

            CreateRSTP();

            CreateNetworkPtp();
        }

        /// <summary>
        /// Создание таблицы с параметрами сетевого интерфейса RSTP
        /// </summary>
        public virtual void CreateRSTP()
        {
            System.Windows.Documents.TableRowGroup currentRowGroup;
            currentRowGroup = new System.Windows.Documents.TableRowGroup();
            // The bridge-wide RSTP rows use a fixed four-column layout, which is independent of
            // the number of interfaces.
            CreateTableColumns(4, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format("RSTP"), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            System.Windows.Documents.TableRow row = new TableRow();

            // BridgePriority is cast to int and used as an index into BridgePriorityList; a value
            // outside the list prints an empty value. The last argument, 10, is passed through to
            // CreateRow.
            currentRowGroup.Rows.Add(CreateRow(_viewModel.NetWorkLans.Rstp.BridgePriorityDescription, _viewModel.NetWorkLans.Rstp.BridgePriority < _viewModel.NetWorkLans.Rstp.BridgePriorityList.Count ? _viewModel.NetWorkLans.Rstp.BridgePriorityList[_viewModel.NetWorkLans.Rstp.BridgePriority] : string.Empty, 10));
            // The timing values are taken as preformatted strings from the RSTP settings, each
            // next to its own description label.
            currentRowGroup.Rows.Add(CreateRow(_viewModel.NetWorkLans.Rstp.HelloTimeDescription, _viewModel.NetWorkLans.Rstp.HelloTimeString, 10));
            currentRowGroup.Rows.Add(CreateRow(_viewModel.NetWorkLans.Rstp.ForwardingDelayDescription, _viewModel.NetWorkLans.Rstp.ForwardingDelayString, 10));
            currentRowGroup.Rows.Add(CreateRow(_viewModel.NetWorkLans.Rstp.MaxAgeDescription, _viewModel.NetWorkLans.Rstp.MaxAgeString, 10));
            currentRowGroup.Rows.Add(CreateRow(_viewModel.NetWorkLans.Rstp.TxHoldCountDescription, _viewModel.NetWorkLans.Rstp.TxHoldCountString, 10));

            // The passed-in group is not used by the port table, which starts its own row group.
            CreateRSTPPortTable(currentRowGroup);
        }

        /// <summary>
        /// Создание таблицы с параметрами сетевого интерфейса
        /// </summary>
        /// <param name="currentRowGroup">Коллекция для таблицы</param>
        public virtual void CreateRSTPPortTable(System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // The parameter is replaced with a new row group that is added straight to
            // ReportTable. Because of this, the per-port rows form a separate group after the
            // bridge rows.
            currentRowGroup = new System.Windows.Documents.TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            System.Windows.Documents.TableRow row = new System.Windows.Documents.TableRow();

            System.Windows.Documents.TableCell cell = CreateCell(string.Empty);
            row.Cells.Add(cell);

            // This row gets an empty first cell and then the interface names in bold, as the
            // header of the port grid.
            row = new System.Windows.Documents.TableRow();

            cell = CreateCell("");

            row.Cells.Add(cell);

            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = CreateCell(item.Name);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();

            // The Path Cost and Auto rows show a boolean symbol per interface.
            cell = CreateCell("Path Cost");

            row.Cells.Add(cell);

            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = CreateCell(GetBooleanSymbol(item.Rstp.PathCostEnable));
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            currentRowGroup.Rows.Add(row);
            row = new System.Windows.Documents.TableRow();

            cell = CreateCell("Auto");

            row.Cells.Add(cell);

            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = CreateCell(GetBooleanSymbol(item.Rstp.AutoCost));
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            currentRowGroup.Rows.Add(row);
            row = new System.Windows.Documents.TableRow();

            cell = CreateCell("Priotity");

            row.Cells.Add(cell);

            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                // The stored index is checked against the list length before use. An index outside
                // the list gives an empty cell; for example, Priority 20 with a 16-item list
                // prints nothing.
                cell = item.Rstp.PriorityList.Count > item.Rstp.Priority ?
                    CreateCell(item.Rstp.PriorityList[item.Rstp.Priority].ToString()) :
                    CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            currentRowGroup.Rows.Add(row);
            row = new System.Windows.Documents.TableRow();

            cell = CreateCell("PointToPoint");

            row.Cells.Add(cell);

            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                // The point-to-point index uses the same bounds check, so an index outside the
                // list leaves the cell blank.
                cell = item.Rstp.PointToPointList.Count > item.Rstp.PointToPoint ?
                    CreateCell(item.Rstp.PointToPointList[item.Rstp.PointToPoint].ToString()) :
                    CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            currentRowGroup.Rows.Add(row);
            row = new System.Windows.Documents.TableRow();

            cell = CreateCell("Edge");

            row.Cells.Add(cell);

            foreach (NetWorkLan item in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                // The edge value follows the same rule: an index at or past EdgeList.Count prints
                // an empty cell.
                cell = item.Rstp.EdgeList.Count>item.Rstp.Edge?
                    CreateCell(item.Rstp.EdgeList[item.Rstp.Edge].ToString()):
                    CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            currentRowGroup.Rows.Add(row);
        }
        #endregion [Filling of the table]
    }
}

/*
 * Builds the whole device report and adds an RSTP section with bridge settings and a per-port
 * table. Create calls the table builders in a fixed order, which sets the order of sections in the
 * document. The RSTP part writes the bridge-level rows first and then a separate row group with
 * one column per RSTP port. Settings stored as list indexes print the matching list entry, or an
 * empty cell when the index is outside the list.
 */
using System;
using System.Linq;
using System.Windows.Documents;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;


namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV05Report : Encs3mEXV04Report
    {

        #region -- Information about device --


        /// <summary>
        /// Fixed section order of the report. Moving a call moves that table in the output, and the
        /// RSTP section sits between routing and ports.
        /// </summary>
        public override void Create()
        {
            CreateInfoAboutDeviceTable();
            CreateCommonTable();
            CreateNetworkTable();
            CreateRoutingTable();
            CreateRSTP();
            CreatePortsTable();

            CreateGroupsTable();
            CreateGroupTypeKadrTable();
            CreateGroupAdaptiveAlgoritmsTable();
            CreateGroupPeriodicAlgoritmsTable();
            CreateDevicesTable();
            CreateReservDevicesTable();
            CreateDevicesSettingsTable();
            CreateDevicesSettingsAvrTable();
            CreateChannelsTable();
            CreateChannelAlgoritmTable();
            CreateChannelKadrTypeTable();

            CreateAddressingTable();
            CreateIEC61850Table();
        }

        /// <summary>
        /// Bridge-level RSTP rows: three header rows (blank, title, blank), then one
        /// description/value row per setting, then the per-port table.
        /// </summary>
        public virtual void CreateRSTP()
        {
            var rowGroup = new TableRowGroup();
            CreateTableColumns(4, 100, rowGroup);
            rowGroup.Rows.Add(CreateHeaderRow(string.Empty,10,ReportTable.Columns.Count));
            rowGroup.Rows.Add(CreateHeaderRow(string.Format("RSTP"), 15, ReportTable.Columns.Count));
            rowGroup.Rows.Add(CreateHeaderRow(string.Empty,10,ReportTable.Columns.Count));
            var row = new TableRow();

            // BridgePriority is used as an index into BridgePriorityList; a value outside the
            // list prints an empty value.
            rowGroup.Rows.Add(CreateRow(_viewModel.RstpSettings.BridgePriorityDescription,(_viewModel.RstpSettings.BridgePriority >= 0 && _viewModel.RstpSettings.BridgePriorityList.Count > _viewModel.RstpSettings.BridgePriority) ? _viewModel.RstpSettings.BridgePriorityList[_viewModel.RstpSettings.BridgePriority].ToString() : string.Empty,10));
            // The remaining bridge settings come from string properties of the view-model rather
            // than from list lookups.
            rowGroup.Rows.Add(CreateRow(_viewModel.RstpSettings.HelloTimeDescription,_viewModel.RstpSettings.HelloTimeString,10));
            rowGroup.Rows.Add(CreateRow(_viewModel.RstpSettings.ForwardingDelayDescription, _viewModel.RstpSettings.ForwardingDelayString,10));
            rowGroup.Rows.Add(CreateRow(_viewModel.RstpSettings.MaxAgeDescription,_viewModel.RstpSettings.MaxAgeString,10));
            rowGroup.Rows.Add(CreateRow(_viewModel.RstpSettings.TxHoldCountDescription,_viewModel.RstpSettings.TxHoldCountString,10));

            CreateRSTPPortTable(rowGroup);

        }

        /// <summary>
        /// Builds a new row group on ReportTable with one bold column per RSTP port, in RstpPorts
        /// order. A row of port names comes first, followed by Path Cost, Auto, Priority,
        /// PointToPoint and Edge rows, each starting with its label cell.
        /// </summary>
        public virtual void CreateRSTPPortTable(TableRowGroup currentRowGroup)
        {
            currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);
            var row = new TableRow();
            var cell = CreateCell(string.Empty);
            row.Cells.Add(cell);
            row = new TableRow();
            cell = CreateCell("");
            row.Cells.Add(cell);
            foreach (var rstpPortVM in _viewModel.RstpSettings.RstpPorts)
            {
                cell = CreateCell(rstpPortVM.Name);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            cell = CreateCell("Path Cost");
            row.Cells.Add(cell);
            foreach (var rstpPortVM in _viewModel.RstpSettings.RstpPorts)
            {               
                // Boolean settings are shown with GetBooleanSymbol, the same symbols used
                // elsewhere in the report.
                cell = CreateCell(GetBooleanSymbol(rstpPortVM.PathCostEnable));
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            cell = CreateCell("Auto");
            row.Cells.Add(cell);
            foreach (var rstpPortVM in _viewModel.RstpSettings.RstpPorts)
            {
                cell = CreateCell(GetBooleanSymbol(rstpPortVM.AutoCost));
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            cell = CreateCell("Priotity");
            row.Cells.Add(cell);
            foreach (var rstpPortVM in _viewModel.RstpSettings.RstpPorts)
            {
                // Priority is an index into PriorityList. If the list has 16 entries and Priority
                // is 3, the cell shows PriorityList[3]; if Priority is 16 or more, the cell is
                // empty.
                cell = rstpPortVM.PriorityList.Count>rstpPortVM.Priority?CreateCell(rstpPortVM.PriorityList[rstpPortVM.Priority].ToString()):CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            cell = CreateCell("PointToPoint");
            row.Cells.Add(cell);
            foreach (var rstpPortVM in _viewModel.RstpSettings.RstpPorts)
            {
                // PointToPoint and Edge below use the same rule: the stored index selects the text
                // from the port's list, and an index at or past the end gives an empty cell.
                cell =(rstpPortVM.PointToPointList.Count>rstpPortVM.PointToPoint) ? CreateCell(rstpPortVM.PointToPointList[rstpPortVM.PointToPoint].ToString()):CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            cell = CreateCell("Edge");
            row.Cells.Add(cell);
            foreach (var rstpPortVM in _viewModel.RstpSettings.RstpPorts)
            {
                cell =(rstpPortVM.EdgeList.Count>rstpPortVM.Edge) ?CreateCell(rstpPortVM.EdgeList[rstpPortVM.Edge].ToString()):CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);

        }
        #endregion

    }
}

/*
 * Extends the V02 report with keep-alive rows in the channel socket table and with RSTP tables.
 * The channel rows hold one cell per channel, in the order of Channels. CreateRSTP builds the
 * bridge settings and then calls CreateRSTPPortTable, which adds a row group with one column per
 * RSTP port. Settings stored as indexes are looked up in their display lists, and an out-of-range
 * value prints an empty cell.
 */
using System.Windows.Documents;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Properties;
using FontWeights = System.Windows.FontWeights;
using Visibility = System.Windows.Visibility;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuV03Report : EnmuV02Report
    {
        /// <summary>
        /// The base rows come first; the two keep-alive rows are appended after them.
        /// </summary>
        public override void CreateChannelsTableSettingsSocket(TableRowGroup currentRowGroup)
        {
            base.CreateChannelsTableSettingsSocket(currentRowGroup);
            //---------->
            var row = new TableRow();
            CreateCellInRow(row, Localization.KeepAlive);
            foreach (var channel in _viewModel.ChannelsSetting.Channels)
            {
                // Channels whose keep-alive is hidden still get an empty cell, so each value stays
                // under its own channel column.
                CreateCellInRow(row, channel.KeepAliveVisibility == Visibility.Visible ? GetBooleanSymbol(channel.KeepAlive) : string.Empty);
            }
            currentRowGroup.Rows.Add(row);
            //--------->
            row = new TableRow();
            CreateCellInRow(row, Localization.KeepAliveInterval);
            foreach (var channel in _viewModel.ChannelsSetting.Channels)
            {
                CreateCellInRow(row, channel.KeepAliveVisibility == Visibility.Visible ? channel.KeepAliveIntervalString : string.Empty);
            }
            currentRowGroup.Rows.Add(row);
        }
        public override void CreateRSTP()
        {
            var RSTPGR = new TableRowGroup();
            CreateTableColumns(4, 100, RSTPGR);
            // The title row sits between two empty header rows, each spanning every column of
            // ReportTable.
            RSTPGR.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            RSTPGR.Rows.Add(CreateHeaderRow(string.Format("RSTP"), 15, ReportTable.Columns.Count));
            RSTPGR.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            var row = new TableRow();

            // BridgePriority is used as an index into its display list; a value outside that list
            // prints an empty value.
            RSTPGR.Rows.Add(CreateRow(_viewModel.RstpSettings.BridgePriorityDescription, _viewModel.RstpSettings.BridgePriority < _viewModel.RstpSettings.BridgePriorityList.Count ? _viewModel.RstpSettings.BridgePriorityList[_viewModel.RstpSettings.BridgePriority] : string.Empty));
            RSTPGR.Rows.Add(CreateRow(_viewModel.RstpSettings.HelloTimeDescription, _viewModel.RstpSettings.HelloTimeString));
            RSTPGR.Rows.Add(CreateRow(_viewModel.RstpSettings.ForwardingDelayDescription, _viewModel.RstpSettings.ForwardingDelayString));
            RSTPGR.Rows.Add(CreateRow(_viewModel.RstpSettings.MaxAgeDescription, _viewModel.RstpSettings.MaxAgeString));
            RSTPGR.Rows.Add(CreateRow(_viewModel.RstpSettings.TxHoldCountDescription, _viewModel.RstpSettings.TxHoldCountString));

            CreateRSTPPortTable(RSTPGR);
        }

        /// <summary>
        /// The group passed in is replaced by a new group that is added to ReportTable, so the port
        /// rows go into their own row group.
        /// </summary>
        public virtual void CreateRSTPPortTable(TableRowGroup currentRowGroup)
        {
            currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            
            TableRow row = new TableRow();
            TableCell cell = CreateCell(string.Empty);
            row.Cells.Add(cell);
            // Header row: an empty corner cell followed by one bold cell per port name, so each
            // later row lines up under its port.
            row = new TableRow();
            cell = CreateCell($"");
            row.Cells.Add(cell);
            foreach (var port in _viewModel.RstpSettings.RstpPorts)
            {
                cell = CreateCell(port.Name);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);

           
            row = new TableRow();
            cell = CreateCell("Path Cost");
            row.Cells.Add(cell);
            foreach (var port in _viewModel.RstpSettings.RstpPorts)
            {
                // Shows the PathCostEnable flag as the report's boolean symbol.
                cell = CreateCell(GetBooleanSymbol(port.PathCostEnable));
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);

            
            row = new TableRow();
            cell = CreateCell("Auto");
            row.Cells.Add(cell);
            foreach (var port in _viewModel.RstpSettings.RstpPorts)
            {
                cell = CreateCell(GetBooleanSymbol(port.AutoCost));
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);

            
            row = new TableRow();
            cell = CreateCell("Priotity");
            row.Cells.Add(cell);
            foreach (var port in _viewModel.RstpSettings.RstpPorts)
            {
                // Priority indexes PriorityList. With 5 entries, Priority 3 prints entry 3, while
                // Priority 5 prints an empty cell.
                cell = port.PriorityList.Count > port.Priority ? CreateCell(port.PriorityList[port.Priority].ToString()) : CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);

          
            row = new TableRow();
            cell = CreateCell("PointToPoint");
            row.Cells.Add(cell);
            foreach (var port in _viewModel.RstpSettings.RstpPorts)
            {
                // PointToPoint and Edge below follow the same index-into-list rule as Priority.
                cell = port.PointToPointList.Count > port.PointToPoint ? CreateCell(port.PointToPointList[port.PointToPoint].ToString()) : CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            cell = CreateCell("Edge");
            row.Cells.Add(cell);
            foreach (var port in _viewModel.RstpSettings.RstpPorts)
            {
                cell = port.EdgeList.Count > port.Edge ? CreateCell(port.EdgeList[port.Edge].ToString()) : CreateCell(string.Empty);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);
        }

    }
}

/*
 * Builds the UART port table of the report, one column per async port in ListAsyncPorts order.
 * Each row method writes a localized label cell followed by one value cell per port and then adds
 * the row to the group it is given. CreateUartPortsTable calls these row builders, together with
 * the inherited header and row builders, in a fixed order that sets the row order of the table.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV07Report : Encs3mEXV06Report
    {

        #region -- Uart ports --


        /// <summary>
        /// Stop bits are printed through ToString of the view-model value, so the cell shows
        /// whatever that type formats to.
        /// </summary>
        public virtual void CreateUartPortsTableStopBits(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, string.Format(Localization.UartStopBits));
            foreach(var asyncPortVM in _viewModel.AsyncPorts.ListAsyncPorts)
            {
                CreateCellInRow(row, asyncPortVM.StopBits.ToString());
            }
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateUartPortsTableDataBits(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, string.Format(Localization.UartDataBits));
            foreach (var asyncPortVM in _viewModel.AsyncPorts.ListAsyncPorts)
            {
                CreateCellInRow(row, asyncPortVM.DataBits.ToString());
            }
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// The flag is shown with GetBooleanSymbol, matching the other boolean cells in the report.
        /// </summary>
        public virtual void CreateUartPortsTableUseIntersymbolTime(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, string.Format(Localization.UartUseIntersymbolTime));
            foreach (var asyncPortVM in _viewModel.AsyncPorts.ListAsyncPorts)
            {
                CreateCellInRow(row, GetBooleanSymbol(asyncPortVM.UseIntersymbolTime));
            }
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// The time is taken from the view-model's preformatted string; the label itself names the
        /// unit.
        /// </summary>
        public virtual void CreateUartPortsTableUartIntersymbolTimeWithUnit(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, string.Format(Localization.UartIntersymbolTimeWithUnit));
            foreach (var asyncPortVM in _viewModel.AsyncPorts.ListAsyncPorts)
            {
                CreateCellInRow(row, asyncPortVM.IntersymbolTimeString);
            }
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateUartPortsTableUartWaitIntersymbolTimeWithUnit(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, string.Format(Localization.UartWaitIntersymbolTimeWithUnit));
            foreach (var asyncPortVM in _viewModel.AsyncPorts.ListAsyncPorts)
            {
                CreateCellInRow(row, asyncPortVM.WaitIntersymbolTimeString);
            }
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// The TCP port row prints each port's PortThroughMode value as it is.
        /// </summary>
        public virtual void CreateUartPortsTableTcpPortForRsTcp(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, string.Format(Localization.TcpPortForRsTcp));
            foreach (var asyncPortVM in _viewModel.AsyncPorts.ListAsyncPorts)
            {
                CreateCellInRow(row, asyncPortVM.PortThroughMode);
            }
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Fixed row order: header, baud rate, parity, stop bits, data bits, synchronization,
        /// RS-485 delay, receive trigger, then the intersymbol-time rows and the TCP port row. Each
        /// call appends to currentRowGroup, so reordering the calls reorders the table.
        /// </summary>
        public override void CreateUartPortsTable(TableRowGroup currentRowGroup)
        {
            CreateUartPortsTableHeader(currentRowGroup);
            CreateUartPortsTableBaudrate(currentRowGroup);
            CreateUartPortsTableParity(currentRowGroup);
            CreateUartPortsTableStopBits(currentRowGroup);
            CreateUartPortsTableDataBits(currentRowGroup);
            CreateUartPortsTableSynch(currentRowGroup);
            CreateUartPortsTableRs485Delay(currentRowGroup);
            CreateUartPortsTableRxTrg(currentRowGroup);
            CreateUartPortsTableUseIntersymbolTime(currentRowGroup);
            CreateUartPortsTableUartIntersymbolTimeWithUnit(currentRowGroup);
            CreateUartPortsTableUartWaitIntersymbolTimeWithUnit(currentRowGroup);
            CreateUartPortsTableTcpPortForRsTcp(currentRowGroup);


        }





        #endregion

    }
}

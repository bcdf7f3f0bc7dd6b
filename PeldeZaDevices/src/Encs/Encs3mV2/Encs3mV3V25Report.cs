/*
 * Adds a NAT table at the end of the network section. The table has one row per NatList entry and
 * seven cells in each row. If the list is empty, a single "not set" row takes the place of the
 * table.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3.25
    /// </summary>
    public class Encs3mV3V25Report : Encs3mV3V24Report
    {
        /// <summary>
        /// Создание таблицы с параметрами сетевого интерфейса
        /// </summary>
        public virtual void CreateNetworkNat()
        {
            System.Windows.Documents.TableRowGroup currentRowGroup;
            currentRowGroup = new System.Windows.Documents.TableRowGroup();

            // The seven columns match the seven cells written for each NAT entry: client
            // interface, client IP, local port, server interface, server IP, remote port and live
            // time.
            CreateTableColumns(7, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow("NAT", 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            // With no NAT entries, a single header row saying that NAT is not set is written after
            // the title rows, and the method returns.
            if (_viewModel.Nat.NatList.Count == 0)
            {
                currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.NatNotSet), 10, ReportTable.Columns.Count));
                return;
            }

            System.Windows.Documents.TableRow rowParam = new System.Windows.Documents.TableRow();
            rowParam.Cells.Add(new System.Windows.Documents.TableCell());

            foreach (NatItemSettings item in _viewModel.Nat.NatList)
            {
                // Every entry gets a new row of its own. Ports and live time are written through
                // ToString, and interfaces through their ShortDescription.
                rowParam = new System.Windows.Documents.TableRow();

                rowParam.Cells.Add(CreateCell(item.EthClient.ShortDescription));
                rowParam.Cells.Add(CreateCell(item.ClientIp.IPstring));
                rowParam.Cells.Add(CreateCell(item.LocalPort.ToString()));
                rowParam.Cells.Add(CreateCell(item.EthServer.ShortDescription));
                rowParam.Cells.Add(CreateCell(item.ServerIp.IPstring));
                rowParam.Cells.Add(CreateCell(item.RemotePort.ToString()));
                rowParam.Cells.Add(CreateCell(item.LiveTime.ToString()));

                currentRowGroup.Rows.Add(rowParam);
            }
        }

        /// <summary>
        /// Создание таблицы с параметрами сетевого интерфейса
        /// </summary>
        public override void CreateNetworkTable()
        {
            // The base call writes the network, RSTP and PTP sections first, so NAT comes last in
            // the network part of the report.
            base.CreateNetworkTable();

            CreateNetworkNat();
        }
    }
}

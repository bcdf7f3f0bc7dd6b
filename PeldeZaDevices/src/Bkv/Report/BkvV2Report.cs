/*
 * Builds the version 2 settings report as a series of tables in the inherited flow document,
 * adding a PTP table between the network and port sections. The PTP table has one label column
 * plus one column per network LAN. Each parameter row holds the label followed by each LAN's value
 * in NetWorkLans order, so the cells in every row follow the column order.
 */
namespace PeldeZa.Devices.Bkv.Report
{
    using PeldeZa.Devices.Bkv.ViewModel;
    using PeldeZa.Encs.Common;
    using PeldeZa.Properties;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    class BkvV2Report : BkvReport
    {
        #region Методы

        /// <summary>
        /// Создание отчета
        /// </summary>
        public override void Create()
        {
            // The sections are added in this order, so the PTP table appears after the network
            // table and before the ports table.
            this.CreateInfoAboutDeviceTable();
            this.CreateCommonTable();
            this.CreateNetworkTable();
            this.CreatePTPTable();
            this.CreatePortsTable();
            this.CreateChannelsTable();
        }
    
        /// <summary>
        /// Создание секции с параметрами PTP
        /// </summary>
        public void CreatePTPTable()
        {
            // The table joins the document before it is filled. Rows added later still appear,
            // because the document holds the table object itself.
            Table table = new Table();
            //Ширина полей
            flowDocument.Blocks.Add(table);
           
            // Creates Count + 1 columns: the first is 200 wide and holds the labels, and each LAN
            // gets a 100-wide column. With two LANs the widths are 200, 100, 100; with no LANs
            // only the label column remains.
            for (int i = 0; i < _viewModel.Network.NetWorkLans.Count + 1; i++)
            {
                TableColumn column = new TableColumn();

                if (i == 0) column.Width = new GridLength(200);
                else column.Width = new GridLength(100);

                table.Columns.Add(column);
            }
          
            //Заголовок таблицы
            TableRowGroup trg = new TableRowGroup();
            // Header rows span table.Columns.Count, so the columns above must exist before the
            // headers are added.
            table.RowGroups.Add(trg);
          
            // This empty row, which has no cells, opens the group ahead of the header rows.
            TableRow row = new TableRow();
            trg.Rows.Add(row);

            //Отступ в 10 пикселей
            trg.Rows.Add(CreateHeaderRow(string.Empty, 10, table.Columns.Count));

            //Локальные параметры Ptp
            trg.Rows.Add(CreateHeaderRow(
                string.Format(Properties.Localization.PTPSettings), 15, table.Columns.Count));

            trg.Rows.Add(CreateHeaderRow(string.Empty, 10, table.Columns.Count));

            //Enable
            row = new TableRow();
            // Boolean settings are shown through GetBooleanSymbol rather than as true or false
            // text.
            row.Cells.Add(CreateCell(Properties.Localization.PTPEnable));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.Ptp.Ptp.Enable)));
            }
            trg.Rows.Add(row);
        
            //DelayMechanism  PTP_DELAY_MECHANISM_STRING
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPDelayMechanism));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                // Enumerated settings are shown by their Description text.
                row.Cells.Add(CreateCell(item.Ptp.Ptp.DelayMechanism.Description));
            }
            trg.Rows.Add(row);

            //StepType
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPStepType));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.Ptp.StepTypeDescription));
            }
            trg.Rows.Add(row);

            //Domain
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPDomain));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {               
                // Numeric settings come from the LAN's prepared string properties.
                row.Cells.Add(CreateCell(item.Ptp.DomainString));
            }
            trg.Rows.Add(row);

            //AnnounceInterval
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPAnnounceInterval));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {               
                row.Cells.Add(CreateCell(item.Ptp.AnnounceInterval.Description));
            }
            trg.Rows.Add(row);

            //SyncInterval
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPSyncInterval));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.SyncInterval.Description));
            }
            trg.Rows.Add(row);

            //Priority1
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPPriotity1));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.Priority1String));
            }
            trg.Rows.Add(row);

            //Priority2
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPPriotity2));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.Priority2String));
            }
            trg.Rows.Add(row);

            //Enable VLAN
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPEnableVLAN));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.Ptp.EnableVlan)));
            }
            trg.Rows.Add(row);

            //VID
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPVlanID));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                // VID is the only value here converted with ToString rather than taken from a
                // prepared string property.
                row.Cells.Add(CreateCell(item.Ptp.VID.ToString()));
            }
            trg.Rows.Add(row);

            //VlanClassOfServices
            row = new TableRow();
            row.Cells.Add(CreateCell(Properties.Localization.PTPVlanClassOfService));
            foreach (NetWorkLan item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ptp.VlanClassOfServicesString));
            }
            trg.Rows.Add(row);
        }
        #endregion
    }
}

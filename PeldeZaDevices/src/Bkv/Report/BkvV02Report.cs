/*
 * Builds the printable settings report for this device model by adding tables in a fixed sequence,
 * with CreatePTPTable supplying the PTP section. The PTP table shows the enable, delay-mechanism
 * and step-type values once, taken from the first LAN only. It then lists each per-port setting as
 * a row whose cells follow the LAN order of a header row, so each column belongs to one LAN.
 */
using PeldeZa.Devices.Bkv.ViewModel;
using PeldeZa.Properties;
using System.Windows.Documents;
using System.Linq;

namespace PeldeZa.Devices.Bkv.Report
{
    internal class BkvV02Report : BkvReport
    {
        /// <summary>
        /// Sections appear in the report in this call order; the PTP table sits between the network
        /// and ports tables.
        /// </summary>
        public override void Create()
        {
            CreateInfoAboutDeviceTable();
            CreateCommonTable();
            CreateNetworkTable();
            CreatePTPTable();
            CreatePortsTable();
            CreateChannelsTable();
            CreateTcpClientsPortRange();
        }

        /// <summary>
        /// Expects at least one LAN, because NetWorkLans[0] is indexed directly and an empty list
        /// throws ArgumentOutOfRangeException. Each per-port row adds one cell per LAN after its
        /// label. These cells line up with the name row because both loops walk the same list.
        /// </summary>
        public void CreatePTPTable()
        {
            var group = new TableRowGroup();

            // Sized from the number of LANs in the view model.
            CreateTableColumns(_viewModel.Network.NetWorkLans.Count, 200, 100, group);

            var row = new TableRow();
            group.Rows.Add(row);
            // A blank spacer, the localized title and another spacer, each spanning every report
            // column.
            group.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            group.Rows.Add(CreateHeaderRow(string.Format(Localization.PTPSettings), 15, ReportTable.Columns.Count));
            group.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
                      
            // These three settings are read from the first LAN's Ptp.Ptp object and shown once,
            // not per port.
            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPEnable));
            row.Cells.Add(CreateCell(GetBooleanSymbol(_viewModel.Network.NetWorkLans[0].Ptp.Ptp.Enable)));
            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPDelayMechanism));
            row.Cells.Add(CreateCell(_viewModel.Network.NetWorkLans[0].Ptp.Ptp.DelayMechanism.Description));
            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPStepType));
            row.Cells.Add(CreateCell(_viewModel.Network.NetWorkLans[0].Ptp.Ptp.StepTypeDescription));
            
            group.Rows.Add(row);
           

            group.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            row = new TableRow();

            // The empty first cell sits above the label column, so the LAN names line up over
            // their values below.
            row.Cells.Add(CreateCell(""));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Name));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPDomain));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Ptp.DomainString));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPAnnounceInterval));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Ptp.AnnounceInterval.Description));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPSyncInterval));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Ptp.SyncInterval.Description));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPPriotity1));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Ptp.Priority1String));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPPriotity2));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Ptp.Priority2String));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPEnableVLAN));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(lan.Ptp.EnableVlan)));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPVlanID));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Ptp.VID.ToString()));
            }

            group.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.PTPVlanClassOfService));

            foreach (var lan in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(lan.Ptp.VlanClassOfServicesString));
            }

            group.Rows.Add(row);
        }
    }
}

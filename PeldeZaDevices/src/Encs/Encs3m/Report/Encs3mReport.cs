/*
 * Builds a printable WPF FlowDocument that summarises an Encs3m device configuration, taking every
 * value from an Encs3mViewModel. Create first calls Init, which makes seven empty Tables, adds
 * them to a new FlowDocument in a fixed order and places that document in ReportRichTextBox. Each
 * Create* method then fills one of those tables with columns, row groups and rows, using the cell
 * and row helpers of Common.DeviceReport. Because Init fixes the block order, the order in which
 * the fill methods run matters only where two of them share a table, as the device-information and
 * general-settings sections do with CommonTable. The view model is only read, never written.
 */
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3m.Report
{
    /// <summary>
    /// Layout lives here: column widths, row order and which view-model value goes in which cell.
    /// The base class supplies flowDocument, ReportRichTextBox and the CreateCell, CreateRow,
    /// CreateHeaderRow and CreateCellInRow helpers.
    /// </summary>
    public class Encs3mReport : Common.DeviceReport
    {
        #region [Private fields]
        /// <summary>
        /// The single data source for every section. It is read when Create runs, not when the
        /// report is constructed, so the report shows the view model's state at that moment.
        /// </summary>
        private readonly Encs3mViewModel _viewModel;
        #endregion

        /// <summary>
        /// The seven table fields stay null until Init runs. Any fill method called before Init
        /// throws NullReferenceException at its first Columns or RowGroups access. The fields are
        /// protected so derived reports can reach them.
        /// </summary>
        protected Table CommonTable;
        protected Table NetworkTable;
        protected Table PortsTable;
        protected Table DevicesTable;
        protected Table ReservDevicesTable;
        protected Table ChannelsTable;
        protected Table AddressingTable;

        /// <summary>
        /// Only stores the view model and builds no document. If null is passed, it is stored as
        /// is, and the first fill method that reads it throws.
        /// </summary>
        public Encs3mReport(Encs3mViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Each call replaces all seven tables and the document, so calling Create again rebuilds
        /// the report instead of appending to the old one. The order in which blocks are added here
        /// is the order the sections appear on the page.
        /// </summary>
        public void Init()
        {
            CommonTable = new Table();
            NetworkTable = new Table();
            PortsTable = new Table();
            DevicesTable = new Table();
            ReservDevicesTable = new Table();
            ChannelsTable = new Table();
            AddressingTable = new Table();

            // flowDocument comes from the base class. Only tables are added to it, one Block per
            // section, and a section left unfilled stays as an empty table in its slot.
            flowDocument = new FlowDocument();
            flowDocument.Blocks.Add(CommonTable);
            flowDocument.Blocks.Add(NetworkTable);
            flowDocument.Blocks.Add(PortsTable);
            flowDocument.Blocks.Add(DevicesTable);
            flowDocument.Blocks.Add(ReservDevicesTable);
            flowDocument.Blocks.Add(ChannelsTable);
            flowDocument.Blocks.Add(AddressingTable);

            // The document is attached before any table has rows. This works because the fill
            // methods later change these same Table objects in place.
            ReportRichTextBox.Document = flowDocument;
        }

        /// <summary>
        /// Init must come first so the table fields exist. CreateInfoAboutDeviceTable must run
        /// before CreateCommonTable because only it adds columns to CommonTable. The remaining
        /// calls each fill their own table, so their relative order does not change the output.
        /// </summary>
        public override void Create()
        {
            Init();

            CreateInfoAboutDeviceTable();

            CreateCommonTable();
            CreateNetworkTable();
            CreatePortsTable();
            CreateDevicesTable();
            CreateReservDevicesTable();
            CreateChannelsTable();
            CreateAddressingTable();
        }

        /// <summary>
        /// Writes the first row group of CommonTable: a header, then the device name, serial number
        /// and short firmware version, then an empty header row that closes the block.
        /// </summary>
        public void CreateInfoAboutDeviceTable()
        {
            // Exactly two columns of 300 units each. These are the only columns CommonTable ever
            // gets, and the general-settings rows added later by CreateCommonTable are laid out in
            // them too.
            for (var i = 0; i < 2; i++)
            {
                var tableColumn = new TableColumn();
                tableColumn.Width = new GridLength(300);

                CommonTable.Columns.Add(tableColumn);
            }

            var tableRowGroup = new TableRowGroup();
            CommonTable.RowGroups.Add(tableRowGroup);

            var tableRow = CreateHeaderRow(Localization.IedInformation);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateRow(Localization.Ied, _viewModel.DeviceName);
            tableRowGroup.Rows.Add(tableRow);

            // The serial number is taken as its ready-made string form from deviceInformation,
            // while the firmware version comes from a different object, deviceInfo, in its
            // ShortFormat.
            tableRow = CreateRow(Localization.SerialNumber, _viewModel.deviceInformation.serialNumberString);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateRow(Localization.FirmwareVersion, _viewModel.deviceInfo.version.ShortFormat);
            tableRowGroup.Rows.Add(tableRow);

            // Every section in this report ends with an empty header row like this one, which
            // separates it from the next block on the page.
            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
        }

        /// <summary>
        /// Adds a second row group to CommonTable and defines no columns. It therefore depends on
        /// CreateInfoAboutDeviceTable having already run.
        /// </summary>
        public void CreateCommonTable()
        {
            var tableRowGroup = new TableRowGroup();
            CommonTable.RowGroups.Add(tableRowGroup);

            var tableRow = CreateHeaderRow(Localization.GeneralSettings);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateRow(Localization.Description, _viewModel.Common.Info);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateRow(Localization.Password, _viewModel.Common.Password);
            tableRowGroup.Rows.Add(tableRow);

            // TimeSource is printed through the GetDescription extension from PeldeZa.Extensions,
            // not via ToString. The same pattern is used for parity, Ethernet port and socket
            // state further down.
            tableRow = CreateRow(Localization.SyncSource, _viewModel.Common.TimeSource.GetDescription());
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateRow(Localization.TimeBetweenIedsGi, _viewModel.Common.CommonAskTimeString);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
        }

        /// <summary>
        /// Fills NetworkTable with three row groups: LAN settings followed by UDP ports, then IEC
        /// 104 settings, then the client port range. There is one 200-unit label column plus one
        /// 100-unit column per LAN. For example, 2 LANs give 3 columns totalling 400 units, and the
        /// UDP and IEC 104 blocks reuse these same columns.
        /// </summary>
        public void CreateNetworkTable()
        {
            for (var i = 0; i < _viewModel.NetWorkLans.ListNetWorkLans.Count + 1; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                {
                    tableColumn.Width = new GridLength(200);
                }
                else
                {
                    tableColumn.Width = new GridLength(100);
                }

                NetworkTable.Columns.Add(tableColumn);
            }

            var tableRowGroup = new TableRowGroup();
            NetworkTable.RowGroups.Add(tableRowGroup);
            var tableRow = new TableRow();
            tableRowGroup.Rows.Add(tableRow);
            // Section titles throughout the report pass 15 as the second CreateCell argument. Grid
            // cells in the channel and addressing tables pass 7.
            var tableCell = CreateCell(Localization.Network, 15);
            tableCell.ColumnSpan = _viewModel.Channels.Count + 2;
            tableRow.Cells.Add(tableCell);
            
            // The header row is a blank corner cell followed by one bold name per LAN. Each LAN
            // row below starts with a label cell and then walks the same ListNetWorkLans in the
            // same order, so every value sits under its LAN's name.
            tableRow = new TableRow();
            tableCell = CreateCell("");
            tableRow.Cells.Add(tableCell);
            
            foreach (var netWorkLan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                tableCell = CreateCell(netWorkLan.Name);
                tableCell.FontWeight = FontWeights.Bold;
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.IpAddress);
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                tableCell = CreateCell(netWorkLan.MyIP.IPstring);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.EnableDhcp);
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                // Each boolean flag in this report is printed as "+" when set and "-" when not.
                string text;
                if (netWorkLan.EnableDHCP)
                {
                    text = "+";
                }
                else
                {
                    text = "-";
                }
                tableCell = CreateCell(text);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.EnableNetBiosName);
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                string text;
                // Unlike the other flags, an enabled NetBIOS name is shown with the localized
                // Localization.En text rather than "+". A disabled one still shows "-".
                if (netWorkLan.EnableNetBiosName)
                {
                    text = Localization.En;
                }
                else
                {
                    text = "-";
                }
                tableCell = CreateCell(text);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            // The three leading spaces indent the Default and NetBiosName rows so they read as
            // sub-items of the NetBIOS row above.
            tableCell = CreateCell($"   {Localization.Default}");
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                string text;
                if (netWorkLan.DefaultNetBiosNameEnable)
                {
                    text = "+";
                }
                else
                {
                    text = "-";
                }
                tableCell = CreateCell(text);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);   

            tableRow = new TableRow();
            tableCell = CreateCell($"   {Localization.NetBiosName}");
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                // IndexOf returns the first matching item, so num is the LAN's 1-based position
                // when the list entries are distinct. With a serial number set, the serial is
                // left-padded with zeros to 4 characters: the second LAN with serial "57" gives
                // "ENCS3L2N0057". PadLeft never truncates, so serial "12345" gives
                // "ENCS3L1N12345". Without a serial number the name is just "ENCS3L2".
                var num = _viewModel.NetWorkLans.ListNetWorkLans.IndexOf(netWorkLan) + 1;
                var deviceName = _viewModel.deviceInformation.isSerialNumberSpecified
                    ? $"ENCS3L{num}N{_viewModel.deviceInformation.serialNumberString.PadLeft(4, '0')}"
                    : $"ENCS3L{num}";

                // When the default name is enabled, the generated name is printed; otherwise the
                // user-entered NetBiosName is printed. Either way each LAN contributes exactly one
                // cell.
                var linkLevelName = netWorkLan.DefaultNetBiosNameEnable ? deviceName : netWorkLan.NetBiosName;
                CreateCellInRow(tableRow, linkLevelName);
            }
            tableRowGroup.Rows.Add(tableRow); 

            #region Вторая таблица

            // The UDP block stays in the same row group and columns as the LAN block, separated
            // only by an empty header row. Its columns follow the order of _viewModel.UdpPorts
            // rather than the LAN list.
            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("");
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.UdpPorts)
            {
                tableCell = CreateCell(netWorkLan.Name);
                tableCell.FontWeight = FontWeights.Bold;
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.RemotePort);
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.UdpPorts)
            {
                tableCell = CreateCell(netWorkLan.RemotePortString);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.LocalPort);
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.UdpPorts)
            {
                tableCell = CreateCell(netWorkLan.LocalPortString);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.UseVlan);
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.UdpPorts)
            {
                // The VLAN value is printed only when UseVlan is set. Otherwise the cell shows "-"
                // and VlanString is not read.
                tableCell = CreateCell($"{(netWorkLan.UseVlan ? netWorkLan.VlanString : "-")}");
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Synchronize);
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.UdpPorts)
            {
                tableCell = CreateCell(netWorkLan.Synhronization ? "+" : "-");
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            // The IP Broadcast and MAC Broadcast labels are literal strings, not Localization
            // entries, and keep the three-space indent. Their values are formatted through
            // IPstring and MACstring.
            tableCell = CreateCell("   IP Broadcast");
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.UdpPorts)
            {
                tableCell = CreateCell(netWorkLan.IP_broadcast.IPstring);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("   MAC Broadcast");
            tableRow.Cells.Add(tableCell);
            foreach (var netWorkLan in _viewModel.UdpPorts)
            {
                tableCell = CreateCell(netWorkLan.MAC_broadcast.MACstring);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
            #endregion

            // A separate row group for the IEC 104 settings. It opens with its own title row in
            // the same title style as the section heading.
            tableRowGroup = new TableRowGroup();
            NetworkTable.RowGroups.Add(tableRowGroup);

            tableRow = new TableRow();
            tableRowGroup.Rows.Add(tableRow);
            tableCell = CreateCell(Localization.ConfiguringIec104, 15);
            tableCell.ColumnSpan = _viewModel.Channels.Count + 2;
            tableRow.Cells.Add(tableCell);
            
            tableRow = new TableRow();
            tableCell = CreateCell("");
            tableRow.Cells.Add(tableCell);

            // One column per entry of Channels104Settings, headed by its bold Name. The row labels
            // k, w, T1, T2 and T3 are written literally and are not localized, and each value is
            // taken from the matching ...String property.
            foreach (var iec104Settings in _viewModel.Channels104Settings)
            {
                tableCell = CreateCell(iec104Settings.Name);
                tableCell.FontWeight = FontWeights.Bold;
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("k");
            tableRow.Cells.Add(tableCell);
            foreach (var iec104Settings in _viewModel.Channels104Settings)
            {
                tableCell = CreateCell(iec104Settings.KString);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("w");
            tableRow.Cells.Add(tableCell);
            foreach (var iec104Settings in _viewModel.Channels104Settings)
            {
                tableCell = CreateCell(iec104Settings.WString);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("T1");
            tableRow.Cells.Add(tableCell);
            foreach (var iec104Settings in _viewModel.Channels104Settings)
            {
                tableCell = CreateCell(iec104Settings.T1String);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("T2");
            tableRow.Cells.Add(tableCell);
            foreach (var iec104Settings in _viewModel.Channels104Settings)
            {
                tableCell = CreateCell(iec104Settings.T2String);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("T3");
            tableRow.Cells.Add(tableCell);
            foreach (var iec104Settings in _viewModel.Channels104Settings)
            {
                tableCell = CreateCell(iec104Settings.T3String);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);




            // The third row group holds a single data row with exactly three cells, whatever the
            // number of LANs: the label, "from" plus the start port, and "to" plus the end port,
            // both read from ClientsSettings.
            tableRowGroup = new TableRowGroup();
            NetworkTable.RowGroups.Add(tableRowGroup);

            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            // The trailing spaces after the label are part of the cell text.
            tableCell = CreateCell($"{Localization.RangeOfPortsForClients}    ");
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell($"{Localization.from} {_viewModel.ClientsSettings.EphemeralPortStartString}");
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell($"{Localization.To} {_viewModel.ClientsSettings.EphemeralPortEndString}");
            tableRow.Cells.Add(tableCell);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
        }

        /// <summary>
        /// There is one 200-unit label column plus one 75-unit column per entry in AsyncPorts. For
        /// example, 4 ports give 5 columns totalling 500 units, and the title's ColumnSpan below
        /// equals that same count.
        /// </summary>
        public void CreatePortsTable()
        {
            for (var i = 0; i < _viewModel.AsyncPorts.Count + 1; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                {
                    tableColumn.Width = new GridLength(200);
                }
                else
                {
                    tableColumn.Width = new GridLength(75);
                }

                PortsTable.Columns.Add(tableColumn);
            }

            var tableRowGroup = new TableRowGroup();
            PortsTable.RowGroups.Add(tableRowGroup);
            var tableRow = new TableRow();
            tableRowGroup.Rows.Add(tableRow);
            var tableCell = CreateCell(Localization.Ports, 15);
            tableCell.ColumnSpan = _viewModel.AsyncPorts.Count + 1;
            tableRow.Cells.Add(tableCell);
            
            tableRow = new TableRow();
            tableCell = CreateCell("");
            tableRow.Cells.Add(tableCell);

            // Port names appear in AsyncPorts order. Every following row walks the same list in
            // the same order, so the values stay aligned under the names.
            foreach (var port in _viewModel.AsyncPorts)
            {
                tableCell = CreateCell(port.Name);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Baudrate);
            tableRow.Cells.Add(tableCell);
            foreach (var port in _viewModel.AsyncPorts)
            {
                // Baudrate is printed through ToString, parity through GetDescription, and the
                // delay and minimum packet length through their prepared string properties.
                tableCell = CreateCell(port.Baudrate.ToString());
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Even);
            tableRow.Cells.Add(tableCell);
            foreach (var port in _viewModel.AsyncPorts)
            {
                tableCell = CreateCell(port.Parity.GetDescription());
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Synchronization);
            tableRow.Cells.Add(tableCell);
            foreach (var port in _viewModel.AsyncPorts)
            {
                // The synchronization flag uses the report's usual "+"/"-" convention.
                tableCell = CreateCell(port.Synch ? "+" : "-");
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.EndDelayWithUnitQuantum);
            tableRow.Cells.Add(tableCell);
            foreach (var port in _viewModel.AsyncPorts)
            {
                tableCell = CreateCell(port.Rs485DelayString);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.MinimumLengthOfThePackageWithUnitBytes);
            tableRow.Cells.Add(tableCell);
            foreach (var port in _viewModel.AsyncPorts)
            {
                tableCell = CreateCell(port.RxTrgString);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
        }

        /// <summary>
        /// The column count is fixed at 12 and matches the 12 header cells and the 12 cells in each
        /// device row. Adding or removing a field means changing the loop bound, the header row and
        /// the data row together.
        /// </summary>
        public void CreateDevicesTable()
        {
            for (var i = 0; i < 12; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                {
                    tableColumn.Width = new GridLength(60);
                }
                else
                {
                    tableColumn.Width = new GridLength(55);
                }

                DevicesTable.Columns.Add(tableColumn);
            }

            var tableRowGroup = new TableRowGroup();
            DevicesTable.RowGroups.Add(tableRowGroup);

            // The title row spans a count of columns taken from ListDevices, then the header row
            // of 12 localized labels follows.
            var tableRow = new TableRow();
            var tableCell = CreateCell(Localization.PollIeds, 15);
            tableCell.ColumnSpan = _viewModel.Devices.ListDevices.Count + 1;
            tableRow.Cells.Add(tableCell);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Ied);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Interface);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Address);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Timeout);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Command101);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.StartAddressTuPropertyShortDescription);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.TuCount);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.StartAddressTiPropertyShortDescription);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.TiCount);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.StartAddressTsPropertyShortDescription);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.TsCount);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.UdpIpAddress);
            tableRow.Cells.Add(tableCell);
            tableRowGroup.Rows.Add(tableRow);

            // One row per entry of ListDevices, in list order. An empty list leaves just the
            // title, header and closing rows.
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                tableRow = new TableRow();
                tableCell = CreateCell(device.Name);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.PortName);
                tableRow.Cells.Add(tableCell);
                // The device address is printed in its hex string form, and the timeout as the
                // TimeoutAfterReceive string.
                tableCell = CreateCell(device.DeviceAddressHexString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.TimeoutAfterReceiveString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.enable101 ? "+" : "-");
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.StartAdrTuString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.NumTuString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.StartAdrTiString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.NumTiString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.StartAdrTsString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.NumTsString);
                tableRow.Cells.Add(tableCell);
                // When IsHasIp is false the cell shows "-" and device.IP is not read.
                tableCell = CreateCell(device.IsHasIp ? device.IP.IPstring : "-");
                tableRow.Cells.Add(tableCell);
                tableRowGroup.Rows.Add(tableRow);
            }

            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
        }

        /// <summary>
        /// Unlike the other sections, this one returns early when there are no reserve devices.
        /// ReservDevicesTable then stays empty but remains in the document, because Init already
        /// added it.
        /// </summary>
        public void CreateReservDevicesTable()
        {
            if (_viewModel.Devices.ListReserveDevices.Count == 0)
            {
                return;
            }

            // Five columns, 150 units for the name and 60 for each of the other four, matching the
            // five header cells and the five cells in each data row.
            for (var i = 0; i < 5; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                {
                    tableColumn.Width = new GridLength(150);
                }
                else
                {
                    tableColumn.Width = new GridLength(60);
                }

                ReservDevicesTable.Columns.Add(tableColumn);
            }

            var tableRowGroup = new TableRowGroup();
            ReservDevicesTable.RowGroups.Add(tableRowGroup);

            var tableRow = new TableRow();
            var tableCell = CreateCell(Localization.PollReservation, 15);
            tableCell.ColumnSpan = _viewModel.Devices.ListDevices.Count + 1;
            tableRow.Cells.Add(tableCell);
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.IsReservedIed);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Interface);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Address);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Timeout);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell(Localization.Command101);
            tableRow.Cells.Add(tableCell);
            tableRowGroup.Rows.Add(tableRow);

            foreach (var device in _viewModel.Devices.ListReserveDevices)
            {
                tableRow = new TableRow();
                // The name is read from the entry's ReserveDevice. Port, address, timeout and the
                // 101 flag are read from the entry itself.
                tableCell = CreateCell(device.ReserveDevice.Name);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.PortName);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.DeviceAddressHexString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.TimeoutAfterReceiveString);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(device.enable101 ? "+" : "-");
                tableRow.Cells.Add(tableCell);
                tableRowGroup.Rows.Add(tableRow);
            }
            
            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
        }

        /// <summary>
        /// Builds one column per channel plus two more: a 70-unit label column and 35-unit columns
        /// for the rest. For example, 4 channels give 6 columns totalling 70 + 5 × 35 = 245 units,
        /// and the title spans all of them.
        /// </summary>
        public void CreateChannelsTable()
        {
            for (var i = 0; i < _viewModel.Channels.Count + 2; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                {
                    tableColumn.Width = new GridLength(70);
                }
                else
                {
                    tableColumn.Width = new GridLength(35);
                }

                ChannelsTable.Columns.Add(tableColumn);
            }

            var tableRowGroup = new TableRowGroup();
            ChannelsTable.RowGroups.Add(tableRowGroup);

            var tableRow = new TableRow();
            tableRowGroup.Rows.Add(tableRow);
            var tableCell = CreateCell(Localization.Channels, 15);
            tableCell.ColumnSpan = _viewModel.Channels.Count + 2;
            tableRow.Cells.Add(tableCell);

            tableRow = new TableRow();
            // The two header rows take channel names and interface names from the
            // ChannelsAdressing lists, not from Channels. Each row starts with a blank cell so the
            // names fall into the per-channel columns.
            tableCell = CreateCell("", 7);
            tableRow.Cells.Add(tableCell);
            foreach (var name in _viewModel.ChannelsAdressing.ListChannelName)
            {
                tableCell = CreateCell(name, 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell("", 7);
            tableRow.Cells.Add(tableCell);
            foreach (var name in _viewModel.ChannelsAdressing.ListChannelInterfaceName)
            {
                tableCell = CreateCell(name, 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            // The four serial rows (baud rate, parity, end delay, minimum packet length) are
            // filled only for channels whose PortSettings is set. Other channels get an empty
            // cell, which keeps later columns aligned.
            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Baudrate, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings != null)
                {
                    tableCell = CreateCell(channel.PortSettings.Baudrate.ToString(), 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Even, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings != null)
                {
                    tableCell = CreateCell(channel.PortSettings.Parity.GetDescription(), 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.EndDelayWithUnitQuantum, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings != null)
                {
                    tableCell = CreateCell(channel.PortSettings.Rs485DelayString, 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.MinimumLengthOfThePackageWithUnitBytes, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings != null)
                {
                    tableCell = CreateCell(channel.PortSettings.RxTrgString, 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Interface, 7);
            tableRow.Cells.Add(tableCell);
            // The four network rows (interface, role, IP address, port) are the complement of the
            // serial rows: they are filled only when PortSettings is null. So each channel column
            // shows exactly one of the two blocks, with blanks in the other.
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings == null)
                {
                    tableCell = CreateCell(channel.SelectEthPort.GetDescription(), 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Role, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings == null)
                {
                    tableCell = CreateCell(channel.SocketState.GetDescription(), 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.IpAddress, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings == null)
                {
                    tableCell = CreateCell(channel.IP.IPstring, 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Port, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                if (channel.PortSettings == null)
                {
                    tableCell = CreateCell(channel.PortString, 7);
                }
                else
                {
                    tableCell = CreateCell("", 7);
                }

                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            // From here on, every row applies to every channel whatever its type. It starts with
            // the ASDU address string, followed by "+"/"-" flags.
            tableRow = new TableRow();
            tableCell = CreateCell(Localization.AsduAddress, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.AddressString, 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.QualityDescriptorNtBit, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.NetworkTimeEnabled ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.QualityDescriptorIvBit, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.InvertValue ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Telecontrol, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.EnableTU ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.Programming, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.EnableProgramming ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.TimeSynchronization, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.EnableSynhTime ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.OptimizeSporadicAlgorithm, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.EnableSverhadaptive ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.DisableTiOrTiiTransmission, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.DisableBackgroundTI ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.DisableTsTransmission, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.DisableBackgroundTC ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = CreateCell(Localization.OptimizationAlgorithms, 7);
            tableRow.Cells.Add(tableCell);
            foreach (var channel in _viewModel.Channels)
            {
                tableCell = CreateCell(channel.EnableCompressTxAlgoritm ? "+" : "-", 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            tableRow = CreateHeaderRow("");
            tableRowGroup.Rows.Add(tableRow);
        }

        /// <summary>
        /// Builds a grid of per-channel addresses, one row per parameter. It has one column per
        /// channel plus two leading columns for device name and address name, all 35 units wide;
        /// for example, 3 channels give 5 columns.
        /// </summary>
        public void CreateAddressingTable()
        {
            // Holds the IedEven value last seen while walking the parameters. Starting at false
            // means no separator goes before the first row unless that row's IedEven is true.
            bool iedEven = false;
            for (var i = 0; i < _viewModel.Channels.Count + 2; i++)
            {
                var tableColumn = new TableColumn { Width = new GridLength(35) };
                AddressingTable.Columns.Add(tableColumn);
            }

            var tableRowGroup = new TableRowGroup();
            AddressingTable.RowGroups.Add(tableRowGroup);
            
            var tableRow = new TableRow();
            tableRowGroup.Rows.Add(tableRow);
            var tableCell = CreateCell(Localization.IedsAddressing, 15);
            tableCell.ColumnSpan = _viewModel.Channels.Count + 2;
            tableRow.Cells.Add(tableCell);

            tableRow = new TableRow();
            // Both header rows start with two blank cells, mirroring the device-name and
            // address-name cells of the data rows, so channel names sit above their address
            // columns.
            tableCell = CreateCell("", 7);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell("", 7);
            tableRow.Cells.Add(tableCell);
            foreach (var name in _viewModel.ChannelsAdressing.ListChannelName)
            {
                tableCell = CreateCell(name, 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);
            
            tableRow = new TableRow();
            tableCell = CreateCell("", 7);
            tableRow.Cells.Add(tableCell);
            tableCell = CreateCell("",7);
            tableRow.Cells.Add(tableCell);
            foreach (var name in _viewModel.ChannelsAdressing.ListChannelInterfaceName)
            {
                tableCell = CreateCell(name, 7);
                tableRow.Cells.Add(tableCell);
            }
            tableRowGroup.Rows.Add(tableRow);

            // Each ParameterAddress produces a row: device name, address name, then one cell per
            // ChannelAddress in its list order. A disabled channel address shows "-" instead of
            // its AddressString.
            foreach (ParameterAddress address in _viewModel.ChannelsAdressing.ParametersAdressing)
            {
                tableRow = new TableRow();
                tableCell = CreateCell(address.DeviceName, 7);
                tableRow.Cells.Add(tableCell);
                tableCell = CreateCell(address.AddressName, 7);
                tableRow.Cells.Add(tableCell);
                foreach (ChannelAddress channelAddress in address.ChannelAddresses)
                {
                    tableCell = CreateCell(channelAddress.Enable
                            ? channelAddress.AddressString
                            : "-",
                        7);
                    tableRow.Cells.Add(tableCell);
                }

                // A separator row is inserted whenever IedEven changes between consecutive
                // parameters. For the sequence false, false, true, true, false, separators go
                // before the third and fifth rows, which visually groups parameters belonging to
                // the same device.
                if (iedEven != address.IedEven)
                {
                    iedEven = address.IedEven;
                    // The separator is added before tableRow, because tableRow is built first but
                    // only added to the group afterwards. It uses a CreateHeaderRow overload that
                    // is also passed 3 and the table's column count.
                    var tableRowGroupAddressing = CreateHeaderRow(string.Empty, 3, AddressingTable.Columns.Count);
                    tableRowGroup.Rows.Add(tableRowGroupAddressing);
                }

                tableRowGroup.Rows.Add(tableRow);
            }

            // Closes the addressing section, the last block of the document, with the usual empty
            // header row.
            tableRow = CreateHeaderRow(string.Empty);
            tableRowGroup.Rows.Add(tableRow);
        }
    }
}

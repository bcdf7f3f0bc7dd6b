/*
 * Builds a printable configuration report for one device from an Encs3mViewModel and saves it as
 * an RTF file. Init must run first: it stores the view model, creates seven empty WPF tables and
 * places them, in a fixed order, in the FlowDocument shown by ReportRichTextBox. Create then fills
 * the tables one after another and writes the whole document to disk through SaveRtf. Every table
 * builder reads the stored view model and uses the shared row and cell helpers. Headings use font
 * size 15, ordinary cells 10 and the wide channel and addressing tables 7. Boolean settings are
 * printed as "+" or "-".
 */
namespace PeldeZa.Devices.Encs.Encs3m.Report
{
    #region Using directives
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    #endregion
    using Extensions;
    using Properties;
    using ViewModel;
    using Localization = Properties.Localization;

    /// <summary>
    /// Логика взаимодействия для Encs3mReportPanel.xaml
    /// </summary>
    public partial class Encs3mReportPanel : UserControl
    {
        /// <summary>
        /// Source of every value in the report; set by Init and read by every Create…Table method,
        /// so those methods need Init to have run first.
        /// </summary>
        private Encs3mViewModel _viewModel;

        /// <summary>
        /// InitializeComponent loads the XAML, which provides ReportRichTextBox; the report tables
        /// are not created here but in Init.
        /// </summary>
        public Encs3mReportPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares an empty report for the given view model; it must be called before Create,
        /// because every table builder dereferences the tables and the view model set here.
        /// </summary>
        public void Init(Encs3mViewModel viewModel)
        {
            this._viewModel = viewModel;
            // Making the view model the DataContext lets bindings in the XAML read it; the report
            // tables themselves are filled in code, not by binding.
            this.DataContext = this._viewModel;
            // Fresh tables are created on every call, so calling Init again discards anything a
            // previous Create produced.
            this.CommonTable = new Table();
            this.NetworkTable = new Table();
            this.PortsTable = new Table();
            this.DevicesTable = new Table();
            this.ReservDevicesTable = new Table();
            this.ChannelsTable = new Table();
            this.AddressingTable = new Table();
            // The order in which the tables are added to Blocks is the order in which they appear
            // on screen and in the saved RTF.
            var flowDocument = new FlowDocument();
            flowDocument.Blocks.Add(this.CommonTable);
            flowDocument.Blocks.Add(this.NetworkTable);
            flowDocument.Blocks.Add(this.PortsTable);
            flowDocument.Blocks.Add(this.DevicesTable);
            flowDocument.Blocks.Add(this.ReservDevicesTable);
            flowDocument.Blocks.Add(this.ChannelsTable);
            flowDocument.Blocks.Add(this.AddressingTable);
            // Assigning the document replaces whatever the rich text box showed before.
            this.ReportRichTextBox.Document = flowDocument;
        }

        /// <summary>
        /// Fills every table and then saves; the builders only append columns and rows and never
        /// clear them, so a second Create without a new Init adds a second set of columns and rows
        /// to the same tables.
        /// </summary>
        public void Create()
        {
            // Device information goes first, and the general settings that follow are appended to
            // the same CommonTable.
            this.CreateInfoAboutDeviceTable();
            this.CreateCommonTable();
            this.CreateNetworkTable();
            this.CreatePortsTable();
            this.CreateDevicesTable();
            this.CreateReservDevicesTable();
            this.CreateChannelsTable();
            this.CreateAddressingTable();
            // A relative file name, so the file lands in the process's current working directory,
            // and an existing Report.rtf there is overwritten.
            this.SaveRtf("Report.rtf");
        }

        #region [Support methods]

        /// <summary>
        /// Returns a row holding one cell that spans two columns; it is used for table captions
        /// and, with an empty string, as a blank separator row whose height depends on the font
        /// size.
        /// </summary>
        public TableRow CreateHeaderRow(string description, double size)
        {
            var row = new TableRow();
            var cell = this.CreateCell(description, size);
            cell.ColumnSpan = 2;
            row.Cells.Add(cell);
            return row;
        }

        /// <summary>
        /// Caption or separator row at the heading font size of 15.
        /// </summary>
        public TableRow CreateHeaderRow(string description)
        {
            return this.CreateHeaderRow(description, 15.0);
        }

        /// <summary>
        /// Returns a two-cell row, a label and its value, both at the same font size.
        /// </summary>
        public TableRow CreateRow(string description, string property, double size)
        {
            var row = new TableRow();
            var cell = this.CreateCell(description, size);
            row.Cells.Add(cell);
            cell = this.CreateCell(property, size);
            row.Cells.Add(cell);
            return row;
        }

        /// <summary>
        /// Label and value row at the default font size of 10.
        /// </summary>
        public TableRow CreateRow(string description, string property)
        {
            return this.CreateRow(description, property, 10.0);
        }

        /// <summary>
        /// Wraps the text in a Run inside a Paragraph, so the font size is applied to the paragraph
        /// and the text comes out as one unstyled run; callers set bold or column span on the
        /// returned cell.
        /// </summary>
        public TableCell CreateCell(string property, double size)
        {
            var paraISerial = new Paragraph(new Run(property));
            paraISerial.FontSize = size;
            TableCell Cell = new TableCell(paraISerial);
            return Cell;
        }

        /// <summary>
        /// Cell at the default font size of 10, matching the default used by CreateRow.
        /// </summary>
        public TableCell CreateCell(string property)
        {
            return this.CreateCell(property, 10.0);
        }

        /// <summary>
        /// Таблица с информацией об устройстве
        /// </summary>
        public void CreateInfoAboutDeviceTable()
        {
            // Adds two 300-unit columns to CommonTable; CreateCommonTable adds another two to the
            // same table, so the caller order in Create decides the final column set.
            for (var i = 0; i < 2; i++)
            {
                var tableColumn = new TableColumn();
                tableColumn.Width = new GridLength(300);
                this.CommonTable.Columns.Add(tableColumn);
            }

            // Each section gets its own row group, so the device block and the general settings
            // block sit one after another inside CommonTable.
            var rowGroup = new TableRowGroup();
            this.CommonTable.RowGroups.Add(rowGroup);
            // Caption row spanning both label and value columns.
            var headerRow = this.CreateHeaderRow(Localization.IedInformation);
            rowGroup.Rows.Add(headerRow);
            var row = CreateRow(Localization.Ied, this._viewModel.DeviceName);
            rowGroup.Rows.Add(row);
            // The serial number and firmware version come from two different objects on the view
            // model, deviceInformation and deviceInfo.
            row = CreateRow(Localization.SerialNumber, _viewModel.deviceInformation.serialNumberString);
            rowGroup.Rows.Add(row);
            row = CreateRow(Localization.FirmwareVersion, _viewModel.deviceInfo.version.ShortFormat);
            rowGroup.Rows.Add(row);
            // An empty caption row at size 15 acts as vertical spacing before the next section.
            headerRow = this.CreateHeaderRow("");
            rowGroup.Rows.Add(headerRow);
        }


        /// <summary>
        /// Таблица с общими настройками УСО
        /// </summary>
        public void CreateCommonTable()
        {
            // Same two 300-unit columns as the device information table, added again to the shared
            // CommonTable.
            for (var i = 0; i < 2; i++)
            {
                var tableColumn = new TableColumn();
                tableColumn.Width = new GridLength(300);
                this.CommonTable.Columns.Add(tableColumn);
            }

            // Second row group in CommonTable, so the general settings appear right below the
            // device information.
            var rowGroup = new TableRowGroup();
            this.CommonTable.RowGroups.Add(rowGroup);
            var headerRow = this.CreateHeaderRow(Localization.GeneralSettings);
            rowGroup.Rows.Add(headerRow);
            var row = CreateRow(Localization.Description, this._viewModel.Common.Info);
            rowGroup.Rows.Add(row);
            row = CreateRow(Localization.Password, this._viewModel.Common.Password);
            rowGroup.Rows.Add(row);
            // The time source is an enum value printed through the GetDescription extension rather
            // than its raw name.
            row = CreateRow(Localization.SyncSource, _viewModel.Common.TimeSource.GetDescription());
            rowGroup.Rows.Add(row);
            // Interval between general interrogations of the devices, printed as the view model
            // has already formatted it.
            row = CreateRow(Localization.TimeBetweenIedsGi, _viewModel.Common.CommonAskTimeString);
            rowGroup.Rows.Add(row);
            // Blank spacer row closing the general settings section.
            headerRow = this.CreateHeaderRow("");
            rowGroup.Rows.Add(headerRow);
        }

        /// <summary>
        /// Таблица с настройкой сети
        /// </summary>
        public void CreateNetworkTable()
        {
            // One label column of 200 units plus one 100-unit column per LAN; with two LANs this
            // gives three columns of 200, 100 and 100.
            for (var i = 0; i < this._viewModel.NetWorkLans.ListNetWorkLans.Count + 1; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                    tableColumn.Width = new GridLength(200);
                else
                    tableColumn.Width = new GridLength(100);
                this.NetworkTable.Columns.Add(tableColumn);
            }

            var rowGroup = new TableRowGroup();
            this.NetworkTable.RowGroups.Add(rowGroup);
            // Section caption row; it is added to the group before its cell is attached, which is
            // fine because the row is filled by reference.
            var row = new TableRow();
            rowGroup.Rows.Add(row);
            var cell = this.CreateCell(Localization.ConfiguringEthernetPorts, 15);
            cell.ColumnSpan = this._viewModel.Channels.Count + 2;
            row.Cells.Add(cell);
            // Header row: an empty cell over the label column, then each LAN name in bold, so
            // every later row has the label first and then one value per LAN in list order.
            row = new TableRow();
            cell = this.CreateCell("");

            row.Cells.Add(cell);
            foreach (var lan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = this.CreateCell(lan.Name);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            // IP address row, with one cell per LAN in the same order as the header.
            row = new TableRow();
            cell = this.CreateCell(Localization.IpAddress);
            row.Cells.Add(cell);
            foreach (var lan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = this.CreateCell(lan.MyIP.IPstring);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            // DHCP flag for each LAN shown as "+" when enabled and "-" otherwise.
            cell = this.CreateCell(Localization.EnableDhcp);
            row.Cells.Add(cell);
            foreach (var lan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = this.CreateCell(lan.EnableDHCP ? "+" : "-");
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.EnableNetBiosName);
            row.Cells.Add(cell);
            foreach (var lan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = this.CreateCell(lan.EnableNetBiosName ? "+" : "-");
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            // The three leading spaces indent this label under the NetBIOS line, marking it as a
            // sub-setting of that option.
            cell = this.CreateCell($"   {Localization.Default}");
            row.Cells.Add(cell);
            foreach (var lan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = this.CreateCell(lan.DefaultNetBiosNameEnable ? "+" : "-");
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            // NetBIOS name printed as text for each LAN, whether or not the option is enabled.
            cell = this.CreateCell($"   {Localization.NetBiosName}");
            row.Cells.Add(cell);
            foreach (var lan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                cell = this.CreateCell(lan.NetBiosName);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            // Blank separator between the LAN block and the UDP port block within the same row
            // group.
            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);

            // UDP port block: the first cell is empty over the label column and the port names
            // follow in bold; the cells reuse the columns created from the LAN count.
            row = new TableRow();
            cell = this.CreateCell("");

            row.Cells.Add(cell);
            foreach (var udpPort in this._viewModel.UdpPorts)
            {
                cell = this.CreateCell(udpPort.Name);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.RemotePort);
            row.Cells.Add(cell);
            foreach (var udpPort in this._viewModel.UdpPorts)
            {
                // Remote and local port numbers are printed from the view model's already
                // formatted strings.
                cell = this.CreateCell(udpPort.RemotePortString);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.LocalPort);
            row.Cells.Add(cell);
            foreach (var udpPort in this._viewModel.UdpPorts)
            {
                cell = this.CreateCell(udpPort.LocalPortString);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.UseVlan);
            row.Cells.Add(cell);
            foreach (var udpPort in this._viewModel.UdpPorts)
            {
                // The VLAN value is shown only when UseVlan is set; otherwise the cell shows "-".
                cell = this.CreateCell($"{(udpPort.UseVlan ? udpPort.VlanString : "-")}");
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Synchronize);
            row.Cells.Add(cell);
            foreach (var udpPort in this._viewModel.UdpPorts)
            {
                cell = this.CreateCell(udpPort.Synhronization ? "+" : "-");
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            // Indented label, as are the MAC broadcast label and the NetBIOS sub-items.
            cell = this.CreateCell($"   IP Broadcast");
            row.Cells.Add(cell);
            foreach (var udpPort in this._viewModel.UdpPorts)
            {
                // Broadcast IP and MAC are printed through their own string forms, IPstring and
                // MACstring.
                cell = this.CreateCell(udpPort.IP_broadcast.IPstring);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell($"   MAC Broadcast");
            row.Cells.Add(cell);
            foreach (var udpPort in this._viewModel.UdpPorts)
            {
                cell = this.CreateCell(udpPort.MAC_broadcast.MACstring);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            // Blank row ending the UDP port block.
            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);

            #region Доп. настройки 104

            // The IEC 104 parameters go into a separate row group of the network table, with one
            // column per entry of Channels104Settings.
            rowGroup = new TableRowGroup();
            this.NetworkTable.RowGroups.Add(rowGroup);
            row = new TableRow();
            rowGroup.Rows.Add(row);
            cell = this.CreateCell(Localization.ConfiguringIec104, 15);
            cell.ColumnSpan = this._viewModel.Channels.Count + 2;
            row.Cells.Add(cell);
            row = new TableRow();
            cell = this.CreateCell("");

            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels104Settings)
            {
                // Channel names in bold form the header, and each following row lists one
                // parameter per channel in the same order.
                cell = this.CreateCell(channel.Name);
                cell.FontWeight = FontWeights.Bold;
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            // Row labels k, w and T1 to T3 are literal strings, not localized, and are followed by
            // one formatted value per channel.
            cell = this.CreateCell("k");
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels104Settings)
            {
                cell = this.CreateCell(channel.KString);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell("w");
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels104Settings)
            {
                cell = this.CreateCell(channel.WString);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell("T1");
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels104Settings)
            {
                cell = this.CreateCell(channel.T1String);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell("T2");
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels104Settings)
            {
                cell = this.CreateCell(channel.T2String);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell("T3");
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels104Settings)
            {
                cell = this.CreateCell(channel.T3String);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);

            #endregion

            #region Диапазон портов

            // The client port range goes into a third row group of the network table, framed by
            // blank rows.
            rowGroup = new TableRowGroup();
            this.NetworkTable.RowGroups.Add(rowGroup);
            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);
            row = new TableRow();
            // A three-cell row: the label, then "from" with the start port and "to" with the end
            // port, taking the first three columns.
            cell = this.CreateCell($"{Localization.RangeOfPortsForClients}    ");
            row.Cells.Add(cell);
            cell = this.CreateCell($"{Localization.from} {_viewModel.ClientsSettings.EphemeralPortStartString}");
            row.Cells.Add(cell);
            cell = this.CreateCell($"{Localization.To} {_viewModel.ClientsSettings.EphemeralPortEndString}");
            row.Cells.Add(cell);
            rowGroup.Rows.Add(row);
            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);

            #endregion
        }

        /// <summary>
        /// Таблица с настройкой портов
        /// </summary>
        public void CreatePortsTable()
        {
            // One 200-unit label column plus one 75-unit column per asynchronous port; three ports
            // give columns of 200, 75, 75 and 75.
            for (var i = 0; i < this._viewModel.AsyncPorts.Count + 1; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                    tableColumn.Width = new GridLength(200);
                else
                    tableColumn.Width = new GridLength(75);
                this.PortsTable.Columns.Add(tableColumn);
            }

            var rowGroup = new TableRowGroup();
            this.PortsTable.RowGroups.Add(rowGroup);
            var row = new TableRow();
            rowGroup.Rows.Add(row);
            // The caption spans every column: the port count plus the label column.
            var cell = this.CreateCell(Localization.Ports, 15);
            cell.ColumnSpan = this._viewModel.AsyncPorts.Count + 1;
            row.Cells.Add(cell);
            row = new TableRow();
            cell = this.CreateCell("");
            row.Cells.Add(cell);
            // Header row: an empty label cell and then the port names, which fixes the column
            // order for all the rows below.
            foreach (var port in this._viewModel.AsyncPorts)
            {
                cell = this.CreateCell(port.Name);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Baudrate);
            row.Cells.Add(cell);
            foreach (var port in this._viewModel.AsyncPorts)
            {
                // The baud rate is printed with the default ToString of its value.
                cell = this.CreateCell(port.Baudrate.ToString());
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Even);
            row.Cells.Add(cell);
            foreach (var port in this._viewModel.AsyncPorts)
            {
                // Parity comes from the enum description, written in the row labelled Even.
                cell = this.CreateCell(port.Parity.GetDescription());
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Synchronization);
            row.Cells.Add(cell);
            foreach (var port in this._viewModel.AsyncPorts)
            {
                // Synchronization flag shown as "+" or "-".
                cell = this.CreateCell(port.Synch ? "+" : "-");
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.EndDelayWithUnitQuantum);
            row.Cells.Add(cell);
            foreach (var port in this._viewModel.AsyncPorts)
            {
                // RS-485 end delay and the minimum packet length use the view model's preformatted
                // strings.
                cell = this.CreateCell(port.Rs485DelayString);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.MinimumLengthOfThePackageWithUnitBytes);
            row.Cells.Add(cell);
            foreach (var port in this._viewModel.AsyncPorts)
            {
                cell = this.CreateCell(port.RxTrgString);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Таблица "Опрос устройств"
        /// </summary>
        public void CreateDevicesTable()
        {
            // Twelve fixed columns, a 60-unit name column and eleven of 55, matching the twelve
            // header cells and the twelve cells of every device row.
            for (var i = 0; i < 12; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                    tableColumn.Width = new GridLength(60);
                else
                    tableColumn.Width = new GridLength(55);
                this.DevicesTable.Columns.Add(tableColumn);
            }

            var rowGroup = new TableRowGroup();
            this.DevicesTable.RowGroups.Add(rowGroup);
           
            var row = new TableRow();
            var cell = this.CreateCell(Localization.PollIeds, 15);
            cell.ColumnSpan = this._viewModel.Devices.ListDevices.Count + 1;
            row.Cells.Add(cell);
            rowGroup.Rows.Add(row);

            // Column headings in the same order as the per-device cells below; changing one list
            // without the other misaligns the table.
            row = new TableRow();
            cell = this.CreateCell(Localization.Ied);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Interface);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Address);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Timeout);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Command101);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.StartAddressTuPropertyShortDescription);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.TuCount);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.StartAddressTiPropertyShortDescription);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.TiCount);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.StartAddressTsPropertyShortDescription);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.TsCount);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.UdpIpAddress);
            row.Cells.Add(cell);
            rowGroup.Rows.Add(row);
            // One row per polled device, in list order.
            foreach (var device in this._viewModel.Devices.ListDevices)
            {
                row = new TableRow();
                cell = this.CreateCell(device.Name);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.PortName);
                row.Cells.Add(cell);
                // The device address is printed in the hexadecimal form the view model supplies.
                cell = this.CreateCell(device.DeviceAddressHexString);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.TimeoutAfterReceiveString);
                row.Cells.Add(cell);
                // Flag for command 101, shown as "+" or "-".
                cell = this.CreateCell($"{(device.enable101 ? "+" : "-")}");
                row.Cells.Add(cell);
                cell = this.CreateCell(device.StartAdrTuString);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.NumTuString);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.StartAdrTiString);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.NumTiString);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.StartAdrTsString);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.NumTsString);
                row.Cells.Add(cell);
                // The UDP IP address is printed only when the device has one; otherwise "-".
                cell = this.CreateCell($"{(device.IsHasIp ? device.IP.IPstring : "-")}");
                row.Cells.Add(cell);
                rowGroup.Rows.Add(row);
            }

            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Таблица "Опрос резервирования"
        /// </summary>
        public void CreateReservDevicesTable()
        {
            // With no reserve devices the method returns before adding any columns or rows, so
            // ReservDevicesTable stays empty but remains in the document.
            if (this._viewModel.Devices.ListReserveDevices.Count == 0) return;
            // Five columns, a 150-unit name column and four of 60, matching the five headings and
            // the five cells per row.
            for (var i = 0; i < 5; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                    tableColumn.Width = new GridLength(150);
                else
                    tableColumn.Width = new GridLength(60);
                this.ReservDevicesTable.Columns.Add(tableColumn);
            }

            var rowGroup = new TableRowGroup();
            this.ReservDevicesTable.RowGroups.Add(rowGroup);

            var row = new TableRow();
            var cell = this.CreateCell(Localization.PollReservation, 15);
            cell.ColumnSpan = this._viewModel.Devices.ListDevices.Count + 1;
            row.Cells.Add(cell);
            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.IsReservedIed);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Interface);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Address);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Timeout);
            row.Cells.Add(cell);
            cell = this.CreateCell(Localization.Command101);
            row.Cells.Add(cell);
            rowGroup.Rows.Add(row);

            // One row per reserve entry, with the same interface, address, timeout and command 101
            // values as the main device table.
            foreach (var device in this._viewModel.Devices.ListReserveDevices)
            {
                row = new TableRow();
                // The name shown is that of the device the entry refers to through ReserveDevice,
                // not a name of its own.
                cell = this.CreateCell(device.ReserveDevice.Name);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.PortName);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.DeviceAddressHexString);
                row.Cells.Add(cell);
                cell = this.CreateCell(device.TimeoutAfterReceiveString);
                row.Cells.Add(cell);
                cell = this.CreateCell($"{(device.enable101 ? "+" : "-")}");
                row.Cells.Add(cell);
                rowGroup.Rows.Add(row);
            }

            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);
        }


        /// <summary>
        /// Таблица с настройкой каналов
        /// </summary>
        public void CreateChannelsTable()
        {
            // Columns number the channel count plus two: a 70-unit label column and the rest 35
            // units each.
            for (var i = 0; i < this._viewModel.Channels.Count + 2; i++)
            {
                var tableColumn = new TableColumn();
                if (i == 0)
                    tableColumn.Width = new GridLength(70);
                else
                    tableColumn.Width = new GridLength(35);
                this.ChannelsTable.Columns.Add(tableColumn);
            }

            var rowGroup = new TableRowGroup();
            this.ChannelsTable.RowGroups.Add(rowGroup);

            var row = new TableRow();
            rowGroup.Rows.Add(row);
            var cell = this.CreateCell(Localization.Channels, 15);
            // The caption spans all the columns created above.
            cell.ColumnSpan = this._viewModel.Channels.Count + 2;
            row.Cells.Add(cell);

            row = new TableRow();
            // All cells in this table use font size 7 so that many narrow channel columns fit
            // across the page.
            cell = this.CreateCell("", 7);
            row.Cells.Add(cell);
            // The two header rows take channel names and then interface names from
            // ChannelsAdressing, not from Channels itself, and each starts with an empty label
            // cell.
            foreach (var name in this._viewModel.ChannelsAdressing.ListChannelName)
            {
                cell = this.CreateCell(name, 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);

            row = new TableRow();
            cell = this.CreateCell("", 7);
            row.Cells.Add(cell);
            foreach (var name in this._viewModel.ChannelsAdressing.ListChannelInterfaceName)
            {
                cell = this.CreateCell(name, 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);

            row = new TableRow();
            cell = this.CreateCell(Localization.Baudrate, 7);
            row.Cells.Add(cell);
            // Serial rows (baud rate, parity, delay, minimum length) are filled only for channels
            // that have PortSettings; channels without them get an empty cell, which keeps the
            // columns aligned.
            foreach (var channel in this._viewModel.Channels)
            {
                if (channel.PortSettings == null)
                    cell = this.CreateCell("", 7);
                else
                    cell = this.CreateCell(channel.PortSettings.Baudrate.ToString(), 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Even, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                if (channel.PortSettings == null)
                    cell = this.CreateCell("", 7);
                else
                    cell = this.CreateCell(channel.PortSettings.Parity.GetDescription(), 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.EndDelayWithUnitQuantum, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                if (channel.PortSettings == null)
                    cell = this.CreateCell("", 7);
                else
                    cell = this.CreateCell(channel.PortSettings.Rs485DelayString, 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.MinimumLengthOfThePackageWithUnitBytes, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                if (channel.PortSettings == null )
                    cell = this.CreateCell("", 7);
                else
                    cell = this.CreateCell(channel.PortSettings.RxTrgString, 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Interface, 7);
            row.Cells.Add(cell);
            // The network rows (interface, role, IP address, port) use the opposite test and are
            // filled only when PortSettings is null, so each channel column shows either serial or
            // network settings.
            foreach (var channel in this._viewModel.Channels)
            {
                if (channel.PortSettings == null)
                    cell = this.CreateCell(channel.SelectEthPort.GetDescription(), 7);
                else
                    cell = this.CreateCell("", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Role, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                // The socket role is an enum printed through its description.
                if (channel.PortSettings == null)
                    cell = this.CreateCell(channel.SocketState.GetDescription(), 7);
                else
                    cell = this.CreateCell("", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.IpAddress, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                if (channel.PortSettings == null)
                    cell = this.CreateCell(channel.IP.IPstring, 7);
                else
                    cell = this.CreateCell("", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Port, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                if (channel.PortSettings == null)
                    cell = this.CreateCell(channel.PortString, 7);
                else
                    cell = this.CreateCell("", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            // From here on, every row is printed for every channel whatever its transport: the
            // ASDU address and the feature flags.
            cell = this.CreateCell(Localization.AsduAddress, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.AddressString, 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            // NT quality descriptor bit setting shown as "+" or "-"; the IV bit row below follows
            // the same pattern with InvertValue.
            cell = this.CreateCell(Localization.QualityDescriptorNtBit, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.NetworkTimeEnabled ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.QualityDescriptorIvBit, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.InvertValue ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Telecontrol, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                // Each channel's telecontrol, programming and time synchronization permissions are
                // shown as "+" or "-".
                cell = this.CreateCell(channel.EnableTU ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.Programming, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.EnableProgramming ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.TimeSynchronization, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.EnableSynhTime ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.OptimizeSporadicAlgorithm, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                // The sporadic optimization, the two background transmission switches and the
                // compression algorithm are shown as "+" or "-".
                cell = this.CreateCell(channel.EnableSverhadaptive ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.DisableTiOrTiiTransmission, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.DisableBackgroundTI ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.DisableTsTransmission, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.DisableBackgroundTC ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell(Localization.OptimizationAlgorithms, 7);
            row.Cells.Add(cell);
            foreach (var channel in this._viewModel.Channels)
            {
                cell = this.CreateCell(channel.EnableCompressTxAlgoritm ? "+" : "-", 7);
                row.Cells.Add(cell);
            }

            rowGroup.Rows.Add(row);

            // Blank row closing the channel table.
            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Таблица с адресацией
        /// </summary>
        public void CreateAddressingTable()
        {
            // Holds the IedEven value of the last group seen, so a change between consecutive
            // parameters can be detected; it starts as false.
            bool tmp = false;
            // Every column is 35 units wide: one for the device name, one for the address name,
            // then one per channel.
            for (var i = 0; i < this._viewModel.Channels.Count + 2; i++)
            {
                var tableColumn = new TableColumn();
                tableColumn.Width = new GridLength(35);
                this.AddressingTable.Columns.Add(tableColumn);
            }

            var rowGroup = new TableRowGroup();
            this.AddressingTable.RowGroups.Add(rowGroup);
           
            var row = new TableRow();
            rowGroup.Rows.Add(row);
            var cell = this.CreateCell(Localization.IedsAddressing, 15);
            cell.ColumnSpan = this._viewModel.Channels.Count + 2;
            row.Cells.Add(cell);
            // The two header rows start with two empty cells, over the device and address columns,
            // before the channel names and interface names.
            row = new TableRow();
            cell = this.CreateCell("", 7);
            row.Cells.Add(cell);
            cell = this.CreateCell("", 7);
            row.Cells.Add(cell);
            foreach (var parameter in this._viewModel.ChannelsAdressing.ListChannelName)
            {
                cell = this.CreateCell(parameter, 7);
                row.Cells.Add(cell);
            }
            rowGroup.Rows.Add(row);
            row = new TableRow();
            cell = this.CreateCell("", 7);
            row.Cells.Add(cell);
            cell = this.CreateCell("", 7);
            row.Cells.Add(cell);
            foreach (var parameter in this._viewModel.ChannelsAdressing.ListChannelInterfaceName)
            {
                cell = this.CreateCell(parameter, 7);
                row.Cells.Add(cell);
            }
            rowGroup.Rows.Add(row);
            // One row per addressing parameter: device name, address name, then one cell per
            // channel address.
            foreach (var parameter in this._viewModel.ChannelsAdressing.ParametersAdressing)
            {
                row = new TableRow();
                cell = this.CreateCell(parameter.DeviceName, 7);
                row.Cells.Add(cell);
                cell = this.CreateCell(parameter.AddressName, 7);
                row.Cells.Add(cell);
                // Cells follow the order of parameter.ChannelAddresses, which has to match the
                // header order for each value to sit under its channel.
                foreach (var channelAddress in parameter.ChannelAddresses)
                {
                    // A disabled channel address prints "-" instead of its value.
                    cell = this.CreateCell(channelAddress.Enable ? channelAddress.AddressString : "-", 7);
                    row.Cells.Add(cell);
                }

                // A thin separator row is inserted whenever IedEven differs from the previous
                // parameter's value. For IedEven values false, false, true, true, false,
                // separators go before the third and fifth rows; a first parameter with true gets
                // one straight after the headers.
                if (tmp != parameter.IedEven)
                {
                    tmp = parameter.IedEven;
                    // Font size 3 makes this empty spanning row a thin divider rather than a full
                    // blank line.
                    var delimiter = CreateHeaderRow("", 3);
                        rowGroup.Rows.Add(delimiter);
                }
                // Added after any separator, so the divider comes before the first row of the new
                // group.
                rowGroup.Rows.Add(row);
            }

            // Closing blank row at the heading size.
            row = this.CreateHeaderRow("");
            rowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Writes the rich text box's whole current document to the given path in RTF format.
        /// </summary>
        public void SaveRtf(string FileName)
        {
            // The range covers the document from start to end, so every table added in Init is
            // saved, including any that are empty.
            TextRange textRange = new TextRange(ReportRichTextBox.Document.ContentStart, ReportRichTextBox.Document.ContentEnd);
            // File.Create makes a new file or truncates an existing one; the using block closes
            // the stream even if saving throws.
            using (System.IO.FileStream fileStream = File.Create(FileName))
            {
                // TextRange.Save converts the flow content into RTF and writes it to the open
                // stream.
                textRange.Save(fileStream, System.Windows.DataFormats.Rtf);
            }
        }
        #endregion
    }
}

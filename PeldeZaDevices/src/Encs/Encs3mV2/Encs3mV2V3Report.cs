/*
 * Builds a printable settings report for one device model as a flow document of tables, filled
 * from the shared `_viewModel`. `Create` fixes the order of sections, and each section method
 * appends rows to a `TableRowGroup`. Most per-channel and per-network rows follow one pattern: a
 * label cell, then one cell per list entry in list order, with a blank cell where the item hides
 * that setting, so every row keeps the same number of cells. Some sections open their own row
 * group or even a new `Table`, and the helpers that run after them write into whatever
 * `ReportTable` then points at. Row, cell and header helpers come from the base report.
 */
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Specializes the base report: it overrides the section drivers to add reserving, time zone,
    /// subnet, gateway, NTP, routing, AVR and extra channel rows. It reuses the base helpers for
    /// everything else.
    /// </summary>
    public class Encs3mV2V3Report : Encs3mV2Report
    {
        /// <summary>
        /// Sections appear in the document in exactly this call order, so moving a call moves the
        /// section. `CreateRoutingTable` must stay after the network table because it relies on the
        /// columns that `CreateTableColumns` sets up for it. `CreateDevicesSettingsAvrTable`
        /// replaces `ReportTable` with a new table, so the sections called after it work on that
        /// replaced table unless they create their own.
        /// </summary>
        public override void Create()
        {
            this.CreateInfoAboutDeviceTable();
            this.CreateCommonTable();
            this.CreateNetworkTable();
            this.CreateRoutingTable();
            this.CreatePortsTable();
            this.CreateGroupsTable();
            this.CreateGroupTypeKadrTable();
            this.CreateGroupAdaptiveAlgoritmsTable();
            this.CreateGroupPeriodicAlgoritmsTable();
            this.CreateDevicesTable();
            this.CreateReservDevicesTable();
            this.CreateDevicesSettingsTable();
            this.CreateDevicesSettingsAvrTable();
            this.CreateChannelsTable();
            this.CreateChannelAlgoritmTable();
            this.CreateChannelKadrTypeTable();
            this.CreateAddressingTable();
        }
        public virtual void CreateCommonTableSettingsReserving(TableRowGroup currentRowGroup)
        {
            // One key/value row; the value is chosen by the `MainReserving` flag. When true,
            // `MainReservingDescription` is shown, otherwise `ReservReservingDescription`, so the
            // row shows exactly one of the two texts.
            TableRow row = CreateRow(this._viewModel.Common.ReservingToolTip, this._viewModel.Common.MainReserving ? this._viewModel.Common.MainReservingDescription : this._viewModel.Common.ReservReservingDescription);
            currentRowGroup.Rows.Add(row);
        }
        public virtual void CreateCommonTableSettingsTimeZone(TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(this.CreateRow(Localization.TimeZone, this._viewModel.Common.ShiftFromUtcString));
        }
        /// <summary>
        /// Reserving and time zone rows are appended after the base main rows, in that order, into
        /// the same caller-supplied group.
        /// </summary>
        public override void CreateCommonTableSettings(TableRowGroup currentRowGroup)
        {
            this.CreateCommonTableSettingsMain(currentRowGroup);
            this.CreateCommonTableSettingsReserving(currentRowGroup);
            this.CreateCommonTableSettingsTimeZone(currentRowGroup);
        }
        public virtual void CreateNetworkTableSettingsLanSubnet(TableRowGroup currentRowGroup)
        {
            // The row is built first and added to the group only after every LAN cell is in place.
            // With two LANs the row has three cells: the label, then LAN 1 and LAN 2 in
            // `ListNetWorkLans` order.
            TableRow tableRow = new TableRow();
            this.CreateCellInRow(tableRow, "Subnet Mask");
            foreach (NetWorkLan netWorkLan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                this.CreateCellInRow(tableRow, netWorkLan.Subnet.IPstring);
            }
            currentRowGroup.Rows.Add(tableRow);
        }
        public virtual void CreateNetworkTableSettingsLanGateway(TableRowGroup currentRowGroup)
        {
            // Same shape as the subnet row: a label cell, then one gateway cell per LAN in list
            // order. This keeps the gateway values in the same column positions as the subnet
            // values.
            TableRow tableRow = new TableRow();
            this.CreateCellInRow(tableRow, "Default Gateway");
            foreach (NetWorkLan netWorkLan in this._viewModel.NetWorkLans.ListNetWorkLans)
            {
                this.CreateCellInRow(tableRow, netWorkLan.Gateway.IPstring);
            }
            currentRowGroup.Rows.Add(tableRow);
        }
        public override void CreateNetworkTableSettingsLan(TableRowGroup currentRowGroup)
        {
            this.CreateNetworkTableSettingsLanName(currentRowGroup);
            this.CreateNetworkTableSettingsLanIp(currentRowGroup);
            this.CreateNetworkTableSettingsLanSubnet(currentRowGroup);
            this.CreateNetworkTableSettingsLanGateway(currentRowGroup);
            this.CreateNetworkTableSettingsLanEnableDhcp(currentRowGroup);
            this.CreateNetworkTableSettingsLanEnableNetBiosName(currentRowGroup);
            this.CreateNetworkTableSettingsLanDefaultNetBiosNameEnable(currentRowGroup);
            this.CreateNetworkTableSettingsLanNetBiosName(currentRowGroup);
            // Closes the LAN block with a header row built from an empty string, which separates
            // it from the rows appended next.
            currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty));
        }
        public virtual void CreateNetworkTableSettingsNtp(TableRowGroup currentRowGroup)
        {
            // The parameter is overwritten with a fresh group that is attached to `ReportTable`
            // directly. Nothing from this method lands in the group the caller passed, and the NTP
            // block always starts its own group after whatever the caller's group holds.
            currentRowGroup = new TableRowGroup();
            this.ReportTable.RowGroups.Add(currentRowGroup);

            // Empty, title and empty header rows frame the section. Each spans
            // `ReportTable.Columns.Count` columns, so the columns must already exist when this
            // runs.
            currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Format(Localization.SntpSyncSettings), 15, this.ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));

            TableRow tableRow = new TableRow();
            // An empty first cell sits above the label column, so each server name in this bold
            // heading row lines up over its values in the four rows below.
            TableCell tableCell = this.CreateCell(string.Empty);
            tableRow.Cells.Add(tableCell);
            // All five NTP rows iterate `NtpSettings` in the same order. Cell N in every row
            // therefore belongs to the same server; an empty list leaves each row with only its
            // label cell.
            foreach (Ntp ntp in this._viewModel.NtpSettings)
            {
                tableCell = this.CreateCell(ntp.Name);
                tableCell.FontWeight = FontWeights.Bold;
                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = this.CreateCell(Localization.SynchronizeSntp);
            tableRow.Cells.Add(tableCell);
            foreach (Ntp ntp in this._viewModel.NtpSettings)
            {
                // The request flag is rendered through `GetBooleanSymbol`, as every boolean in
                // this report is, so all flags share one visual form.
                tableCell = this.CreateCell(this.GetBooleanSymbol(ntp.SendTimeRequest));
                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = this.CreateCell(Localization.Interface);
            tableRow.Cells.Add(tableCell);
            foreach (Ntp ntp in this._viewModel.NtpSettings)
            {
                tableCell = this.CreateCell(ntp.EthPort.Description);
                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = this.CreateCell("IP Address");
            tableRow.Cells.Add(tableCell);
            foreach (Ntp ntp in this._viewModel.NtpSettings)
            {
                tableCell = this.CreateCell(ntp.IpNtpServer.IPstring);
                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = this.CreateCell("Port");
            tableRow.Cells.Add(tableCell);
            foreach (Ntp ntp in this._viewModel.NtpSettings)
            {
                tableCell = this.CreateCell(ntp.NtpPortString);
                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);
        }
        /// <summary>
        /// The NTP call must come last here, because it opens a new row group. Anything added to
        /// `currentRowGroup` after it would appear above the NTP block, not below it.
        /// </summary>
        public override void CreateNetworkTableSettings(TableRowGroup currentRowGroup)
        {
            this.CreateNetworkTableSettingsLan(currentRowGroup);
            this.CreateNetworkTableSettingsIec104(currentRowGroup);
            this.CreateNetworkTableSettingsEphemeralPort(currentRowGroup);
            this.CreateNetworkTableSettingsNtp(currentRowGroup);
        }
        public virtual void CreateRoutingTableSettings(TableRowGroup currentRowGroup)
        {
            // Like the NTP block, routing discards the passed group and attaches a new one to
            // `ReportTable`. The group that `CreateRoutingTable` prepared receives no rows from
            // this method.
            currentRowGroup = new TableRowGroup();
            this.ReportTable.RowGroups.Add(currentRowGroup);

            currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Format(Localization.Routing), 15, this.ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));

            // Only items with `Use` set count. If none are in use, for example three items all
            // with `Use == false`, a single "not set" header row is added and the method returns
            // before the caption row, so no empty table header is printed.
            if (this._viewModel.RoutingSettings.ListRoutingItems.Where(r => r.Use).ToList().Count == 0)
            {
                currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Format(Localization.RoutingIsNotSet), 10, this.ReportTable.Columns.Count));
                return;
            }

            // The caption row takes its four texts from `RoutingSettings` descriptions. Its order
            // (interface, destination, mask, gateway) must match the cell order in the loop below.
            TableRow tableRow = new TableRow();

            TableCell tableCell = this.CreateCell(this._viewModel.RoutingSettings.InterfaceDescription);
            tableRow.Cells.Add(tableCell);

            tableCell = this.CreateCell(this._viewModel.RoutingSettings.DstNetDescription);
            tableRow.Cells.Add(tableCell);

            tableCell = this.CreateCell(this._viewModel.RoutingSettings.NetMaskDescription);
            tableRow.Cells.Add(tableCell);

            tableCell = this.CreateCell(this._viewModel.RoutingSettings.GatewayDescription);
            tableRow.Cells.Add(tableCell);
            currentRowGroup.Rows.Add(tableRow);
            // The same `Use` filter as the emptiness check is evaluated again here, so the rows
            // printed are exactly the items that made the section non-empty.
            foreach (RoutingItem routingItem in this._viewModel.RoutingSettings.ListRoutingItems.Where(r => r.Use))
            {
                tableRow = new TableRow();
                tableCell = this.CreateCell(routingItem.Interface);
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(routingItem.DstNet.IPstring);
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(routingItem.NetMask.IPstring);
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(routingItem.Gateway.IPstring);
                tableRow.Cells.Add(tableCell);
                currentRowGroup.Rows.Add(tableRow);
            }
        }
        public virtual void CreateRoutingTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            // Sets up a four-column layout for the routing section from the given sizes before any
            // routing rows are produced. The rows themselves go into the group that
            // `CreateRoutingTableSettings` creates.
            this.CreateTableColumns(4, 200, 100, currentRowGroup);
            this.CreateRoutingTableSettings(currentRowGroup);
        }
        public virtual void CreateChannelsTableSettingsAdditionalDirectCommand(TableRowGroup currentRowGroup)
        {
            TableRow tableRow = new TableRow();

            TableCell tableCell = this.CreateCell(string.Format(Localization.DirectCommand), 8);
            tableRow.Cells.Add(tableCell);

            // Each channel always gets a cell. When direct commands are not visible for that
            // channel, the cell is an empty string, which keeps the channel columns aligned with
            // the other per-channel rows.
            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                if (channel.EnableDirectTuVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell("", 8);
                }
                else
                {
                    tableCell = this.CreateCell(this.GetBooleanSymbol(channel.EnableDirectTu), 8);
                }
                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);
        }

        public virtual void CreateChannelsTableSettingsAdditionalModbusLongSend(TableRowGroup currentRowGroup)
        {
            TableRow tableRow = new TableRow();

            TableCell tableCell = this.CreateCell(string.Format(Localization.ByteOrderFloatInt32), 8);
            tableRow.Cells.Add(tableCell);

            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                if (channel.ModbusLongSendVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell("", 8);
                }
                else
                {
                    // The visible value is looked up in `ModbusLongSendList` using
                    // `ModbusLongSend`. The lookup must be valid for every channel whose
                    // `ModbusLongSendVisibility` is `Visible`, otherwise building the report
                    // throws.
                    tableCell = this.CreateCell(channel.ModbusLongSendList[channel.ModbusLongSend], 8);
                }
                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);
        }
        public override void CreateChannelsTableSettingsAdditional(TableRowGroup currentRowGroup)
        {
            this.CreateChannelsTableSettingsAdditionalConfig(currentRowGroup);
            this.CreateChannelsTableSettingsAdditionalTu(currentRowGroup);
            this.CreateChannelsTableSettingsAdditionalDirectCommand(currentRowGroup);
            this.CreateChannelsTableSettingsAdditionalSynch(currentRowGroup);
            this.CreateChannelsTableSettingsAdditionalModbusLongSend(currentRowGroup);
        }
        /// <summary>
        /// Despite its name, this method emits three rows: background quality, TI archiving and
        /// disabling fast IP. Each has its own visibility property and uses an empty cell when that
        /// property is not `Visible`.
        /// </summary>
        public virtual void CreateChannelsTableSettingsAlgoritmDisableBackgroundQuality(TableRowGroup currentRowGroup)
        {
            TableRow tableRow = new TableRow();

            TableCell tableCell = this.CreateCell(string.Format(Localization.BackgroundQualityPropertyFullDescription), 8);
            tableRow.Cells.Add(tableCell);

            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                if (channel.DisableBackgroundQualityVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell(string.Empty, 8);
                }
                else
                {
                    tableCell = this.CreateCell(this.GetBooleanSymbol(channel.DisableBackgroundQuality), 8);
                }

                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            // Archiving row: it follows the same rule as above but is gated by
            // `ArchiveTiVisibility`. A channel may show a value in one of these rows and a blank
            // in another.
            tableRow = new TableRow();

            tableCell = this.CreateCell(string.Format(Localization.ArchivingTi), 8);
            tableRow.Cells.Add(tableCell);

            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                if (channel.ArchiveTiVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell(string.Empty, 8);
                }
                else
                {
                    tableCell = this.CreateCell(this.GetBooleanSymbol(channel.ArchiveTi), 8);
                }

                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            // Fast-IP row, gated by `DisableFastIPVisibility`. It is the last row this method
            // adds, so it appears directly after the archiving row.
            tableRow = new TableRow();

            tableCell = this.CreateCell(string.Format(Localization.DisableFastIpPropertyDescription), 8);
            tableRow.Cells.Add(tableCell);

            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                if (channel.DisableFastIPVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell(string.Empty, 8);
                }
                else
                {
                    tableCell = this.CreateCell(this.GetBooleanSymbol(channel.DisableFastIP), 8);
                }

                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);
        }

        public override void CreateChannelsTableSettingsAlgoritm(TableRowGroup currentRowGroup)
        {
            this.CreateChannelsTableSettingsAlgoritmMain(currentRowGroup);
            this.CreateChannelsTableSettingsAlgoritmDisableBackgroundQuality(currentRowGroup);
        }
        public virtual void CreateChannelsTableSettingsReserving(TableRowGroup currentRowGroup)
        {
            TableRow tableRow = new TableRow();
            // The row label is composed of the reserving text and the logical-AND text in quotes.
            // All three reserving rows share one gate, `ReservingVisibility`.
            TableCell tableCell = this.CreateCell(string.Format("{0} \"{1}\"", Localization.Reserving, Localization.LogicalAnd), 8);
            tableRow.Cells.Add(tableCell);

            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                if (channel.ReservingVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell("", 8);
                }
                else
                {
                    // There are three outcomes for AND: blank when reserving is hidden, "-" when
                    // the AND mask is not enabled, and otherwise the boolean symbol of
                    // `FarChanelMaskAnd`.
                    tableCell = this.CreateCell(channel.FarChanelMaskAndEnabled ? this.GetBooleanSymbol(channel.FarChanelMaskAnd) : "-", 8);
                }

                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = this.CreateCell(string.Format("{0} \"{1}\"", Localization.Reserving, Localization.LogicalOr), 8);
            tableRow.Cells.Add(tableCell);

            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                // The OR row has no separate enabled flag. Whenever reserving is visible, the
                // `FarChanelMaskOr` symbol is shown.
                if (channel.ReservingVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell("", 8);
                }
                else
                {
                    tableCell = this.CreateCell(this.GetBooleanSymbol(channel.FarChanelMaskOr), 8);
                }

                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);

            tableRow = new TableRow();
            tableCell = this.CreateCell(string.Format(Localization.ReservationTimeoutWithUnitSec), 8);
            tableRow.Cells.Add(tableCell);

            foreach (Channel channel in this._viewModel.ChannelsSetting.Channels)
            {
                if (channel.ReservingVisibility != Visibility.Visible)
                {
                    tableCell = this.CreateCell("", 8);
                }
                else
                {
                    // The timeout text is printed only when `TimeoutChannelEnabled` is true;
                    // otherwise the cell shows "-". A hidden reserving setting still yields a
                    // blank cell.
                    tableCell = this.CreateCell(channel.TimeoutChannelEnabled ? channel.TimeoutChannelString : "-", 8);
                }

                tableRow.Cells.Add(tableCell);
            }

            currentRowGroup.Rows.Add(tableRow);
        }
        public override void CreateChannelsTableSettings(TableRowGroup currentRowGroup)
        {
            this.CreateChannelsTableSettingsInterface(currentRowGroup);
            this.CreateChannelsTableSettingsUart(currentRowGroup);
            this.CreateChannelsTableSettingsSocket(currentRowGroup);
            this.CreateChannelsTableSettingsAsdu(currentRowGroup);
            this.CreateChannelsTableSettingsAdditional(currentRowGroup);
            this.CreateChannelsTableSettingsAlgoritm(currentRowGroup);
            this.CreateChannelsTableSettingsReserving(currentRowGroup);
        }
        public virtual void CreateDevicesMainSettingTableSettingFarDeviceMaskOr(Device device, TableRowGroup currentRowGroup)
        {
            // Device settings are key/value rows rather than per-channel columns, so a hidden
            // setting simply adds no row instead of a blank placeholder.
            if (device.ReservingVisibility == Visibility.Visible)
            {
                TableRow row = CreateRow(device.FarDeviceMaskOrDescription, GetBooleanSymbol(device.FarDeviceMaskOr));
                currentRowGroup.Rows.Add(row);
            }
        }
        public virtual void CreateDevicesMainSettingTableSettingDisableTsOprosa(Device device, TableRowGroup currentRowGroup)
        {
            // The row is omitted entirely when `DisableTsOprosaVisibility` is not `Visible`, so
            // the device's row count varies with its configuration.
            if (device.DisableTsOprosaVisibility == Visibility.Visible)
            {
                TableRow row = CreateRow(device.DisableTsOprosaDescription, GetBooleanSymbol(device.DisableTsOprosa));
                currentRowGroup.Rows.Add(row);
            }
        }
        public virtual void CreateDevicesSettingsAvrTableTs(TableRowGroup currentRowGroup)
        {
            // The caption row has seven cells. This matches the seven fixed-width columns created
            // in `CreateDevicesSettingsAvrTable`, and the data cells below must keep the same
            // order.
            TableRow tableRow = new TableRow();
            TableCell tableCell = this.CreateCell(string.Format(Localization.Ts));
            tableRow.Cells.Add(tableCell);

            tableCell = this.CreateCell(string.Format(Localization.Ied));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.Parameter));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.LogicalNot));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.LogicalAnd));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.LogicalOr));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.Use));
            tableRow.Cells.Add(tableCell);
            currentRowGroup.Rows.Add(tableRow);

            // One row per entry in `AvrSettings.ListTsAvr`. The list belongs to the view model as
            // a whole, not to any particular device, so the rows do not depend on which device
            // opened the section.
            foreach (TsAvr ts in this._viewModel.AvrSettings.ListTsAvr)
            {
                tableRow = new TableRow();
                tableCell = this.CreateCell(ts.Name);
                tableRow.Cells.Add(tableCell);
                // The device and its parameter are optional references. A missing one prints "-"
                // instead of throwing, so partly configured entries still appear in the report.
                tableCell = this.CreateCell(ts.DeviceRef != null ? ts.DeviceRef.Name : "-");
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(ts.Ts != null ? ts.Ts.AddressName : "-");
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(GetBooleanSymbol(ts.LogicXor));
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(GetBooleanSymbol(ts.LogicAnd));
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(GetBooleanSymbol(ts.LogicOr));
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(GetBooleanSymbol(ts.LogicUse));
                tableRow.Cells.Add(tableCell);
                currentRowGroup.Rows.Add(tableRow);
            }
        }

        public virtual void CreateDevicesSettingsAvrTableTu(TableRowGroup currentRowGroup)
        {
            TableRow tableRow = new TableRow();
            TableCell tableCell = this.CreateCell(string.Format(Localization.Ts));
            tableRow.Cells.Add(tableCell);

            tableCell = this.CreateCell(string.Format(Localization.Ied));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.Parameter));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.Type));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.Command));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.DurationPulse));
            tableRow.Cells.Add(tableCell);
            tableCell = this.CreateCell(string.Format(Localization.WaitTimeWithUnitMs));
            tableRow.Cells.Add(tableCell);
            currentRowGroup.Rows.Add(tableRow);

            // The TU rows follow the same seven-column layout as the TS rows above, drawn from
            // `AvrSettings.ListTuAvr`.
            foreach (TuAvr ts in this._viewModel.AvrSettings.ListTuAvr)
            {
                tableRow = new TableRow();
                tableCell = this.CreateCell(ts.Name);
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(ts.DeviceRef != null ? ts.DeviceRef.Name : "-");
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(ts.Tu != null ? ts.Tu.AddressName : "-");
                tableRow.Cells.Add(tableCell);
                // `Type`, `State` and `Time` each fall back to "-" when null and otherwise show
                // their `ShortDescription`. `Timeout` is formatted with `ToString` with no null
                // check.
                tableCell = this.CreateCell(ts.Type != null ? ts.Type.ShortDescription : "-");
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(ts.State != null ? ts.State.ShortDescription : "-");
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(ts.Time != null ? ts.Time.ShortDescription : "-");
                tableRow.Cells.Add(tableCell);
                tableCell = this.CreateCell(ts.Timeout.ToString());
                tableRow.Cells.Add(tableCell);
                currentRowGroup.Rows.Add(tableRow);
            }
        }
        public virtual void CreateDevicesSettingsAvrTable()
        {
            // A new `Table` is created, appended to the document's blocks and stored in
            // `ReportTable`. From here on, helpers that read `ReportTable` (such as the header-row
            // span count) see this table.
            this.ReportTable = new Table();
            this.flowDocument.Blocks.Add(this.ReportTable);

            // This sum accumulates the fixed column widths, so the table can be padded out to
            // `MaxWidth` afterwards.
            double tableSizeAll = 0;

            // The widths by index are 90, 100, 75, 75, 75, 125 and 125, which totals 665. Columns
            // 2 to 4 take the final else branch at 75 each.
            int columnCount = 7;
            for (int j = 0; j < columnCount; j++)
            {
                TableColumn tableColumn = new TableColumn();

                if (j == 0)
                {
                    tableColumn.Width = new GridLength(90);
                }
                else if (j == 1)
                {
                    tableColumn.Width = new GridLength(100);
                }
                else if (j == 5)
                {
                    tableColumn.Width = new GridLength(125);
                }
                else if (j == 6)
                {
                    tableColumn.Width = new GridLength(125);
                }
                else
                {
                    tableColumn.Width = new GridLength(75);
                }

                // This adds the width just assigned. After the loop the total is 665, whatever the
                // data.
                tableSizeAll += tableColumn.Width.Value;

                this.ReportTable.Columns.Add(tableColumn);
            }

            // If the fixed columns are narrower than `MaxWidth`, one filler column takes up the
            // rest. With a `MaxWidth` of 700 the filler would be 35 wide, and `Columns.Count`
            // becomes 8, which the header rows then span.
            if (tableSizeAll < MaxWidth)
            {
                TableColumn tableColumn = new TableColumn();
                tableColumn.Width = new GridLength(MaxWidth - tableSizeAll);
                this.ReportTable.Columns.Add(tableColumn);
            }

            TableRowGroup currentRowGroup = new TableRowGroup();
            this.ReportTable.RowGroups.Add(currentRowGroup);

            // Only the first device whose `AvrVisibility` is `Visible` produces the section; the
            // return below ends the loop. If no device qualifies, the table keeps its columns and
            // an empty row group.
            foreach (Device device in this._viewModel.Devices.ListDevices)
            {
                if (device.AvrVisibility == Visibility.Visible)
                {
                    currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));
                    // The section title combines the settings text with the device name. It is
                    // framed by empty header rows, all spanning every column including any filler.
                    currentRowGroup.Rows.Add(this.CreateHeaderRow(
                        string.Format("{0} {1}", Localization.Settings, device.Name), 15, this.ReportTable.Columns.Count));
                    currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));

                    this.CreateDevicesSettingsAvrTableTs(currentRowGroup);
                    currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));
                    this.CreateDevicesSettingsAvrTableTu(currentRowGroup);
                    currentRowGroup.Rows.Add(this.CreateHeaderRow(string.Empty, 10, this.ReportTable.Columns.Count));
                    // Returning here stops after one AVR section. Because the TS and TU rows come
                    // from the shared `AvrSettings`, a second qualifying device would otherwise
                    // repeat the same rows.
                    return;
                }
            }

        }
        public override void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            this.CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingFarDeviceMaskOr(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingIP(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingEnable101(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingSynch(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingStartAdrTs(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingNumTs(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingStartAdrTsOprosa(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingNumTsOprosa(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingStartAdrTi(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingNumTi(device, currentRowGroup);
            // The `Type` check guards the cast that follows. A device whose `Type` is `ModbusIed`
            // must really be a `ModbusDevice`, or the cast throws `InvalidCastException`. The
            // Modbus command rows sit between the TI and TU rows.
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                this.CreateDevicesMainSettingTableSettingModbusSendCommand((ModbusDevice)device, currentRowGroup);
            }
            this.CreateDevicesMainSettingTableSettingStartAdrTu(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingNumTu(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSettingPassword(device, currentRowGroup);


            // Each model-specific block is picked by `Type` and cast to the matching class. The
            // enum values are distinct, so at most one of these three blocks runs for a device.
            if (device.Type == TypePollingDeviceEnum.Ipc3)
            {
                this.CreateDevicesMainSettingTableSettingIpc3((Ipc3Device)device, currentRowGroup);
            }
            if (device.Type == TypePollingDeviceEnum.Ipc17)
            {
                this.CreateDevicesMainSettingTableSettingIpc17((Ipc17Device)device, currentRowGroup);
            }
            if (device.Type == TypePollingDeviceEnum.Aet)
            {
                this.CreateDevicesMainSettingTableSettingAet((AetDevice)device, currentRowGroup);
            }

            // The polling-TS disable row is added last, after any model-specific rows.
            this.CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }


        public override void CreateDevicesMainSettingTable(Device device)
        {
            // Devices shown as AVR get no main-settings table here. Their content comes only from
            // `CreateDevicesSettingsAvrTable`.
            if (device.AvrVisibility == Visibility.Visible)
            {
                return;
            }

            // A fresh group is created for each device. The base rows are added to it first, then
            // the settings rows, which keeps each device's rows together in that order.
            TableRowGroup currentRowGroup = new TableRowGroup();

            this.CreateDevicesMainSettingTableBase(device, currentRowGroup);
            this.CreateDevicesMainSettingTableSetting(device, currentRowGroup);
        }
    }
}

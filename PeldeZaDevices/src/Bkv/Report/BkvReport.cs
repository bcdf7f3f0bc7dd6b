/*
 * Builds a WPF FlowDocument report of a device's configuration from a BkvViewModel and shows it in
 * the base class's ReportRichTextBox. Init must run first, because it creates the document and the
 * first table. Create then calls the section builders in a fixed order, and each builder fills
 * TableRowGroups using CreateRow, CreateCell and CreateHeaderRow from DeviceReport. The
 * four-argument CreateTableColumns starts a new table in the document. The three-argument overload
 * adds columns and a row group to whichever table ReportTable holds at that moment, so call order
 * decides where those sections land. Several builders are virtual so derived reports can add rows.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Bkv.ViewModel;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using Color = System.Windows.Media.Color;

namespace PeldeZa.Devices.Bkv.Report
{
    public class BkvReport : PeldeZa.Devices.Common.DeviceReport
    {
        /// <summary>
        /// View model that every section reads; set by the one-argument constructor or by Init, and
        /// left null by the parameterless constructor until Init runs.
        /// </summary>
        public BkvViewModel _viewModel;
        /// <summary>
        /// Table that the three-argument CreateTableColumns appends to and whose column count the
        /// heading rows receive; first set by Init and replaced each time the four-argument
        /// overload runs.
        /// </summary>
        protected Table ReportTable;
        /// <summary>
        /// Target total column width; the four-argument CreateTableColumns fills any shortfall with
        /// an extra column.
        /// </summary>
        protected float MaxWidth = 750;

        /// <summary>
        /// Stores the view model only; ReportTable is still unset, so Init is still needed before
        /// Create.
        /// </summary>
        public BkvReport(BkvViewModel viewModel) : base()
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Leaves the view model unset; Init supplies it.
        /// </summary>
        public BkvReport() : base()
        { }

        /// <summary>
        /// Must run before Create: replaces the view model, builds a new FlowDocument holding one
        /// empty table, and attaches that document to ReportRichTextBox, so a second call starts
        /// the report over.
        /// </summary>
        public void Init(BkvViewModel viewModel)
        {
            _viewModel = viewModel;

            ReportTable = new Table();
            flowDocument = new FlowDocument();
            flowDocument.Blocks.Add(ReportTable);

            ReportRichTextBox.Document = flowDocument;
        }

        /// <summary>
        /// The info and common sections share Init's table. Each later section opens its own table,
        /// except the per-port and RS-485-2 parts, which append to the latest one.
        /// </summary>
        public override void Create()
        {
            CreateInfoAboutDeviceTable();
            CreateCommonTable();
            CreateNetworkTable();
            CreateSntpSettings();
            CreatePortsTable();
            CreateChannelsTable();
            CreateTcpClientsPortRange();
        }

        /// <summary>
        /// Appends count equal-width columns to the current ReportTable without creating a table,
        /// then attaches the row group. Columns accumulate: Init's table gets 2 columns of 300 from
        /// the info section and 2 more from CreateCommonTable, so the common section's headings see
        /// 4.
        /// </summary>
        public virtual void CreateTableColumns(int count, int width, TableRowGroup currentRowGroup)
        {
            for (var i = 0; i < count; i++)
            {
                var column = new TableColumn {Width = new GridLength(width)};
                ReportTable.Columns.Add(column);
            }
            
            ReportTable.RowGroups.Add(currentRowGroup);
        }

        /// <summary>
        /// Starts a new table with ColumnCount + 1 columns: a label column of widthFirstColumn and
        /// ColumnCount value columns of WidthColumn. If their sum is under MaxWidth, a filler
        /// column takes the rest. For example, 2 LANs at 200/100 sum to 400, so a 350 filler makes
        /// 4 columns; 7 channels at 125/100 sum to 825 and get no filler.
        /// </summary>
        public virtual void CreateTableColumns(int ColumnCount, int widthFirstColumn, int WidthColumn,  TableRowGroup currentRowGroup)
        {
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);

            double realWidth = 0;
            // The + 1 reserves index 0 for the label column.
            for (var i = 0; i < ColumnCount + 1; i++)
            {
                TableColumn column = new TableColumn();
                if (i == 0)
                {
                    column.Width = new GridLength(widthFirstColumn);
                }
                else
                {
                    column.Width = new GridLength(WidthColumn);
                }
                realWidth += column.Width.Value;
                ReportTable.Columns.Add(column);
            }
            // The filler brings narrow tables up to 750 in total; later heading rows include it in
            // ReportTable.Columns.Count.
            if (realWidth < MaxWidth)
            {
                TableColumn column = new TableColumn();
                column.Width = new GridLength((MaxWidth - realWidth));
                ReportTable.Columns.Add(column);
            }

            ReportTable.RowGroups.Add(currentRowGroup);
        }

        /// <summary>
        /// Title block and device identity rows. They go into Init's table through the appending
        /// overload, so this must be the first section after Init.
        /// </summary>
        public void CreateInfoAboutDeviceTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format("{0} {1}", Localization.ConfigurationInformationReport, OEM.Encs2), 20, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            // The generation time is read from the local clock when this runs and formatted by the
            // current culture.
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format("{0}: {1}", Localization.Generated, DateTime.Now), 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.IedInformation), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            TableRow row = CreateRow(string.Format(Localization.Modification), _viewModel.DeviceName);
            currentRowGroup.Rows.Add(row);

            row = CreateRow(string.Format(Localization.SerialNumber), _viewModel.deviceInformation.serialNumberString);
            currentRowGroup.Rows.Add(row);

            row = CreateRow(string.Format(Localization.FirmwareVersion), _viewModel.deviceInfo.version.ShortFormat);
            currentRowGroup.Rows.Add(row);

            row = CreateRow("Hardware version", _viewModel.deviceInformation.hardwareVersionString);
            currentRowGroup.Rows.Add(row);

            // Each extra name/value pair from the device info becomes one two-cell row, in the
            // order GetAdditionalProperties yields them; an empty sequence adds no rows.
            foreach(var item in _viewModel.devInfo.GetAdditionalProperties())
            {
                row = CreateRow(item.name, item.value);
                currentRowGroup.Rows.Add(row);
            }
        }

        /// <summary>
        /// Writes into the caller's row group, which CreateCommonTable supplies; overrides can add
        /// rows before or after the base call.
        /// </summary>
        public virtual void CreateTableCommon(TableRowGroup currentRowGroup)
        {

            // Spacer, heading, spacer is the pattern every section heading follows here. The
            // middle argument is 15 for section headings, 20 for the report title and 10 for
            // spacers.
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.GeneralSettings), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            TableRow row = CreateRow(string.Format(Localization.Description), _viewModel.Common.Info);
            currentRowGroup.Rows.Add(row);

            row = CreateRow(string.Format(Localization.Password), _viewModel.Common.Password);
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Virtual so a derived report can place its own rows ahead of or after this heading block.
        /// </summary>
        public virtual void CreateTableSynchSetting(TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.SyncSettings), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            // This row's label comes from the view model's tooltip text, not from a localized
            // resource.
            TableRow row = CreateRow(_viewModel.Common.SynhTimeWithoutSatelliteToolTip, GetBooleanSymbol(_viewModel.Common.SynhTimeWithoutSatellite));
            currentRowGroup.Rows.Add(row);

            row = CreateRow(string.Format(Localization.SynchronizationInLocalTimeFt3Iec101),
                GetBooleanSymbol(_viewModel.Common.synh_ft3_in_local_time));
            currentRowGroup.Rows.Add(row);

            // The time zone offset is shown as the view model holds it, with no formatting here.
            row = CreateRow(string.Format(Localization.TimeZoneOffset), _viewModel.Common.TimeZone);
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Baud rate, parity and the two offsets relative to the satellite PPS signal, all appended
        /// to the given group.
        /// </summary>
        public virtual void CreateTableGlonnasGpsSetting(TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.GlonassGpsSettings), 15,
                ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            TableRow row = CreateRow(string.Format(Localization.BaudrateWithUnitBod),
                _viewModel.Common.GpsUart.Baudrate.ToString());
            currentRowGroup.Rows.Add(row);

            row = CreateRow(string.Format(Localization.Even),
                _viewModel.Common.GpsUart.Parity.GetDescription());
            currentRowGroup.Rows.Add(row);

            row = CreateRow(
                string.Format(Localization
                    .AdvanceIrigAFromPpsSignalComingFromTheGlonassOrGpsWithUnitNs),
                _viewModel.Common.ShiftIRIGaFromGpsPpsString.ToString());
            currentRowGroup.Rows.Add(row);


            row = CreateRow(
                string.Format(Localization
                    .CpuPpsOffsetFromPpsSignalComingFromTheGlonassOrGpsWithUnitNs),
                _viewModel.Common.ShiftCpuPpsFromGpsPpsString.ToString());
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// RS-485-2 output settings, added through the appending overload. In Create they therefore
        /// join whichever table CreatePortsTable created last: the ports table or a devices table.
        /// </summary>
        public virtual void CreateTableRs485_2Setting()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 200, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format("RS-485-2"), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            TableRow row =
                CreateRow(
                    string.Format(Localization
                        .AdvanceIrigAFromPpsSignalComingFromTheGlonassOrGpsWithUnitNs),
                    _viewModel.Common.ShiftIRIGaFromGpsPpsString);
            currentRowGroup.Rows.Add(row);

            // The shown text is the ShortDescription of the OutputPortSignalTypeItems entry for
            // the selected signal type.
            row =
                CreateRow(
                    string.Format(Localization.SignalSource),
                    _viewModel.Common.OutputPortSignalTypeItems[_viewModel.Common.OutputPortSignalType].ShortDescription
                    );
            currentRowGroup.Rows.Add(row);

            // The IRIG type row is written only for the IRIG signal type; other types show just
            // the source.
            if (_viewModel.Common.OutputPortSignalType == SignalTypePortRs485.IRIG)
            {
                row =
                        CreateRow(
                            string.Format(Localization.IrigType),
                            _viewModel.Common.OutputPortSignalIrigTypeItems[_viewModel.Common.OutputPortSignalIrigType].ShortDescription
                            );
                currentRowGroup.Rows.Add(row);
            }
        }

        /// <summary>
        /// One row group carries four sub-sections in this order: general, synchronization, PPS and
        /// GLONASS/GPS. It appends to Init's table, which then has 4 columns.
        /// </summary>
        public virtual void CreateCommonTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);

            CreateTableCommon(currentRowGroup);
            CreateTableSynchSetting(currentRowGroup);
            CreateTablePpsSetting(currentRowGroup);
            CreateTableGlonnasGpsSetting(currentRowGroup);
        }

        /// <summary>
        /// Private and non-virtual, unlike its neighbours, so derived reports cannot replace the
        /// PPS rows.
        /// </summary>
        private void CreateTablePpsSetting(TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.PpsSettings), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            TableRow row = new TableRow();

            row = CreateRow(string.Format(Localization.PulseLengthWithUnitNs), _viewModel.Common.LengthOfCpuGpsString);
            currentRowGroup.Rows.Add(row);

            row = CreateRow(string.Format(Localization.CpuPpsForwardOrReversePolarity),
                GetBooleanSymbol(_viewModel.Common.CPU_PPS_inverse));
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// One value column per LAN. Every row is a label cell followed by one cell per NetWorkLans
        /// entry in the same order, so values line up with their columns.
        /// </summary>
        public virtual void CreateSntpSettings()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.Network.NetWorkLans.Count, 200, 100, currentRowGroup);

            // The group given to CreateTableColumns stays empty; the rows go into this second
            // group, added right after it.
            currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup); 

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.ConfiguringNtp), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            TableRow row = new TableRow();

            // The ?? "" makes sure CreateCell gets an empty string, not null, when the resource is
            // missing.
            row.Cells.Add(CreateCell(Localization.EnableSNtpServer ?? ""));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.Ntp.Enable_NTP_server)));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.SNtpPort ?? ""));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ntp.OverwriteNtpPortString));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(Localization.EnableSNtpMulticastMode ?? ""));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.Ntp.Send_multicast_NTP_time)));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            // Leading spaces indent the multicast sub-settings under the multicast switch row.
            row.Cells.Add(CreateCell("   IP Multicast SNTP"));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ntp.NTP_multicast.IPstring));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell("   MAC Multicast SNTP"));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ntp.MAC_multicast.MACstring));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell("   " + Localization.SntpMultiCastSendingTime));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Ntp.TimeToSendMulticastString));
            }
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Network section in its own table: a label column, one column per LAN, and a filler
        /// column when the table is narrow.
        /// </summary>
        public void CreateNetworkTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.Network.NetWorkLans.Count, 200, 100, currentRowGroup);

            // An empty row is added ahead of the heading block.
            TableRow row = new TableRow();
            currentRowGroup.Rows.Add(row);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.Network), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            row = new TableRow();

            // The blank corner cell keeps each LAN name above its value column.
            row.Cells.Add(CreateCell(""));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.Name));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();

            row.Cells.Add(CreateCell(string.Format(Localization.IpAddress)));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(item.MyIP.IPstring));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(string.Format(Localization.EnableDhcp)));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.EnableDHCP)));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(string.Format(Localization.EnableNetBiosName)));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.EnableNetBiosName)));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(string.Format("   {0}", Localization.Default)));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                row.Cells.Add(CreateCell(GetBooleanSymbol(item.DefaultNetBiosName)));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(string.Format("   {0}", Localization.NetBiosName)));
            foreach (var item in _viewModel.Network.NetWorkLans)
            {
                // The default name is a fixed prefix plus the serial number left-padded with '0'
                // to 4 characters, so serial "27" gives prefix + "0027". A longer serial is kept
                // whole, and without a serial a shorter prefix alone is used.
                string netbios = _viewModel.deviceInformation.isSerialNumberSpecified
                    ? "ENKS2BKVN" +
                      _viewModel.deviceInformation.serialNumberString.PadLeft(4, '0')
                    : "ENKS2BKV";
                // The stored NetBiosName is shown only when the default name is off.
                string netbios_name = item.DefaultNetBiosName ? netbios : item.NetBiosName;
                CreateCellInRow(row, netbios_name);
            }
            currentRowGroup.Rows.Add(row);

            // PRP is a device-wide setting: one value cell follows the label instead of one per
            // LAN.
            row = new TableRow();
            row.Cells.Add(CreateCell("PRP"));
            CreateCellInRow(row, GetBooleanSymbol(_viewModel.Network.Prp.EnablePrp)
            );
            currentRowGroup.Rows.Add(row);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
        }

        /// <summary>
        /// The ports table has 2 value columns at 200/100/100, which is 400 wide, plus a 350
        /// filler. Each port then appends its rows through CreatePortTable, which adds 2 more
        /// columns to the current table. A port's devices table starts a new table, so the next
        /// port's rows land there.
        /// </summary>
        public void CreatePortsTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 200, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.Ports), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            // Port settings come first. The device list is attempted only when the port has
            // devices, and CreateDevicesTable may still skip it.
            foreach (var item in _viewModel.UartPorts)
            {
                CreatePortTable(item);

                if (item.Devices.Count > 0)
                    CreateDevicesTable(item);
            }

            CreateTableRs485_2Setting();
        }

        /// <summary>
        /// Appends two 200-wide columns and a row group to the current table, then lists baud rate,
        /// parity and synchronization. The NMEA rows and the FT3/IEC 101 rows exclude each other:
        /// with NMEA on, the FT3 and broadcast rows are left out.
        /// </summary>
        public void CreatePortTable(PortUart port)
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 200, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(port.Name, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));

            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.Baudrate), port.Uart.Baudrate.ToString()));
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.Even), port.Uart.Parity.GetDescription()));
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.NmeaSynchronization),GetBooleanSymbol(port.Synch.SynchNmea)));
            
            if (port.Synch.SynchNmea)
            {
                currentRowGroup.Rows.Add(CreateRow(string.Format("   {0}", Localization.IntervalWithUnitSec),
                    port.Synch.NmeaOptions.IntervalString));
                currentRowGroup.Rows.Add(CreateRow(string.Format("   {0}", Localization.RmcFrame),
                    GetBooleanSymbol(port.Synch.NmeaOptions.RMC)));
                currentRowGroup.Rows.Add(CreateRow(string.Format("   {0}", Localization.ZdaFrame),
                    GetBooleanSymbol(port.Synch.NmeaOptions.ZDA)));
                // The time format text is the TimeVerItems entry at the index held by TimeVer.
                currentRowGroup.Rows.Add(CreateRow(string.Format("   {0}", Localization.TimeFormat),
                    port.Synch.NmeaOptions.TimeVerItems[port.Synch.NmeaOptions.TimeVer]));
            }

            if (!port.Synch.SynchNmea)
            {
                currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.Ft3Synchronization), GetBooleanSymbol(port.Synch.SynchFT3)));
                currentRowGroup.Rows.Add(CreateRow(string.Format("{0} ({1})", Localization.BroadcastSynchronization, Localization.Iec101), GetBooleanSymbol(port.Synch.SynhIec101Broadcast)));

                // The IEC 101 interval and block structure rows follow only when broadcast
                // synchronization is on.
                if (port.Synch.SynhIec101Broadcast)
                {
                    currentRowGroup.Rows.Add(CreateRow(string.Format("   {0}", Localization.IntervalWithUnitMin), port.Synch.Iec101Options.IntervalString));
                    currentRowGroup.Rows.Add(CreateRow(string.Format("   {0}", Localization.BlockDataStructure), port.Synch.Iec101Options.BlockDataStructure.GetDescription()));
                }
            }
        }

        /// <summary>
        /// Lists a port's IEC 101 devices in a new table. Five value columns of 100 after a 100
        /// label column make 600, so a 150 filler gives 7 columns. Nothing is written when NMEA or
        /// IEC 101 broadcast synchronization is on.
        /// </summary>
        public void CreateDevicesTable(PortUart port)
        {
            if (port.Synch.SynchNmea || port.Synch.SynhIec101Broadcast)
                return;

            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(5, 100, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Format("{0} ({1})", Localization.ListSyncedIeds, Localization.Iec101), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            // The column heading row has five cells, in the same order as the cells of each device
            // row below.
            TableRow tableRow = new TableRow();
            tableRow.Cells.Add(CreateCell(string.Format(Localization.Ied)));
            tableRow.Cells.Add(CreateCell(string.Format(Localization.Address)));
            tableRow.Cells.Add(CreateCell(string.Format(Localization.Structure)));
            tableRow.Cells.Add(CreateCell(string.Format(Localization.Timeout)));
            tableRow.Cells.Add(CreateCell(string.Format(Localization.LocalTime)));
            currentRowGroup.Rows.Add(tableRow);


            foreach (var item in port.Devices)
            {
                tableRow = new TableRow();
                tableRow.Cells.Add(CreateCell(item.Name));
                tableRow.Cells.Add(CreateCell(item.AddressString));
                tableRow.Cells.Add(CreateCell(item.BlockDataStruct.GetDescription()));
                tableRow.Cells.Add(CreateCell(item.TimeoutAfterReceiveString));
                tableRow.Cells.Add(CreateCell(GetBooleanSymbol(item.LocalTime)));
                currentRowGroup.Rows.Add(tableRow);
            }
        }

        /// <summary>
        /// Remote-configuration clients in a new table, one column per channel after a 125 label
        /// column; for example, 4 channels sum to 525 and get a 225 filler. A second row group in
        /// the same table then holds the IEC 104 parameters.
        /// </summary>
        public void CreateChannelsTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.Channels.Count, 125, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(Localization.ClientsForWhichRemoteConfigurationIsAllowed, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            TableRow row = new TableRow();
            // These cells use the CreateCell overload that takes a second argument, here 8.
            row.Cells.Add(CreateCell(String.Empty, 8));
            foreach (var item in _viewModel.Channels)
            {
                row.Cells.Add(CreateCell(item.Name, 8));
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(string.Format(Localization.IpAddress, 8)));
            foreach (var item in _viewModel.Channels)
            {
                // A channel without an IP still gets an empty cell, so later cells stay under the
                // right channel.
                if (item.IP != null)
                {
                    row.Cells.Add(CreateCell(item.IP.IPstring, 8));
                }
                else
                {
                    row.Cells.Add(CreateCell(string.Empty, 8));
                }
            }
            currentRowGroup.Rows.Add(row);

            row = new TableRow();
            row.Cells.Add(CreateCell(string.Format(Localization.Port, 8)));
            foreach (var item in _viewModel.Channels)
            {
                row.Cells.Add(CreateCell(item.PortString, 8));
            }
            currentRowGroup.Rows.Add(row);

            // The IEC 104 block shares the channel table's columns, but its rows are two-cell
            // label/value rows.
            currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(Localization.ConfiguringIec104, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            row = new TableRow();
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.Iec104K), _viewModel.Channels104Settings.KString));
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.Iec104W), _viewModel.Channels104Settings.WString));
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.T1WithUnitSec), _viewModel.Channels104Settings.T1String));
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.T2WithUnitSec), _viewModel.Channels104Settings.T2String));
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.T3WithUnitSec), _viewModel.Channels104Settings.T3String));
        }

        /// <summary>
        /// Client port range in a new table: 125 + 100 + 100 = 325, so a 425 filler follows. The
        /// start and end ports each get one label/value row.
        /// </summary>
        public virtual void CreateTcpClientsPortRange()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 125, 100, currentRowGroup);

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(Localization.RangeOfPortsForClients, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.StartPortRangeForClients), _viewModel.ClientsSettings.EphemeralPortStart.ToString()));
            currentRowGroup.Rows.Add(CreateRow(string.Format(Localization.EndPortRangeForClients), _viewModel.ClientsSettings.EphemeralPortEndString.ToString()));
        }
    }
}

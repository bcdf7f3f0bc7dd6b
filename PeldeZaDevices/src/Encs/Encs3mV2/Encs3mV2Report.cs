using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Report of an Encs3mV2/V3 device: the device's settings as tables of a FlowDocument, one
    /// table per section. Each version's report overrides the rows it adds or orders otherwise.
    /// </summary>
    public class Encs3mV2Report : DeviceReport
    {
        protected Encs3mV2ViewModel _viewModel;

        /// <summary>
        /// The table the current section writes into.
        /// </summary>
        public Table ReportTable { get; set; }

        /// <summary>
        /// Printable width of a table; narrower tables get a filler column.
        /// </summary>
        public double MaxWidth { get; set; } = 700;

        public virtual void Init(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Starts a new table of the given columns (the first one wider) with the row group.
        /// </summary>
        public void CreateTableColumns(int columnCount, double firstWidth, double width, TableRowGroup currentRowGroup)
        {
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            double tableSizeAll = 0;
            for (int i = 0; i < columnCount; i++)
            {
                var column = new TableColumn { Width = new GridLength(i == 0 ? firstWidth : width) };
                tableSizeAll += column.Width.Value;
                ReportTable.Columns.Add(column);
            }
            if (tableSizeAll < MaxWidth)
            {
                ReportTable.Columns.Add(new TableColumn { Width = new GridLength(MaxWidth - tableSizeAll) });
            }
            ReportTable.RowGroups.Add(currentRowGroup);
        }

        public void CreateTableColumns(int columnCount, double width, TableRowGroup currentRowGroup)
        {
            CreateTableColumns(columnCount, width, width, currentRowGroup);
        }

        protected void CreateTitle(TableRowGroup currentRowGroup, string title)
        {
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(title, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
        }

        /// <summary>
        /// The order of the calls is the order of the tables in the document.
        /// </summary>
        public override void Create()
        {
            CreateInfoAboutDeviceTable();
            CreateCommonTable();
            CreateNetworkTable();
            CreatePortsTable();
            CreateGroupsTable();
            CreateGroupTypeKadrTable();
            CreateGroupAdaptiveAlgoritmsTable();
            CreateGroupPeriodicAlgoritmsTable();
            CreateDevicesTable();
            CreateReservDevicesTable();
            CreateDevicesSettingsTable();
            CreateChannelsTable();
            CreateChannelAlgoritmTable();
            CreateChannelKadrTypeTable();
            CreateAddressingTable();
        }

        #region Device and common

        public virtual void CreateInfoAboutDeviceTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, 300, currentRowGroup);
            CreateTitle(currentRowGroup, _viewModel.DeviceName);
            var information = _viewModel.deviceInformation;
            currentRowGroup.Rows.Add(CreateRow(Localization.Type, _viewModel.deviceInfo?.version?.ToString() ?? string.Empty));
            if (information != null)
            {
                currentRowGroup.Rows.Add(CreateRow("S/N", information.serialNumberString));
            }
        }

        public virtual void CreateCommonTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, 300, currentRowGroup);
            CreateTitle(currentRowGroup, Localization.Settings);
            CreateCommonTableSettings(currentRowGroup);
        }

        public virtual void CreateCommonTableSettings(TableRowGroup currentRowGroup)
        {
            CreateCommonTableSettingsMain(currentRowGroup);
        }

        public virtual void CreateCommonTableSettingsMain(TableRowGroup currentRowGroup)
        {
            var common = _viewModel.Common;
            currentRowGroup.Rows.Add(CreateRow(common.InfoDescription, common.Info));
            currentRowGroup.Rows.Add(CreateRow(common.TimeSourceDescription, common.TimeSource.ToString()));
            currentRowGroup.Rows.Add(CreateRow(common.CommonAskTimeDescription, common.CommonAskTimeString));
        }

        #endregion

        #region Network

        public virtual void CreateNetworkTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.NetWorkLans.ListNetWorkLans.Count + 1, 200, 150, currentRowGroup);
            CreateTitle(currentRowGroup, Localization.Network);
            CreateNetworkTableSettings(currentRowGroup);
        }

        public virtual void CreateNetworkTableSettings(TableRowGroup currentRowGroup)
        {
            CreateNetworkTableSettingsLan(currentRowGroup);
            CreateNetworkTableSettingsIec104(currentRowGroup);
            CreateNetworkTableSettingsEphemeralPort(currentRowGroup);
        }

        public virtual void CreateNetworkTableSettingsLan(TableRowGroup currentRowGroup)
        {
            CreateNetworkTableSettingsLanName(currentRowGroup);
            CreateNetworkTableSettingsLanIp(currentRowGroup);
            CreateNetworkTableSettingsLanEnableDhcp(currentRowGroup);
            CreateNetworkTableSettingsLanEnableNetBiosName(currentRowGroup);
            CreateNetworkTableSettingsLanDefaultNetBiosNameEnable(currentRowGroup);
            CreateNetworkTableSettingsLanNetBiosName(currentRowGroup);
        }

        /// <summary>
        /// One row with a cell per LAN, in the order of ListNetWorkLans.
        /// </summary>
        protected void CreateLanRow(TableRowGroup currentRowGroup, string description, Func<NetWorkLan, string> value)
        {
            var row = new TableRow();
            CreateCellInRow(row, description);
            foreach (NetWorkLan lan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                CreateCellInRow(row, value(lan));
            }
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateNetworkTableSettingsLanName(TableRowGroup currentRowGroup)
        {
            CreateLanRow(currentRowGroup, Localization.Interface, lan => lan.Name);
        }

        public virtual void CreateNetworkTableSettingsLanIp(TableRowGroup currentRowGroup)
        {
            CreateLanRow(currentRowGroup, Localization.IpAddress, lan => lan.MyIP?.IPstring);
        }

        public virtual void CreateNetworkTableSettingsLanEnableDhcp(TableRowGroup currentRowGroup)
        {
            CreateLanRow(currentRowGroup, "DHCP", lan => GetBooleanSymbol(lan.EnableDHCP));
        }

        public virtual void CreateNetworkTableSettingsLanEnableNetBiosName(TableRowGroup currentRowGroup)
        {
            CreateLanRow(currentRowGroup, "NetBIOS", lan => GetBooleanSymbol(lan.EnableNetBiosName));
        }

        public virtual void CreateNetworkTableSettingsLanDefaultNetBiosNameEnable(TableRowGroup currentRowGroup)
        {
            CreateLanRow(currentRowGroup, "NetBIOS (default)", lan => GetBooleanSymbol(lan.DefaultNetBiosName));
        }

        public virtual void CreateNetworkTableSettingsLanNetBiosName(TableRowGroup currentRowGroup)
        {
            CreateLanRow(currentRowGroup, "NetBIOS name", lan => lan.NetBiosName);
        }

        public virtual void CreateNetworkTableSettingsIec104(TableRowGroup currentRowGroup)
        {
            foreach (var settings in _viewModel.Channels104Settings)
            {
                currentRowGroup.Rows.Add(CreateRow($"IEC 104 {settings.Name}", $"k={settings.K}, w={settings.W}, t1={settings.T1}, t2={settings.T2}, t3={settings.T3}"));
            }
        }

        public virtual void CreateNetworkTableSettingsEphemeralPort(TableRowGroup currentRowGroup)
        {
            var clients = _viewModel.ClientsSettings;
            currentRowGroup.Rows.Add(CreateRow(clients.EphemeralPortDescription, $"{clients.EphemeralPortStartString} - {clients.EphemeralPortEndString}"));
        }

        #endregion

        #region Ports

        public virtual void CreatePortsTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(6, 150, 100, currentRowGroup);
            CreateTitle(currentRowGroup, Localization.Ports);
            foreach (var port in _viewModel.AsyncPorts.ListAsyncPorts)
            {
                var row = new TableRow();
                CreateCellInRow(row, port.Name);
                CreateCellInRow(row, port.Baudrate.ToString());
                CreateCellInRow(row, port.Parity.ToString());
                CreateCellInRow(row, port.DataBits.ToString());
                CreateCellInRow(row, port.StopBits.ToString());
                CreateCellInRow(row, port.Rs485DelayString);
                currentRowGroup.Rows.Add(row);
            }
            foreach (var port in _viewModel.UdpPorts.ListUdpPorts)
            {
                var row = new TableRow();
                CreateCellInRow(row, port.Name);
                CreateCellInRow(row, port.IP_broadcast?.IPstring);
                CreateCellInRow(row, port.LocalPortString);
                CreateCellInRow(row, port.RemotePortString);
                CreateCellInRow(row, port.UseVlan ? port.Vlan.ToString() : "-");
                CreateCellInRow(row, GetBooleanSymbol(port.Synhronization));
                currentRowGroup.Rows.Add(row);
            }
        }

        #endregion

        #region Groups

        public virtual void CreateGroupsTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(5, 200, 100, currentRowGroup);
            CreateTitle(currentRowGroup, Localization.Groups);
            foreach (var group in _viewModel.GroupsSettings.Groups)
            {
                var row = new TableRow();
                CreateCellInRow(row, group.Name);
                CreateCellInRow(row, group.GroupType?.ShortDescription ?? string.Empty);
                CreateCellInRow(row, GetBooleanSymbol(group.Sign));
                CreateCellInRow(row, group.CoefTransformationString);
                CreateCellInRow(row, GetBooleanSymbol(group.ConvertToFloat));
                currentRowGroup.Rows.Add(row);
            }
        }

        public virtual void CreateGroupTypeKadrTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(6, 200, 90, currentRowGroup);
            foreach (var group in _viewModel.GroupsSettings.Groups.Where(g => !g.IsTsOprosa))
            {
                for (int i = 0; i < group.ChannelsKadrTypesList.Count; i++)
                {
                    var kadrType = group.ChannelsKadrTypesList[i];
                    var row = new TableRow();
                    CreateCellInRow(row, $"{group.Name} ({Localization.Set} {i + 1})");
                    CreateCellInRow(row, kadrType.PeriodicKadrType?.ShortDescription.ToString() ?? "-");
                    CreateCellInRow(row, kadrType.BackgroundKadrType?.ShortDescription.ToString() ?? "-");
                    CreateCellInRow(row, kadrType.AdaptiveKadrType?.ShortDescription.ToString() ?? "-");
                    CreateCellInRow(row, kadrType.Command100KadrType?.ShortDescription.ToString() ?? "-");
                    CreateCellInRow(row, kadrType.Command101KadrType?.ShortDescription.ToString() ?? "-");
                    currentRowGroup.Rows.Add(row);
                }
            }
        }

        public virtual void CreateGroupAdaptiveAlgoritmsTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(5, 200, 100, currentRowGroup);
            foreach (var group in _viewModel.GroupsSettings.Groups)
            {
                foreach (var settings in group.AdaptiveAlgoritmSettings)
                {
                    var row = new TableRow();
                    CreateCellInRow(row, $"{group.Name} {settings.Name}");
                    CreateCellInRow(row, settings.EnableAbsolutAlgoritm ? settings.DeltaAbsolutString : "-");
                    CreateCellInRow(row, settings.EnableRelativeAlgoritm ? settings.DeltaRelativeString : "-");
                    CreateCellInRow(row, settings.EnableLimitAlgoritm ? settings.UpperBoundString : "-");
                    CreateCellInRow(row, settings.EnableLimitAlgoritm ? settings.LowerBoundString : "-");
                    currentRowGroup.Rows.Add(row);
                }
            }
        }

        public virtual void CreateGroupPeriodicAlgoritmsTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, 150, currentRowGroup);
            foreach (var group in _viewModel.GroupsSettings.Groups)
            {
                foreach (var settings in group.PeriodicAlgoritmSettings)
                {
                    currentRowGroup.Rows.Add(CreateRow($"{group.Name} {settings.Name}", settings.TimeTransmitString));
                }
            }
        }

        #endregion

        #region Devices

        public virtual void CreateDevicesTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(4, 150, 150, currentRowGroup);
            CreateTitle(currentRowGroup, Localization.Ieds);
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                var row = new TableRow();
                CreateCellInRow(row, device.Name);
                CreateCellInRow(row, device.TypeString);
                CreateCellInRow(row, device.Port?.Description ?? string.Empty);
                CreateCellInRow(row, device.Description ?? string.Empty);
                currentRowGroup.Rows.Add(row);
            }
        }

        public virtual void CreateReservDevicesTable()
        {
            if (_viewModel.Devices.ListReserveDevices.Count == 0) return;
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(4, 150, 150, currentRowGroup);
            foreach (var device in _viewModel.Devices.ListReserveDevices)
            {
                var row = new TableRow();
                CreateCellInRow(row, device.Name);
                CreateCellInRow(row, device.TypeString);
                CreateCellInRow(row, device.Port?.Description ?? string.Empty);
                CreateCellInRow(row, device.ReserveDevice?.Name ?? string.Empty);
                currentRowGroup.Rows.Add(row);
            }
        }

        public virtual void CreateDevicesSettingsTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateDevicesSettingsTableBase(currentRowGroup);
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                CreateDevicesMainSettingTable(device);
                CreateDevicesParametersTable(device);
            }
        }

        public virtual void CreateDevicesSettingsTableBase(TableRowGroup currentRowGroup)
        {
            CreateTableColumns(2, 300, 300, currentRowGroup);
        }

        public virtual void CreateDevicesMainSettingTable(Device device)
        {
            var currentRowGroup = new TableRowGroup();
            CreateDevicesMainSettingTableBase(device, currentRowGroup);
            CreateDevicesMainSettingTableSetting(device, currentRowGroup);
        }

        public virtual void CreateDevicesMainSettingTableBase(Device device, TableRowGroup currentRowGroup)
        {
            CreateTableColumns(2, 300, 300, currentRowGroup);
            CreateTitle(currentRowGroup, $"{Localization.Settings} {device.Name}");
        }

        public virtual void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingIP(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingEnable101(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingSynch(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingStartAdrTs(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTs(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingStartAdrTi(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTi(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingStartAdrTu(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTu(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingPassword(device, currentRowGroup);
        }

        public virtual void CreateDevicesMainSettingTableSettingType(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(device.TypeDescription, device.TypeString));
        }

        public virtual void CreateDevicesMainSettingTableSettingDescription(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(device.DescriptionDescription, device.Description ?? string.Empty));
        }

        public virtual void CreateDevicesMainSettingTableSettingIP(Device device, TableRowGroup currentRowGroup)
        {
            if (device.IpVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(device.IpDescription, device.IP?.IPstring));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingTimeoutAfterReceive(Device device, TableRowGroup currentRowGroup)
        {
            if (device.TimeoutAfterReceiveVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Time, device.TimeoutAfterReceiveString));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingIec101(Device device, TableRowGroup currentRowGroup)
        {
            if (device.IsHasAddress)
            {
                currentRowGroup.Rows.Add(CreateRow("IEC 101", device.DeviceAddressString));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingEnable101(Device device, TableRowGroup currentRowGroup)
        {
            if (device.Enable101Visibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow("IEC 101", GetBooleanSymbol(device.Enable101)));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingSynch(Device device, TableRowGroup currentRowGroup)
        {
            if (device.EnableSynchVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(device.EnableSynchToolTip, GetBooleanSymbol(device.EnableSynch)));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTs(Device device, TableRowGroup currentRowGroup)
        {
            if (device.StartAdrTsVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Ts, device.StartAdrTs.ToString()));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTs(Device device, TableRowGroup currentRowGroup)
        {
            if (device.NumTsVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Ts, device.NumTsString));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTsOprosa(Device device, TableRowGroup currentRowGroup)
        {
            if (device.StartAdrTsOprosaVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.TsState, device.StartAdrTsOprosa.ToString()));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTsOprosa(Device device, TableRowGroup currentRowGroup)
        {
            if (device.NumTsOprosaVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.TsState, device.NumTsOprosa.ToString()));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTi(Device device, TableRowGroup currentRowGroup)
        {
            if (device.StartAdrTiVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Ti, device.StartAdrTi.ToString()));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTi(Device device, TableRowGroup currentRowGroup)
        {
            if (device.NumTiVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Ti, device.NumTiString));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTu(Device device, TableRowGroup currentRowGroup)
        {
            if (device.StartAdrTuVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Tu, device.StartAdrTu.ToString()));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTu(Device device, TableRowGroup currentRowGroup)
        {
            if (device.NumTuVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Tu, device.NumTuString));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingPassword(Device device, TableRowGroup currentRowGroup)
        {
            if (device.PasswordVisibility == Visibility.Visible)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Password, string.Join(" ", device.Password.Select(b => b.ToString("X2")))));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingModbusSendCommand(ModbusDevice device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(device.SendCommandTiDescription, device.SendCommandTiToolTip));
            currentRowGroup.Rows.Add(CreateRow(device.SendCommandTsDescription, device.SendCommandTsToolTip));
        }

        public virtual void CreateDevicesMainSettingTableSettingModbusTu(ModbusDevice device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.Tu, device.TuType.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingIpc3(Ipc3Device device, TableRowGroup currentRowGroup)
        {
        }

        public virtual void CreateDevicesMainSettingTableSettingIpc17(Ipc17Device device, TableRowGroup currentRowGroup)
        {
        }

        public virtual void CreateDevicesMainSettingTableSettingAet(AetDevice device, TableRowGroup currentRowGroup)
        {
        }

        public virtual void CreateDevicesParametersTable(Device device)
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(4, 250, 120, currentRowGroup);
            CreateDevicesParametersTableSetting(device, currentRowGroup);
        }

        public virtual void CreateDevicesParametersTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            CreateParameter(device, currentRowGroup, new TableRow());
        }

        /// <summary>
        /// One row per parameter of the device: name, type, address, group.
        /// </summary>
        public virtual void CreateParameter(Device device, TableRowGroup currentRowGroup, TableRow currentRow)
        {
            foreach (var parameter in device.Parameters)
            {
                var row = new TableRow();
                CreateCellInRow(row, parameter.AddressName);
                CreateCellInRow(row, parameter.ParameterType.ToString());
                CreateCellInRow(row, parameter.AddressString);
                CreateCellInRow(row, parameter.Group?.Name ?? "-");
                currentRowGroup.Rows.Add(row);
            }
        }

        #endregion

        #region Channels

        public virtual void CreateChannelsTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.ChannelsSetting.Channels.Count + 1, 200, 90, currentRowGroup);
            CreateTitle(currentRowGroup, Localization.Channels);
            CreateChannelsTableSettings(currentRowGroup);
        }

        public virtual void CreateChannelsTableSettings(TableRowGroup currentRowGroup)
        {
            CreateChannelsTableSettingsInterface(currentRowGroup);
            CreateChannelsTableSettingsUart(currentRowGroup);
            CreateChannelsTableSettingsSocket(currentRowGroup);
            CreateChannelsTableSettingsAsdu(currentRowGroup);
            CreateChannelsTableSettingsAdditional(currentRowGroup);
            CreateChannelsTableSettingsAlgoritm(currentRowGroup);
        }

        /// <summary>
        /// One row with a cell per channel, in channel order.
        /// </summary>
        protected void CreateChannelRow(TableRowGroup currentRowGroup, string description, Func<Channel, string> value)
        {
            var row = new TableRow();
            CreateCellInRow(row, description, 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                CreateCellInRow(row, value(channel) ?? string.Empty, 8);
            }
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateChannelsTableSettingsInterface(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, Localization.Interface, c => c.InterfaceName);
            CreateChannelRow(currentRowGroup, Localization.Protocol, c => c.Protocol?.ShortDescription);
        }

        public virtual void CreateChannelsTableSettingsUart(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, "Baudrate", c => c.PortSettings?.Baudrate.ToString());
        }

        public virtual void CreateChannelsTableSettingsSocket(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, Localization.Role, c => c.PortSettings == null ? c.SocketState.ToString() : string.Empty);
            CreateChannelRow(currentRowGroup, Localization.IpAddress, c => c.PortSettings == null ? c.IP?.IPstring : string.Empty);
            CreateChannelRow(currentRowGroup, Localization.Port, c => c.PortSettings == null ? c.Port.ToString() : string.Empty);
        }

        public virtual void CreateChannelsTableSettingsAsdu(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, "ASDU", c => c.AsduAddress.ToString());
        }

        public virtual void CreateChannelsTableSettingsAdditional(TableRowGroup currentRowGroup)
        {
            CreateChannelsTableSettingsAdditionalConfig(currentRowGroup);
            CreateChannelsTableSettingsAdditionalTu(currentRowGroup);
            CreateChannelsTableSettingsAdditionalSynch(currentRowGroup);
        }

        public virtual void CreateChannelsTableSettingsAdditionalConfig(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, "Config", c => GetBooleanSymbol(c.EnableProgramming));
        }

        public virtual void CreateChannelsTableSettingsAdditionalTu(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, Localization.Tu, c => GetBooleanSymbol(c.EnableTU));
        }

        public virtual void CreateChannelsTableSettingsAdditionalSynch(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, "Synch", c => GetBooleanSymbol(c.EnableSynhTime));
        }

        public virtual void CreateChannelsTableSettingsAlgoritm(TableRowGroup currentRowGroup)
        {
            CreateChannelsTableSettingsAlgoritmMain(currentRowGroup);
        }

        public virtual void CreateChannelsTableSettingsAlgoritmMain(TableRowGroup currentRowGroup)
        {
            CreateChannelRow(currentRowGroup, "Background TI", c => GetBooleanSymbol(c.DisableBackgroundTi));
            CreateChannelRow(currentRowGroup, "Background TS", c => GetBooleanSymbol(c.DisableBackgroundTs));
            CreateChannelRow(currentRowGroup, "Compress", c => GetBooleanSymbol(c.EnableCompressTxAlgoritm));
            CreateChannelRow(currentRowGroup, Localization.TsState, c => GetBooleanSymbol(c.EnableAdaptiveTsOprosa));
        }

        /// <summary>
        /// For each group, the set each channel uses per algorithm (0 = off).
        /// </summary>
        public virtual void CreateChannelAlgoritmTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.ChannelsSetting.Channels.Count + 1, 200, 90, currentRowGroup);
            foreach (var group in _viewModel.GroupsSettings.Groups)
            {
                CreateGroupChannelSetRow(currentRowGroup, $"{group.Name}: adaptive", group.AdaptiveAlgoritmSet);
                CreateGroupChannelSetRow(currentRowGroup, $"{group.Name}: periodic", group.PeriodicAlgoritmSet);
                CreateGroupChannelSetRow(currentRowGroup, $"{group.Name}: background", group.BackgroundAlgoritmSet);
                CreateGroupChannelSetRow(currentRowGroup, $"{group.Name}: 100", group.Command100AlgoritmSet);
                CreateGroupChannelSetRow(currentRowGroup, $"{group.Name}: 101", group.Command101AlgoritmSet);
            }
        }

        public virtual void CreateChannelKadrTypeTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.ChannelsSetting.Channels.Count + 1, 200, 90, currentRowGroup);
            foreach (var group in _viewModel.GroupsSettings.Groups.Where(g => !g.IsTsOprosa))
            {
                CreateGroupChannelSetRow(currentRowGroup, group.Name, group.KadrTypeSet);
            }
        }

        private void CreateGroupChannelSetRow(TableRowGroup currentRowGroup, string description, IEnumerable<GroupChannelSet> sets)
        {
            var row = new TableRow();
            CreateCellInRow(row, description, 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                var set = sets.FirstOrDefault(s => s.Channel == channel);
                CreateCellInRow(row, set?.Index.ToString() ?? "-", 8);
            }
            currentRowGroup.Rows.Add(row);
        }

        #endregion

        #region Addressing

        /// <summary>
        /// The address of every addressed parameter on each channel.
        /// </summary>
        public virtual void CreateAddressingTable()
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(_viewModel.ChannelsSetting.Channels.Count + 2, 150, 80, currentRowGroup);
            foreach (var parameter in _viewModel.ChannelsAdressing.ParametersAdressing)
            {
                var row = new TableRow();
                CreateCellInRow(row, parameter.ParentDevice?.Name ?? string.Empty, 8);
                CreateCellInRow(row, parameter.AddressName, 8);
                foreach (var channelAddress in parameter.ChannelAddresses)
                {
                    CreateCellInRow(row, channelAddress.Enable ? channelAddress.AddressString : "-", 8);
                }
                currentRowGroup.Rows.Add(row);
            }
        }

        #endregion
    }
}

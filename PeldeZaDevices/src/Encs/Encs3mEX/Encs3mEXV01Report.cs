using System.Linq;
using System.Windows.Documents;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Report of the first version: device information, common settings, network, routing,
    /// serial ports, groups, devices, channels, addressing and IEC 61850, in that order.
    /// </summary>
    public class Encs3mEXV01Report : Encs3mEXReport
    {
        private const int LabelWidth = 250;
        private const int ValueWidth = 120;

        public override void Create()
        {
            CreateInfoAboutDeviceTable();
            CreateCommonTable();
            CreateNetworkTable();
            CreateRoutingTable();
            CreatePortsTable();

            CreateGroupsTable();
            CreateGroupTypeKadrTable();
            CreateGroupAdaptiveAlgoritmsTable();
            CreateGroupPeriodicAlgoritmsTable();
            CreateDevicesTable();
            CreateReservDevicesTable();
            CreateDevicesSettingsTable();
            CreateDevicesSettingsAvrTable();
            CreateChannelsTable();
            CreateChannelAlgoritmTable();
            CreateChannelKadrTypeTable();

            CreateAddressingTable();
            CreateIEC61850Table();
        }

        /// <summary>
        /// A new table of a label column and count value columns, headed by a title row.
        /// </summary>
        protected TableRowGroup CreateSection(string title, int count)
        {
            var rowGroup = new TableRowGroup();
            CreateTableColumns(1, LabelWidth, rowGroup);
            for (int i = 0; i < count; i++)
                ReportTable.Columns.Add(new TableColumn { Width = new System.Windows.GridLength(ValueWidth) });
            rowGroup.Rows.Add(CreateHeaderRow(title, 15, ReportTable.Columns.Count));
            return rowGroup;
        }

        #region -- Information about device --

        public virtual void CreateInfoAboutDeviceTable()
        {
            var rowGroup = CreateSection(Localization.ConfigurationInformationReport, 1);
            rowGroup.Rows.Add(CreateRow(Localization.Description, _viewModel.DeviceName ?? string.Empty));
            rowGroup.Rows.Add(CreateRow(Localization.FirmwareVersion, _viewModel.devInfo?.firmwareVersion?.ShortFormat ?? string.Empty));
            rowGroup.Rows.Add(CreateRow(Localization.SerialNumber, _viewModel.devInfo?.serialNumber.ToString() ?? string.Empty));
        }

        #endregion

        #region -- Common --

        public virtual void CreateCommonTable()
        {
            var common = _viewModel.Common;
            if (common == null)
                return;
            var rowGroup = CreateSection(Localization.Description, 1);
            rowGroup.Rows.Add(CreateRow(Localization.Description, common.Info ?? string.Empty));
            rowGroup.Rows.Add(CreateRow(Localization.TimeSource, common.TimeSource.ToString()));
        }

        #endregion

        #region -- Network --

        public virtual void CreateNetworkTable()
        {
            var lans = _viewModel.NetWorkLans?.ListNetWorkLans.Take(_viewModel.NetWorkLans.LanCount).ToList();
            if (lans == null)
                return;
            var rowGroup = CreateSection(Localization.Network, lans.Count);
            var row = new TableRow();
            CreateCellInRow(row, string.Empty);
            lans.ForEach(l => CreateCellInRow(row, l.Name));
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.IpAddress);
            lans.ForEach(l => CreateCellInRow(row, l.MyIP?.IPstring ?? string.Empty));
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.SubnetMask);
            lans.ForEach(l => CreateCellInRow(row, l.Subnet?.IPstring ?? string.Empty));
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Gateway);
            lans.ForEach(l => CreateCellInRow(row, l.Gateway?.IPstring ?? string.Empty));
            rowGroup.Rows.Add(row);
        }

        #endregion

        #region -- Routing --

        public virtual void CreateRoutingTable()
        {
        }

        #endregion

        #region -- Async ports (COM ports) --

        public virtual void CreatePortsTable()
        {
            var ports = _viewModel.AsyncPorts?.ListAsyncPorts;
            if (ports == null || ports.Count == 0)
                return;
            var rowGroup = CreateSection(Localization.Ports, ports.Count);
            CreateUartPortsTable(rowGroup);
        }

        public virtual void CreateUartPortsTable(TableRowGroup currentRowGroup)
        {
            CreateUartPortsTableHeader(currentRowGroup);
            CreateUartPortsTableBaudrate(currentRowGroup);
            CreateUartPortsTableParity(currentRowGroup);
            CreateUartPortsTableSynch(currentRowGroup);
            CreateUartPortsTableRs485Delay(currentRowGroup);
            CreateUartPortsTableRxTrg(currentRowGroup);
        }

        public virtual void CreateUartPortsTableHeader(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, Localization.Port);
            foreach (var port in _viewModel.AsyncPorts.ListAsyncPorts)
                CreateCellInRow(row, port.Name);
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateUartPortsTableBaudrate(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, Localization.Baudrate);
            foreach (var port in _viewModel.AsyncPorts.ListAsyncPorts)
                CreateCellInRow(row, port.Baudrate.ToString());
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateUartPortsTableParity(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, "Parity");
            foreach (var port in _viewModel.AsyncPorts.ListAsyncPorts)
                CreateCellInRow(row, port.Parity.ToString());
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateUartPortsTableSynch(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, Localization.Synchronization);
            foreach (var port in _viewModel.AsyncPorts.ListAsyncPorts)
                CreateCellInRow(row, GetBooleanSymbol(port.Synch));
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateUartPortsTableRs485Delay(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, "RS-485 delay");
            foreach (var port in _viewModel.AsyncPorts.ListAsyncPorts)
                CreateCellInRow(row, port.Rs485Delay.ToString());
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateUartPortsTableRxTrg(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, "RxTRG");
            foreach (var port in _viewModel.AsyncPorts.ListAsyncPorts)
                CreateCellInRow(row, port.RxTrg.ToString());
            currentRowGroup.Rows.Add(row);
        }

        #endregion

        #region -- Groups --

        public virtual void CreateGroupsTable()
        {
            var groups = _viewModel.GroupsSettings?.Groups;
            if (groups == null)
                return;
            var rowGroup = CreateSection(Localization.Groups, 3);
            var header = new TableRow();
            CreateCellInRow(header, Localization.Group);
            CreateCellInRow(header, Localization.Type);
            CreateCellInRow(header, Localization.Coefficient);
            CreateCellInRow(header, Localization.IgnoreSign);
            rowGroup.Rows.Add(header);
            foreach (var group in groups)
            {
                var row = new TableRow();
                CreateCellInRow(row, group.Name ?? string.Empty);
                CreateCellInRow(row, group.IsTsOprosa ? string.Empty : group.GroupType?.Description ?? string.Empty);
                CreateCellInRow(row, group.CoefTransformationString);
                CreateCellInRow(row, GetBooleanSymbol(!group.Sign));
                rowGroup.Rows.Add(row);
            }
        }

        public virtual void CreateGroupTypeKadrTable()
        {
        }

        public virtual void CreateGroupAdaptiveAlgoritmsTable()
        {
            var groups = _viewModel.GroupsSettings?.Groups;
            if (groups == null)
                return;
            var rowGroup = CreateSection(Localization.SporadicAlgorithm, 4);
            foreach (var group in groups)
            {
                foreach (var set in group.AdaptiveAlgoritmSettings)
                {
                    var row = new TableRow();
                    CreateCellInRow(row, $"{group.Name} {set.Name}");
                    CreateCellInRow(row, set.EnableAbsolutAlgoritm ? set.DeltaAbsolutString : "-");
                    CreateCellInRow(row, set.EnableRelativeAlgoritm ? set.DeltaRelativeString : "-");
                    CreateCellInRow(row, set.EnableLimitAlgoritm ? set.LowerBoundString : "-");
                    CreateCellInRow(row, set.EnableLimitAlgoritm ? set.UpperBoundString : "-");
                    rowGroup.Rows.Add(row);
                }
            }
        }

        public virtual void CreateGroupPeriodicAlgoritmsTable()
        {
            var groups = _viewModel.GroupsSettings?.Groups;
            if (groups == null)
                return;
            var rowGroup = CreateSection(Localization.PeriodicAlgorithm, 1);
            foreach (var group in groups)
            {
                foreach (var set in group.PeriodicAlgoritmSettings)
                    rowGroup.Rows.Add(CreateRow($"{group.Name} {set.Name}", set.TimeTransmitString));
            }
        }

        #endregion

        #region -- Devices --

        public virtual void CreateDevicesTable()
        {
            var devices = _viewModel.Devices?.ListDevices;
            if (devices == null)
                return;
            var rowGroup = CreateSection(Localization.IedInformation, 4);
            foreach (var device in devices)
            {
                var row = new TableRow();
                CreateCellInRow(row, device.Name);
                CreateCellInRow(row, device.Type.ToString());
                CreateCellInRow(row, device.Port?.Description ?? string.Empty);
                CreateCellInRow(row, device.DeviceAddressString);
                CreateCellInRow(row, device.Description ?? string.Empty);
                rowGroup.Rows.Add(row);
            }
        }

        public virtual void CreateReservDevicesTable()
        {
            var devices = _viewModel.Devices?.ListDevices.Where(d => d.IsReserving && d.ReserveDevice != null).ToList();
            if (devices == null || devices.Count == 0)
                return;
            var rowGroup = CreateSection(Localization.Reserving, 1);
            foreach (var device in devices)
                rowGroup.Rows.Add(CreateRow(device.Name, device.ReserveDevice.Name));
        }

        public virtual void CreateDevicesSettingsTable()
        {
            var devices = _viewModel.Devices?.ListDevices;
            if (devices == null)
                return;
            foreach (var device in devices)
            {
                var rowGroup = CreateSection(device.Name, 1);
                CreateDevicesMainSettingTableSetting(device, rowGroup);
                CreateParameter(device, rowGroup, new TableRow());
            }
        }

        /// <summary>
        /// The main settings of a device: port, addresses and the numbers of its signals.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.Type, device.Type.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Port, device.Port?.Description ?? string.Empty));
            currentRowGroup.Rows.Add(CreateRow(Localization.Address, device.DeviceAddressString));
            if (device.IsEthernetPort)
                currentRowGroup.Rows.Add(CreateRow(Localization.IpAddress, device.IP?.IPstring ?? string.Empty));
        }

        /// <summary>
        /// One row per signal of the device: its name and group.
        /// </summary>
        public virtual void CreateParameter(Device device, TableRowGroup currentRowGroup, TableRow currentRow)
        {
            foreach (var parameter in device.Parameters)
                currentRowGroup.Rows.Add(CreateRow(parameter.AddressName ?? string.Empty, parameter.Group?.Name ?? string.Empty));
        }

        public virtual void CreateDevicesSettingsAvrTable()
        {
        }

        #endregion

        #region -- Channels --

        public virtual void CreateChannelsTable()
        {
            var channels = _viewModel.ChannelsSetting?.Channels;
            if (channels == null || channels.Count == 0)
                return;
            var rowGroup = CreateSection(Localization.Channels, channels.Count);
            var row = new TableRow();
            CreateCellInRow(row, Localization.Channel);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.Name);
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Interface);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.Interface?.Description ?? string.Empty);
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Port);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.InterfacePort?.Description ?? string.Empty);
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Protocol);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.Protocol?.Description ?? string.Empty);
            rowGroup.Rows.Add(row);
            CreateChannelsTableSettingsSocket(rowGroup);
        }

        /// <summary>
        /// The socket settings of the channels: IP address and port.
        /// </summary>
        public virtual void CreateChannelsTableSettingsSocket(TableRowGroup currentRowGroup)
        {
            var channels = _viewModel.ChannelsSetting.Channels;
            var row = new TableRow();
            CreateCellInRow(row, Localization.IpAddress);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.IP?.IPstring ?? string.Empty);
            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Port);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.Port.ToString());
            currentRowGroup.Rows.Add(row);
        }

        public virtual void CreateChannelAlgoritmTable()
        {
        }

        public virtual void CreateChannelKadrTypeTable()
        {
        }

        #endregion

        #region -- Addressing --

        /// <summary>
        /// Each signal of each device with its address on every channel.
        /// </summary>
        public virtual void CreateAddressingTable()
        {
            var channels = _viewModel.ChannelsSetting?.Channels;
            var devices = _viewModel.Devices?.ListDevices;
            if (channels == null || devices == null)
                return;
            var rowGroup = CreateSection(Localization.AddressingTable, channels.Count);
            foreach (var device in devices)
            {
                foreach (var parameter in device.Parameters)
                {
                    var row = new TableRow();
                    CreateCellInRow(row, parameter.FullName);
                    for (int i = 0; i < channels.Count; i++)
                    {
                        var address = i < parameter.ChannelAddresses.Count ? parameter.ChannelAddresses[i] : null;
                        CreateCellInRow(row, address != null && address.Enable ? address.Address.ToString() : "-");
                    }
                    rowGroup.Rows.Add(row);
                }
            }
        }

        #endregion

        #region -- IEC 61850 --

        public virtual void CreateIEC61850Table()
        {
            var common = _viewModel.Iec61850Model?.Common;
            if (common == null)
                return;
            var rowGroup = CreateSection("IEC 61850", 1);
            rowGroup.Rows.Add(CreateRow(Localization.IedName, common.IedName ?? string.Empty));
        }

        #endregion
    }
}

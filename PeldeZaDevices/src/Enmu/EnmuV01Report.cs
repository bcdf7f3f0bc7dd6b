using System.Linq;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Report of the first version: device information, main settings, network, channels with
    /// their sockets, polled devices, groups and RSTP (from the versions that have it), each as a
    /// table of its own; later versions add rows by overriding the table builders.
    /// </summary>
    public class EnmuV01Report : EnmuReport
    {
        private const int LabelWidth = 250;
        private const int ValueWidth = 120;

        public override void Init(EnmuViewModel viewModel)
        {
            base.Init(viewModel);
            Create();
        }

        public override void Create()
        {
            CreateInfoAboutDeviceTable();
            CreateCommonTable();
            CreateNetworkTable();
            CreateChannelsTable();
            CreateDevicesTable();
            CreateGroupsTable();
            CreateRSTP();
        }

        /// <summary>
        /// Starts a new table of count columns of the given width, holding currentRowGroup.
        /// </summary>
        public virtual void CreateTableColumns(int count, int width, TableRowGroup currentRowGroup)
        {
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            for (var i = 0; i < count; i++)
            {
                ReportTable.Columns.Add(new TableColumn { Width = new GridLength(width) });
            }
            ReportTable.RowGroups.Add(currentRowGroup);
        }

        /// <summary>
        /// A new table of a label column and count value columns, headed by a title row.
        /// </summary>
        protected TableRowGroup CreateSection(string title, int count)
        {
            var rowGroup = new TableRowGroup();
            CreateTableColumns(1, LabelWidth, rowGroup);
            for (int i = 0; i < count; i++)
                ReportTable.Columns.Add(new TableColumn { Width = new GridLength(ValueWidth) });
            rowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            rowGroup.Rows.Add(CreateHeaderRow(title, 15, ReportTable.Columns.Count));
            return rowGroup;
        }

        #region Device information

        public virtual void CreateInfoAboutDeviceTable()
        {
            var rowGroup = CreateSection(Localization.ConfigurationInformationReport, 1);
            rowGroup.Rows.Add(CreateRow(Localization.Description, _viewModel.DeviceName ?? string.Empty));
            rowGroup.Rows.Add(CreateRow(Localization.FirmwareVersion, _viewModel.deviceInformation?.firmwareVersion?.ToString() ?? string.Empty));
            rowGroup.Rows.Add(CreateRow(Localization.SerialNumber, _viewModel.deviceInformation?.serialNumberString ?? string.Empty));
        }

        #endregion

        #region Common

        public virtual void CreateCommonTable()
        {
            if (_viewModel.Common == null)
                return;
            var rowGroup = CreateSection(Localization.Settings, 1);
            CreateCommonTableSettingsMain(rowGroup);
        }

        /// <summary>
        /// The main settings: the description of the configuration.
        /// </summary>
        public virtual void CreateCommonTableSettingsMain(TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.Description, _viewModel.Common.Info ?? string.Empty));
        }

        #endregion

        #region Network

        public virtual void CreateNetworkTable()
        {
            var lans = _viewModel.NetWorkLans?.ListNetWorkLans?.ToList();
            if (lans == null || lans.Count == 0)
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

        #region Channels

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
                CreateCellInRow(row, channel.Interface?.ShortDescription ?? string.Empty);
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Port);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.InterfacePort?.ShortDescription ?? string.Empty);
            rowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Protocol);
            foreach (var channel in channels)
                CreateCellInRow(row, channel.Protocol?.ShortDescription ?? string.Empty);
            rowGroup.Rows.Add(row);
            CreateChannelsTableSettingsSocket(rowGroup);
        }

        /// <summary>
        /// The socket of each channel: address and TCP port.
        /// </summary>
        public virtual void CreateChannelsTableSettingsSocket(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            CreateCellInRow(row, Localization.IpAddress);
            foreach (var channel in _viewModel.ChannelsSetting.Channels)
                CreateCellInRow(row, channel.IP?.IPstring ?? string.Empty);
            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, Localization.Port);
            foreach (var channel in _viewModel.ChannelsSetting.Channels)
                CreateCellInRow(row, channel.Port.ToString());
            currentRowGroup.Rows.Add(row);
        }

        #endregion

        #region Devices

        public virtual void CreateDevicesTable()
        {
            var devices = _viewModel.Devices?.ListDevices;
            if (devices == null || devices.Count == 0)
                return;
            var rowGroup = CreateSection(OEM.EnmuD, 5);
            var row = new TableRow();
            CreateCellInRow(row, Localization.Name);
            CreateCellInRow(row, Localization.Type);
            CreateCellInRow(row, Localization.Port);
            CreateCellInRow(row, Localization.Address);
            CreateCellInRow(row, Localization.Protocol);
            CreateCellInRow(row, Localization.Description);
            rowGroup.Rows.Add(row);
            foreach (var device in devices)
            {
                row = new TableRow();
                CreateCellInRow(row, device.Name);
                CreateCellInRow(row, device.TypeDescription);
                CreateCellInRow(row, device.Port?.ShortDescription ?? string.Empty);
                CreateCellInRow(row, device.DeviceAddressString);
                CreateCellInRow(row, device.Protocol.ToString());
                CreateCellInRow(row, device.Description);
                rowGroup.Rows.Add(row);
            }
        }

        #endregion

        #region Groups

        public virtual void CreateGroupsTable()
        {
            var groups = _viewModel.GroupsSettings?.Groups;
            if (groups == null || groups.Count == 0)
                return;
            var rowGroup = CreateSection(Localization.Groups, 1);
            foreach (var group in groups)
                rowGroup.Rows.Add(CreateRow(Localization.Group, group.Name));
        }

        #endregion

        #region RSTP

        /// <summary>
        /// RSTP comes with V03.
        /// </summary>
        public virtual void CreateRSTP()
        {
        }

        #endregion
    }
}

using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Отчет версии 1: общие настройки, сеть, каналы (по столбцу на канал), устройства с их
    /// параметрами. Each section is its own table (ReportTable is the table being filled); later
    /// versions override single sections or single device rows.
    /// </summary>
    public class BaseDeviceReport : Encm3V5Report
    {
        protected Table ReportTable;

        public override void Create()
        {
            flowDocument = new FlowDocument();
            CreateCommonTable();
            CreateNetworkTable();
            CreateChannelsTable();
            CreateDevicesSettingsTable();
            ReportRichTextBox.Document = flowDocument;
        }

        #region Tables

        /// <summary>
        /// Новая таблица раздела: count столбцов шириной width, в нее добавляется группа строк
        /// </summary>
        public void CreateTableColumns(int count, double width, TableRowGroup currentRowGroup)
        {
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            for (int i = 0; i < count; i++)
                ReportTable.Columns.Add(new TableColumn { Width = new GridLength(width) });
            ReportTable.RowGroups.Add(currentRowGroup);
        }

        /// <summary>
        /// Заголовок главы в текущей таблице; строки главы идут в возвращаемую группу
        /// </summary>
        public TableRowGroup CreaterChapterHeader(string header)
        {
            var currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(header, 12.0, ReportTable.Columns.Count));
            return currentRowGroup;
        }

        private TableRowGroup CreateSection(string header, int columns, double width)
        {
            var currentRowGroup = new TableRowGroup();
            CreateTableColumns(columns, width, currentRowGroup);
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(header, 15.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10.0, ReportTable.Columns.Count));
            return currentRowGroup;
        }

        #endregion

        #region Common

        public virtual void CreateCommonTable()
        {
            var currentRowGroup = CreateSection(_viewModel.DeviceName ?? string.Empty, 2, 300);
            CreateCommonTableSettings(currentRowGroup);
        }

        public virtual void CreateCommonTableSettings(TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.Description, _viewModel.Common.Info ?? string.Empty));
            currentRowGroup.Rows.Add(CreateRow(Localization.Password, _viewModel.Common.Password ?? string.Empty));
            currentRowGroup.Rows.Add(CreateRow(Localization.TimeSource, _viewModel.Common.TimeSource.ToString()));
        }

        #endregion

        #region Network

        public virtual void CreateNetworkTable()
        {
            var currentRowGroup = CreateSection(Localization.Network, 2, 300);
            foreach (var lan in _viewModel.NetWorkLans.ListNetWorkLans)
            {
                currentRowGroup.Rows.Add(CreateRow(lan.Name, string.Empty));
                currentRowGroup.Rows.Add(CreateRow(Localization.IpAddress, lan.MyIP?.IPstring ?? string.Empty, 10));
                currentRowGroup.Rows.Add(CreateRow(Localization.SubnetMask, lan.Subnet?.IPstring ?? string.Empty, 10));
                currentRowGroup.Rows.Add(CreateRow(Localization.Gateway, lan.Gateway?.IPstring ?? string.Empty, 10));
            }
        }

        #endregion

        #region Channels

        /// <summary>
        /// Каналы: первый столбец - название строки, далее по столбцу на канал
        /// </summary>
        public virtual void CreateChannelsTable()
        {
            var currentRowGroup = CreateSection(Localization.Channels, _viewModel.ChannelsSetting.Channels.Count + 1, 100);
            CreateChannelsTableSettings(currentRowGroup);
        }

        public virtual void CreateChannelsTableSettings(TableRowGroup currentRowGroup)
        {
            CreateChannelsTableSettingsMain(currentRowGroup);
            CreateChannelsTableSettingsUart(currentRowGroup);
            CreateChannelsTableSettingsAlgoritm(currentRowGroup);
        }

        protected void CreateChannelsRow(TableRowGroup currentRowGroup, string description, Func<Channel, string> value)
        {
            TableRow currentRow = new TableRow();
            CreateCellInRow(currentRow, description, 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
                CreateCellInRow(currentRow, value(channel) ?? string.Empty, 8);
            currentRowGroup.Rows.Add(currentRow);
        }

        public virtual void CreateChannelsTableSettingsMain(TableRowGroup currentRowGroup)
        {
            CreateChannelsRow(currentRowGroup, Localization.Name, c => c.Name);
            CreateChannelsRow(currentRowGroup, Localization.Interface, c => c.Interface?.ShortDescription);
            CreateChannelsRow(currentRowGroup, Localization.Port, c => c.InterfacePort?.ShortDescription);
            CreateChannelsRow(currentRowGroup, Localization.Protocol, c => c.Protocol?.ShortDescription);
            CreateChannelsRow(currentRowGroup, Localization.IpAddress, c => c.IP?.IPstring);
            CreateChannelsRow(currentRowGroup, Localization.Address, c => c.ChannelAddress.ToString());
            CreateChannelsRow(currentRowGroup, Localization.AsduAddress, c => c.AsduAddress.ToString());
            CreateChannelsRow(currentRowGroup, Localization.Timeout, c => c.TimeoutChannel.ToString());
        }

        public virtual void CreateChannelsTableSettingsUart(TableRowGroup currentRowGroup)
        {
            CreateChannelsRow(currentRowGroup, Localization.Baudrate, c => c.PortSettingsVisibility == Visibility.Visible && c.PortSettings != null ? c.PortSettings.Baudrate.ToString() : String.Empty);
        }

        public virtual void CreateChannelsTableSettingsAlgoritm(TableRowGroup currentRowGroup)
        {
            CreateChannelsRow(currentRowGroup, Localization.StartAddress + " " + Localization.Ts, c => c.StartAdressTs.ToString());
            CreateChannelsRow(currentRowGroup, Localization.StartAddress + " " + Localization.Ti, c => c.StartAdressTi.ToString());
            CreateChannelsRow(currentRowGroup, Localization.StartAddress + " " + Localization.Tu, c => c.StartAdressTu.ToString());
        }

        #endregion

        #region Devices

        public virtual void CreateDevicesSettingsTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateDevicesSettingsTableBase(currentRowGroup);
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                CreateDevicesMainSettingTable(device);
                CreateDevicesParametersTable(device);
            }
        }

        public virtual void CreateDevicesSettingsTableBase(TableRowGroup currentRowGroup)
        {
            CreateTableColumns(2, 300, currentRowGroup);
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(Localization.Ieds, 15.0, ReportTable.Columns.Count));
        }

        public virtual void CreateDevicesMainSettingTable(Device device)
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 12.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format("{0} №{1}", Localization.Ied, (device.DeviceIndex + 1).ToString().PadLeft(2, '0')), 12.0, ReportTable.Columns.Count));
            CreateDevicesMainSettingTableSetting(device, currentRowGroup);
        }

        public virtual void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingIP(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingIec101(device, currentRowGroup);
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
            currentRowGroup.Rows.Add(CreateRow(Localization.Port, device.Port?.Description ?? string.Empty));
        }

        public virtual void CreateDevicesMainSettingTableSettingDescription(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(device.DescriptionDescription, device.Description ?? string.Empty));
        }

        public virtual void CreateDevicesMainSettingTableSettingFarDeviceMaskOr(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow("OR", GetBooleanSymbol(device.FarDeviceMaskOr)));
        }

        public virtual void CreateDevicesMainSettingTableSettingIP(Device device, TableRowGroup currentRowGroup)
        {
            if (device.IsEthernetPort)
            {
                currentRowGroup.Rows.Add(CreateRow(device.IpDescription, device.IP?.IPstring ?? string.Empty));
                if (device.IsTcpPort)
                    currentRowGroup.Rows.Add(CreateRow(device.TcpPortDescription, device.TcpPort.ToString()));
            }
        }

        public virtual void CreateDevicesMainSettingTableSettingTimeoutAfterReceive(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.Timeout, device.TimeoutAfterReceiveString));
        }

        public virtual void CreateDevicesMainSettingTableSettingIec101(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.Address, device.DeviceAddress.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.AsduAddress, device.AsduAddress.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingEnable101(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow("IEC101", GetBooleanSymbol(device.Enable101)));
        }

        public virtual void CreateDevicesMainSettingTableSettingSynch(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(device.EnableSynchToolTip ?? string.Empty, GetBooleanSymbol(device.EnableSynch)));
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTs(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.StartAddress + " " + Localization.Ts, device.StartAdrTs.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTs(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.TsCount, device.NumTsString));
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTsOprosa(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.StartAddress + " " + Localization.TsState, device.StartAdrTsOprosa.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTsOprosa(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.TsState, device.NumTsOprosa.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTi(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.StartAddress + " " + Localization.Ti, device.StartAdrTi.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTi(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.TiCount, device.NumTiString));
        }

        public virtual void CreateDevicesMainSettingTableSettingStartAdrTu(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.StartAddress + " " + Localization.Tu, device.StartAdrTu.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingNumTu(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(Localization.TuCount, device.NumTuString));
        }

        public virtual void CreateDevicesMainSettingTableSettingModbusSendCommand(ModbusDevice device, TableRowGroup currentRowGroup)
        {
            if (device == null) return;
            currentRowGroup.Rows.Add(CreateRow(device.SendCommandTsDescription, device.SendCommandTs.ToString()));
            currentRowGroup.Rows.Add(CreateRow(device.SendCommandTiDescription, device.SendCommandTi.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingModbusTu(ModbusDevice device, TableRowGroup currentRowGroup)
        {
        }

        public virtual void CreateDevicesMainSettingTableSettingPassword(Device device, TableRowGroup currentRowGroup)
        {
            if (device.PasswordVisibility == Visibility.Visible && device.Password != null)
                currentRowGroup.Rows.Add(CreateRow(Localization.Password, string.Join(" ", device.Password.Select(b => b.ToString("X2")))));
        }

        public virtual void CreateDevicesMainSettingTableSettingIpc3(Ipc3Device device, TableRowGroup currentRowGroup)
        {
            if (device == null) return;
            currentRowGroup.Rows.Add(CreateRow("FilterAmpVolt", GetBooleanSymbol(device.FilterAmpVolt)));
            currentRowGroup.Rows.Add(CreateRow("FilterFreq", GetBooleanSymbol(device.FilterFreq)));
        }

        public virtual void CreateDevicesMainSettingTableSettingIpc17(Ipc17Device device, TableRowGroup currentRowGroup)
        {
            if (device == null) return;
            currentRowGroup.Rows.Add(CreateRow("FilterAmpVolt", GetBooleanSymbol(device.FilterAmpVolt)));
            currentRowGroup.Rows.Add(CreateRow("FilterFreq", GetBooleanSymbol(device.FilterFreq)));
        }

        public virtual void CreateDevicesMainSettingTableSettingAet(AetDevice device, TableRowGroup currentRowGroup)
        {
            if (device == null) return;
            currentRowGroup.Rows.Add(CreateRow(Localization.Type, device.AetType.ToString()));
        }

        public virtual void CreateDevicesMainSettingTableSettingDisableTsOprosa(Device device, TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(device.DisableTsOprosaDescription, GetBooleanSymbol(device.DisableTsOprosa)));
        }

        public virtual void CreateDevicesParametersTable(Device device)
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);
            CreateDevicesParametersTableSetting(device, currentRowGroup);
        }

        public virtual void CreateDevicesParametersTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            TableRow currentRow = CreateRow(Localization.Parameter, Localization.Group + "\t\t" + Localization.Coeff);
            currentRowGroup.Rows.Add(currentRow);
            CreateParameter(device, currentRowGroup, currentRow);
        }

        /// <summary>
        /// Строки параметров: имя, группа и коэффициент группы (ТС опроса и параметры без группы не печатаются)
        /// </summary>
        public virtual void CreateParameter(Device device, TableRowGroup currentRowGroup, TableRow currentRow)
        {
            foreach (ParameterAddress param in device.Parameters)
            {
                if (param.ParameterType != ParameterTypeEnum.TsOprosa && param.Group != null)
                {
                    currentRow = CreateRow(param.AddressName ?? "", param.Group.Name + "\t\t" + param.Group.CoefTransformationString);
                    currentRowGroup.Rows.Add(currentRow);
                }
            }
        }

        #endregion
    }
}

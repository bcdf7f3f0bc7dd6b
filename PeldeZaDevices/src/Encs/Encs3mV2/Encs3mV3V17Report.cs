/*
 * Builds a printable settings report that extends the version 16 report with IEC 61850 content.
 * Create first runs the inherited report steps and then builds five IEC 61850 sections from
 * _viewModel.Iec61850Model. The device settings table is rebuilt so that each polled device is
 * listed according to its type, and T54 and IEC 61850 devices get extra rows. Each section creates
 * its own TableRowGroup, sets up its columns through CreateTableColumns, and then fills the group
 * with CreateRow and CreateHeaderRow. Flags are shown through GetBooleanSymbol, and empty header
 * rows of 15 or 10 points serve as spacers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using Res = PeldeZa.Properties.Localization;
using ViewModel = PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Every builder here is virtual, so a later report version can replace a single section
    /// without rewriting the others.
    /// </summary>
    public class Encs3mV3V17Report : Encs3mV3V16Report
    {
        public override void Create()
        {
            // The inherited sections are built first, so the IEC 61850 sections come after
            // everything base.Create produces.
            base.Create();

            CreateIEC61850Table();
        }
        /// <summary>
        /// Replaces the inherited device listing. CreateDevicesSettingsTableBase writes the shared
        /// part, and then each device in ListDevices is handled by its Type, in list order.
        /// </summary>
        public override void CreateDevicesSettingsTable()
        {
            // This group only goes to CreateDevicesSettingsTableBase; every per-device table below
            // builds its own group.
            var trgDevicesSettings = new TableRowGroup();

            CreateDevicesSettingsTableBase(trgDevicesSettings);

            foreach (ViewModel.Device device in _viewModel.Devices.ListDevices)
            {
                switch (device.Type)
                {
                    // T54 devices get the same two tables as the default case, plus a third table
                    // with their T54 parameter setting.
                    case ViewModel.TypePollingDeviceEnum.T54:
                        CreateDevicesMainSettingTable(device);
                        CreateDevicesParametersTable(device);
                        CreateT54ParamSetting(device);
                        break;
                    // IEC 61850 devices skip CreateDevicesMainSettingTable and take their
                    // connection data from Create61850DeviceTable instead.
                    case ViewModel.TypePollingDeviceEnum.Iec61850:
                        Create61850DeviceTable(device);
                        CreateDevicesParameters61850Table(device);
                        break;
                    // Every other enum value gets the main settings table and the parameters
                    // table.
                    default:
                        CreateDevicesMainSettingTable(device);
                        CreateDevicesParametersTable(device);
                        break;
                }
            }
        }

        /// <summary>
        /// First writes the device's parameters table by calling the base class version directly.
        /// It then adds a two-column block for each parameter whose runtime type is exactly
        /// Iec61850ParameterAddressTuDouble.
        /// </summary>
        public virtual void CreateDevicesParameters61850Table(ViewModel.Device device)
        {
            base.CreateDevicesParametersTable(device);

            TableRowGroup trgParameters = new TableRowGroup();

            CreateTableColumns(2, 300, trgParameters);

            List<ViewModel.ParameterAddress> listAddresses = 
                device.Parameters.Where(x => x.GetType().Equals(typeof(Iec61850ParameterAddressTuDouble))).ToList();

            foreach (Iec61850ParameterAddressTuDouble par in listAddresses)
            {
                // The empty row separates consecutive parameter blocks, and the FullName row acts
                // as the block's title with an empty value cell.
                trgParameters.Rows.Add(CreateRow("", ""));
                trgParameters.Rows.Add(CreateRow(par.FullName, ""));
                trgParameters.Rows.Add(CreateRow(par.CtlModelDescription, par.CtlModel.Description));
                trgParameters.Rows.Add(CreateRow(par.LdDescription, par.Ld));
                trgParameters.Rows.Add(CreateRow("Name", par.Name));
                // OrCat is used as an index or key into ListOrCats, so it must be present there or
                // the lookup throws.
                trgParameters.Rows.Add(CreateRow(par.OrCatDescription, par.ListOrCats[par.OrCat]));
                // An empty OrIdent shows as an empty cell instead of its ToString text.
                trgParameters.Rows.Add(CreateRow(par.OrIdentDescription, par.OrIdent.Count() > 0 ? par.OrIdent.ToString() : ""));
                trgParameters.Rows.Add(CreateRow(par.CtlNumDescription, par.CtlNum.ToString()));
                trgParameters.Rows.Add(CreateRow(par.SynchrocheckDescription, GetBooleanSymbol(par.Synchrocheck)));
                trgParameters.Rows.Add(CreateRow(par.InterlockcheckDescription, GetBooleanSymbol(par.Interlockcheck)));
                trgParameters.Rows.Add(CreateRow(par.TestDescription, GetBooleanSymbol(par.Test)));
            }
        }

        /// <summary>
        /// Writes the connection summary of one IEC 61850 device: a numbered title, port and TCP
        /// settings, the MMS addressing of its client, and then one block per client report.
        /// </summary>
        public virtual void Create61850DeviceTable(ViewModel.Device device)
        {
            var trgDevice = new TableRowGroup();

            CreateTableColumns(2, 300, trgDevice);

            trgDevice.Rows.Add(CreateHeaderRow(string.Empty, 12.0, ReportTable.Columns.Count));
            // DeviceIndex is zero-based, so it is shifted by one and padded to two digits. Index 0
            // gives "01", index 11 gives "12", and index 99 gives "100", because PadLeft never
            // truncates.
            trgDevice.Rows.Add(CreateHeaderRow(string.Format("{0} №{1}",
                Res.Ied, (device.DeviceIndex + 1).ToString().PadLeft(2, '0')),
                12.0, ReportTable.Columns.Count));
            trgDevice.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));

            // All value rows of this table use a 10-point size, while the other IEC sections call
            // CreateRow without a size.
            double rowFontSize = 10.0;

            trgDevice.Rows.Add(CreateRow(device.TypeDescription, device.TypeString, rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.Port, device.Port.Description, rowFontSize));
            trgDevice.Rows.Add(CreateRow(device.DescriptionDescription, device.Description, rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.Reservation, GetBooleanSymbol(device.IsReserving), rowFontSize));
            trgDevice.Rows.Add(CreateRow(device.IpDescription, device.IP.IPstring, rowFontSize));
            trgDevice.Rows.Add(CreateRow(device.TcpPortDescription, device.TcpPort.ToString(), rowFontSize));
            // TcpRole indexes ListTcpRoles to get its display text.
            trgDevice.Rows.Add(CreateRow(device.TcpRoleDescription, device.ListTcpRoles[device.TcpRole], rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.SendPacketsTwiceToSpeedUpTcp, GetBooleanSymbol(device.TcpFast), rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.Timeout, device.TimeoutAfterReceiveString, rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.TsCount, device.NumTsString, rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.TiCount, device.NumTiString, rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.TuCount, device.NumTuString, rowFontSize));
            trgDevice.Rows.Add(CreateRow(device.DisableTsOprosaDescription, GetBooleanSymbol(device.DisableTsOprosa), rowFontSize));

            // The cast throws InvalidCastException if a device whose Type is Iec61850 is not an
            // Iec61850Device object.
            ClientClass iec61850Client = ((Iec61850Device)device).Client;

            // The MMS row has an empty value cell and works as a sub-heading for the three
            // selector rows and the AP Title and AE Qualifier rows below it.
            trgDevice.Rows.Add(CreateRow(Res.Iec61850MMS, "", rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.Iec61850MMS_P_Selector, iec61850Client.Mms.P_Selector.ToString(), rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.Iec61850MMS_S_Selector, iec61850Client.Mms.S_Selector.ToString(), rowFontSize));
            trgDevice.Rows.Add(CreateRow(Res.Iec61850MMS_T_Selector, iec61850Client.Mms.T_Selector.ToString(), rowFontSize));
            trgDevice.Rows.Add(CreateRow("AP Title", iec61850Client.Mms.AP_Title.ToString(), rowFontSize));
            trgDevice.Rows.Add(CreateRow("AE Qualifier", iec61850Client.Mms.AE_Qualifer.ToString(), rowFontSize));

            // Each client report becomes one block of rows. The leading "Report" row always shows
            // the true symbol and marks where a block starts, since no blank rows separate the
            // blocks.
            foreach (ClientReportClass report in iec61850Client.Reports)
            {
                trgDevice.Rows.Add(CreateRow("Report", GetBooleanSymbol(true), rowFontSize));
                trgDevice.Rows.Add(CreateRow("LD", report.Ld, rowFontSize));
                trgDevice.Rows.Add(CreateRow("Name", report.Name, rowFontSize));
                trgDevice.Rows.Add(CreateRow("RptID", report.RptID, rowFontSize));
                trgDevice.Rows.Add(CreateRow("DataSet", report.DataSet, rowFontSize));
                trgDevice.Rows.Add(CreateRow("ConfRev", report.ConfRevString, rowFontSize));
                trgDevice.Rows.Add(CreateRow("BufTm", report.BufTmString, rowFontSize));
                trgDevice.Rows.Add(CreateRow("IntgPd", report.IntgPdString, rowFontSize));
                // The eight OptFlds flags come first, followed by the five TrgOps flags, each
                // printed through GetBooleanSymbol.
                trgDevice.Rows.Add(CreateRow("sequence_number", GetBooleanSymbol(report.OptFlds.sequence_number), rowFontSize));
                trgDevice.Rows.Add(CreateRow("reporttime-stamp", GetBooleanSymbol(report.OptFlds.report_time_stamp), rowFontSize));
                trgDevice.Rows.Add(CreateRow("reason-for-inclusion", GetBooleanSymbol(report.OptFlds.reason_for_inclusion), rowFontSize));
                trgDevice.Rows.Add(CreateRow("data-set-name", GetBooleanSymbol(report.OptFlds.data_set_name), rowFontSize));
                trgDevice.Rows.Add(CreateRow("data-reference", GetBooleanSymbol(report.OptFlds.data_reference), rowFontSize));
                trgDevice.Rows.Add(CreateRow("buffer-overflow", GetBooleanSymbol(report.OptFlds.buffer_overflow), rowFontSize));
                trgDevice.Rows.Add(CreateRow("entryID", GetBooleanSymbol(report.OptFlds.entryID), rowFontSize));
                trgDevice.Rows.Add(CreateRow("conf-revision", GetBooleanSymbol(report.OptFlds.conf_revision), rowFontSize));
                trgDevice.Rows.Add(CreateRow("data-change", GetBooleanSymbol(report.TrgOps.data_change), rowFontSize));
                trgDevice.Rows.Add(CreateRow("quality-change", GetBooleanSymbol(report.TrgOps.quality_change), rowFontSize));
                trgDevice.Rows.Add(CreateRow("data-update", GetBooleanSymbol(report.TrgOps.data_update), rowFontSize));
                trgDevice.Rows.Add(CreateRow("integrity", GetBooleanSymbol(report.TrgOps.integrity), rowFontSize));
                trgDevice.Rows.Add(CreateRow("general-interrogation", GetBooleanSymbol(report.TrgOps.general_interrogation), rowFontSize));
                // These six rows reuse labels that already appear above, such as RptID, BufTm and
                // IntgPd, but they show WriteParameters flags instead of values. Only their
                // position in the block tells them apart from the earlier rows.
                trgDevice.Rows.Add(CreateRow("RptID", GetBooleanSymbol(report.WriteParameters.RptID), rowFontSize));
                trgDevice.Rows.Add(CreateRow("DatSet", GetBooleanSymbol(report.WriteParameters.DatSet), rowFontSize));
                trgDevice.Rows.Add(CreateRow("OptFlds", GetBooleanSymbol(report.WriteParameters.OptFlds), rowFontSize));
                trgDevice.Rows.Add(CreateRow("BufTm", GetBooleanSymbol(report.WriteParameters.BufTm), rowFontSize));
                trgDevice.Rows.Add(CreateRow("TrgOps", GetBooleanSymbol(report.WriteParameters.TrgOps), rowFontSize));
                trgDevice.Rows.Add(CreateRow("IntgPd", GetBooleanSymbol(report.WriteParameters.IntgPd), rowFontSize));
            }
        }

        /// <summary>
        /// The order of these calls fixes the order of the sections: main settings, mapping, data
        /// sets, reports and GOOSE publishers.
        /// </summary>
        public virtual void CreateIEC61850Table()
        {
            CreateIEC61850MainSettingsTable();
            CreateIEC61850Mapping();
            CreateIEC61850DataSets();
            CreateIEC61850Report();
            CreateIEC61850Goose();
        }

        /// <summary>
        /// Uses a three-column layout, with the title and sub-headings spanning all report columns.
        /// It lists the model-wide common settings and then the model's own MMS addressing, which
        /// is separate from the per-client MMS values in the device tables.
        /// </summary>
        public virtual void CreateIEC61850MainSettingsTable()
        {
            var trgDevicesSettings = new TableRowGroup();
            ViewModel.Iec61850.Iec61850Model iec61850 = _viewModel.Iec61850Model;

            CreateTableColumns(3, 100, 100, trgDevicesSettings);

            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850Description), 15.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
            var tableRow = new TableRow();
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850Common), 12.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateRow(Res.IedName, iec61850.Common.IedName));
            trgDevicesSettings.Rows.Add(CreateRow(Res.Iec61850ApName, iec61850.Common.ApName));
            // Mode may be unset; in that case the null-conditional passes null here rather than
            // throwing.
            trgDevicesSettings.Rows.Add(CreateRow(Res.Iec61850Mode, iec61850.Common.Mode?.Description));
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850MMS), 12.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
            trgDevicesSettings.Rows.Add(CreateRow(Res.Iec61850MMS_P_Selector, iec61850.Mms.P_Selector.ToString()));
            trgDevicesSettings.Rows.Add(CreateRow(Res.Iec61850MMS_S_Selector, iec61850.Mms.S_Selector.ToString()));
            trgDevicesSettings.Rows.Add(CreateRow(Res.Iec61850MMS_T_Selector, iec61850.Mms.T_Selector.ToString()));
            trgDevicesSettings.Rows.Add(CreateRow(Res.Iec61850MMSAPTitle, iec61850.Mms.AP_Title.ToString()));
            trgDevicesSettings.Rows.Add(CreateRow(Res.Iec61850MMSAEQualifer, iec61850.Mms.AE_Qualifer.ToString()));
        }
        /// <summary>
        /// Lists each data attribute collected from every logical device, together with its source
        /// interface and, when a source is chosen, its mapped value.
        /// </summary>
        public virtual void CreateIEC61850Mapping()
        {
            var trgMapping = new TableRowGroup();

            CreateTableColumns(3, 100, 100, trgMapping);

            var header = new TableRow();
            trgMapping.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
            trgMapping.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850Mapping), 15.0, ReportTable.Columns.Count));
            trgMapping.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
            // The column header row is filled cell by cell and added after the section title rows,
            // so it sits directly under them.
            CreateCellInRow(header, string.Format(Res.Iec61850DataAttribute), 12.0);
            CreateCellInRow(header, string.Format(Res.Interface), 12.0);
            CreateCellInRow(header, string.Format(Res.Iec61850MappingValue), 12.0);
            trgMapping.Rows.Add(header);

            // A new ModelClass wraps the IEC 61850 model, and its ListModelAttributes is cleared
            // before filling. Only the nodes gathered here are listed, in logical device order and
            // then in the order GetDataAttributeEnablesNodes returns them.
            ModelClass model = new ModelClass(_viewModel.Iec61850Model);
            model.ListModelAttributes.Clear();
            List<MappingNode> nodesList = new List<MappingNode>();
            foreach (LogicalDevice ld in _viewModel.Iec61850Model.Model.ListLogicalDevices)
            {
                nodesList = model.GetDataAttributeEnablesNodes(ld);
                foreach (MappingNode node in nodesList)
                {
                    model.ListModelAttributes.Add(node);
                }
            }

            foreach (MappingNode node in model.ListModelAttributes)
            {
                var tableRow = new TableRow();
                CreateCellInRow(tableRow, node.FullPath);
                CreateCellInRow(tableRow, node.Source.Description);
                // A Source.Index of 0 or less leaves the row with only two cells. Otherwise one
                // value cell is chosen in this order: the enum description for a value-typed node
                // with a value list, then ValueRef.FullName when both DeviceRef and ValueRef are
                // set, and otherwise ValueString.
                if(node.Source.Index > 0)
                {
                    if (node.IsValueType_Value & node.ListValues != null)
                    {
                        CreateCellInRow(tableRow, node.EnumValue.Description);
                    }
                    else if(node.DeviceRef != null && node.ValueRef != null)
                    {
                        CreateCellInRow(tableRow, node.ValueRef.FullName);
                    }
                    else
                    {
                        CreateCellInRow(tableRow, node.ValueString);
                    }
                }
                trgMapping.Rows.Add(tableRow);
            }
        }
        /// <summary>
        /// For each data set it writes the name, logical device and logical node, then a Parameters
        /// heading with one row per member, closed by a 10-point spacer.
        /// </summary>
        public virtual void CreateIEC61850DataSets()
        {
            var trgDataSets = new TableRowGroup();

            CreateTableColumns(3, 100, 100, trgDataSets);

            var header = new TableRow();
            trgDataSets.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
            trgDataSets.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850DataSets), 15.0, ReportTable.Columns.Count));
            trgDataSets.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));

            foreach (DataSet dataSet in _viewModel.Iec61850Model.DataSets.ListDataSets)
            {
                trgDataSets.Rows.Add(CreateRow(Res.Iec61850DataSetsName, dataSet.Name));
                // A missing logical device or logical node yields null through the
                // null-conditional instead of an exception.
                trgDataSets.Rows.Add(CreateRow(Res.Iec61850LogicalDevice, dataSet.Ld?.DisplayName));
                trgDataSets.Rows.Add(CreateRow(Res.Iec61850LogicalNode, dataSet.Ln?.DisplayName));

                trgDataSets.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
                trgDataSets.Rows.Add(CreateHeaderRow(string.Format(Res.Parameters), 15.0, ReportTable.Columns.Count));
                foreach (DataSetParameter param in dataSet.Nodes)
                {
                    // Only the member's full name is printed, and the second cell stays empty.
                    trgDataSets.Rows.Add(CreateRow(param.FullName, ""));
                }

                trgDataSets.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
            }
        }
        /// <summary>
        /// For each report it writes a spacer, the name as a title row, and its identity and data
        /// set settings. These are followed by an OptFlds sub-section and a TrgOps sub-section of
        /// flag rows.
        /// </summary>
        public virtual void CreateIEC61850Report()
        {
            var trgReport = new TableRowGroup();

            CreateTableColumns(3, 100, 100, trgReport);

            var header = new TableRow();
            trgReport.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
            trgReport.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850Reports), 15.0, ReportTable.Columns.Count));
            trgReport.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));

            foreach (Report report in _viewModel.Iec61850Model.Reports.ListReports)
            {
                trgReport.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
                trgReport.Rows.Add(CreateRow(report.Name, ""));
                trgReport.Rows.Add(CreateRow(Res.Iec61850LogicalDevice, report.Ld?.DisplayName));
                trgReport.Rows.Add(CreateRow(Res.Iec61850LogicalNode, report.Ln?.DisplayName));
                trgReport.Rows.Add(CreateRow(Res.Iec61850DataSetsName, report.Name));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportRptID, report.RptID));
                // DataSet may be unset, and the null-conditional avoids an exception in that case.
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportDataSet, report.DataSet?.Name));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ConfRev, report.ConfRev.ToString()));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportIntgPd, report.IntgPd.ToString()));

                trgReport.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
                trgReport.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850ReportOptFlds), 10.0, ReportTable.Columns.Count));
                trgReport.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
                // Only six OptFlds flags appear here; buffer_overflow and entryID, which the
                // per-device client report block does show, are omitted. The conf_revision flag is
                // labelled with the ConfRev text.
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportSequenceNumber, GetBooleanSymbol(report.OptFlds.sequence_number)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportReporttimeStamp, GetBooleanSymbol(report.OptFlds.report_time_stamp)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportReasonForInclusion, GetBooleanSymbol(report.OptFlds.reason_for_inclusion)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportDataSetName, GetBooleanSymbol(report.OptFlds.data_set_name)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportDataReference, GetBooleanSymbol(report.OptFlds.data_reference)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ConfRev, GetBooleanSymbol(report.OptFlds.conf_revision)));

                trgReport.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
                trgReport.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850ReportTrgOps), 10.0, ReportTable.Columns.Count));
                trgReport.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportDataChange, GetBooleanSymbol(report.TrgOps.data_change)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportQualityChange, GetBooleanSymbol(report.TrgOps.quality_change)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportDataUpdate, GetBooleanSymbol(report.TrgOps.data_update)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportIntegrity, GetBooleanSymbol(report.TrgOps.integrity)));
                trgReport.Rows.Add(CreateRow(Res.Iec61850ReportGeneralInterrogation, GetBooleanSymbol(report.TrgOps.general_interrogation)));
            }
        }

        /// <summary>
        /// Shows the four GOOSE timers T0 to T3 once for all publishers, followed by one block per
        /// publisher with its identity, destination address and VLAN settings.
        /// </summary>
        public virtual void CreateIEC61850Goose()
        {
            var trgGoose = new TableRowGroup();

            CreateTableColumns(3, 100, 100, trgGoose);

            var header = new TableRow();
            trgGoose.Rows.Add(CreateHeaderRow(string.Empty, 15.0, ReportTable.Columns.Count));
            trgGoose.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850GoosePublishers), 15.0, ReportTable.Columns.Count));
            trgGoose.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
            trgGoose.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
            trgGoose.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850GooseTimers), 12.0, ReportTable.Columns.Count));
            trgGoose.Rows.Add(CreateRow(Res.Iec61850GoCBs_T0, _viewModel.Iec61850Model.GoosePublishers.T0.ToString()));
            trgGoose.Rows.Add(CreateRow(Res.Iec61850GoCBs_T1, _viewModel.Iec61850Model.GoosePublishers.T1.ToString()));
            trgGoose.Rows.Add(CreateRow(Res.Iec61850GoCBs_T2, _viewModel.Iec61850Model.GoosePublishers.T2.ToString()));
            trgGoose.Rows.Add(CreateRow(Res.Iec61850GoCBs_T3, _viewModel.Iec61850Model.GoosePublishers.T3.ToString()));
            trgGoose.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));

            foreach (GoosePublisher gse in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                // Every publisher is listed whether or not it is enabled, and its enable state
                // only appears in this first row.
                trgGoose.Rows.Add(CreateRow("GOOSE enabled", GetBooleanSymbol(gse.Enable)));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850LogicalDevice, gse.Ld?.DisplayName));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseName, gse.Name));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseGoID, gse.GoID));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850DataSetsName, gse.DataSet?.Name));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850ConfRev, gse.ConfRev.ToString()));

                trgGoose.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
                trgGoose.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850GooseDstAddress), 12.0, ReportTable.Columns.Count));
                // Only Octet5, Octet6 and APPID of the destination address are printed.
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseAddr5, gse.DstAddress.Octet5.ToString()));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseAddr6, gse.DstAddress.Octet6.ToString()));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseAPPID, gse.DstAddress.APPID.ToString()));

                trgGoose.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));
                trgGoose.Rows.Add(CreateHeaderRow(string.Format(Res.Iec61850GooseVLAN), 12.0, ReportTable.Columns.Count));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseVID, gse.DstAddress.VLAN.VID.ToString()));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseCFI, gse.DstAddress.VLAN.CFI.ToString()));
                trgGoose.Rows.Add(CreateRow(Res.Iec61850GooseUserPriority, gse.DstAddress.VLAN.User_priority.ToString()));
                // This trailing spacer separates consecutive publisher blocks.
                trgGoose.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));

            }
        }

        /// <summary>
        /// Adds the T54-specific value settings of a device.
        /// </summary>
        public virtual void CreateT54ParamSetting(ViewModel.Device device)
        {
            var trgParameters = new TableRowGroup();

            CreateTableColumns(2, 300, trgParameters);

            // The cast throws InvalidCastException if a device whose Type is T54 is not a
            // T54Device object.
            T54DeviceParameterAddressTi param = ((T54Device)device).Parameter;
            // ValueType and ValueSign are used as indexes or keys into their display lists, so
            // each must be present there.
            trgParameters.Rows.Add(CreateRow(Res.ValueType, param.ListValueTypes[param.ValueType]));
            trgParameters.Rows.Add(CreateRow(Res.Sign, param.ListValueSign[param.ValueSign]));
            trgParameters.Rows.Add(CreateRow(Res.Coeff, param.CoefficientString));
            // The device name and address name are joined with a hyphen. When Parameter is null,
            // both parts become null, and string concatenation treats null as empty, giving just
            // "-".
            trgParameters.Rows.Add(CreateRow(Res.Parameter, param.Parameter?.DeviceName + "-" + param.Parameter?.AddressName));
        }
    }
}

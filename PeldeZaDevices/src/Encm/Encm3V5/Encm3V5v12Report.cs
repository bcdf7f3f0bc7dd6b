/*
 * Builds the firmware 1.2 report by overriding the device-settings and UART parts of the inherited
 * report. CreateDevicesSettingsTable walks the device list and sends each IEC 61850 device to
 * Create61850DeviceTable and CreateDevicesParameters61850Table, and every other device to the
 * inherited main and parameter tables. The 61850 methods fill two-column row groups from the
 * device, its parameters, its MMS client and the client's reports, using the inherited row
 * helpers. The UART override first lets the base class write its rows into the caller's row group,
 * then appends four rows with one cell per channel.
 */
using System;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Report for firmware 1.2: IEC 61850 devices get their own tables, and UART rows for stop bits
    /// and inter-symbol timing are added.
    /// </summary>
    public class Encm3V5v12Report : Encm3V5v11Report
    {
        #region Create


        /// <summary>
        /// Makes one row group and hands it to CreateDevicesSettingsTableBase for the shared
        /// settings; the per-device methods below create their own row groups rather than using
        /// this one.
        /// </summary>
        public override void CreateDevicesSettingsTable()
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            // Shared settings come first, then one block per device in list order.
            CreateDevicesSettingsTableBase(currentRowGroup);

            // An empty device list leaves only the shared settings block.
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                // IEC 61850 devices use the MMS and report layout; all others keep the standard
                // main and parameter tables.
                if (!device.Type.Equals(TypePollingDeviceEnum.Iec61850))
                {
                    // Main settings come before parameters for each device.
                    CreateDevicesMainSettingTable(device);
                    CreateDevicesParametersTable(device);
                }

                else
                {
                    // The device table is written before its parameter table, the same order as
                    // the other branch.
                    Create61850DeviceTable(device);
                    CreateDevicesParameters61850Table(device);
                }
                   
            }
        }

        /// <summary>
        /// The call uses base, so it always runs the inherited CreateDevicesParametersTable, even
        /// if a subclass overrides that method.
        /// </summary>
        public virtual void CreateDevicesParameters61850Table(Device device)
        {
            // Prints the standard parameter table first; the double-point command details follow
            // below it.
            base.CreateDevicesParametersTable(device);


            // A separate group is made for the command details, with the same CreateTableColumns
            // arguments as Create61850DeviceTable.
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);


            // Exact type match, so subclasses of Iec61850ParameterAddressTuDouble are not picked
            // up here.
            List<ParameterAddress> devListOfParameters = device.Parameters.Where(x => x.GetType().Equals(typeof(Iec61850ParameterAddressTuDouble))).ToList();

            // The cast in this foreach cannot fail, because the filter above kept only objects
            // whose exact type is Iec61850ParameterAddressTuDouble; with no such parameters the
            // group stays empty.
            foreach (Iec61850ParameterAddressTuDouble param in devListOfParameters)
            {
                // An empty row separates one command from the next.
                currentRowGroup.Rows.Add(CreateRow(String.Empty, String.Empty));

                // The command's full name heads its block, with an empty value cell.
                currentRowGroup.Rows.Add(CreateRow(param.FullName, String.Empty));
                currentRowGroup.Rows.Add(CreateRow(param.CtlModelDescription, param.CtlModel.Description));
                currentRowGroup.Rows.Add(CreateRow(param.LdDescription, param.Ld));
                currentRowGroup.Rows.Add(CreateRow("Name", param.Name));
                // OrCat is used as an index into ListOrCats; a value outside the list throws.
                currentRowGroup.Rows.Add(CreateRow(param.OrCatDescription, param.ListOrCats[param.OrCat]));
                // An OrIdent with no elements prints as an empty cell instead of its ToString
                // text.
                currentRowGroup.Rows.Add(CreateRow(param.OrIdentDescription, param.OrIdent.Count() > 0 ? param.OrIdent.ToString() : ""));
                currentRowGroup.Rows.Add(CreateRow(param.CtlNumDescription, param.CtlNum.ToString()));
                // The three check flags are turned into text by GetBooleanSymbol.
                currentRowGroup.Rows.Add(CreateRow(param.SynchrocheckDescription, GetBooleanSymbol(param.Synchrocheck)));
                currentRowGroup.Rows.Add(CreateRow(param.InterlockcheckDescription, GetBooleanSymbol(param.Interlockcheck)));
                currentRowGroup.Rows.Add(CreateRow(param.TestDescription, GetBooleanSymbol(param.Test)));
            }

        }

        /// <summary>
        /// Writes one device block: a framed title, the connection and polling settings, the MMS
        /// addressing of the client, then rows for each client report. Each report adds 27 rows (8
        /// value rows, 8 option flags, 5 triggers and 6 write flags), so a client with two reports
        /// adds 54 rows after the MMS block.
        /// </summary>
        public virtual void Create61850DeviceTable(Device device)
        {
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);

            // Each header row is given ReportTable.Columns.Count, the column count of the report
            // table, not the 2 passed to CreateTableColumns above.
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 12.0, ReportTable.Columns.Count));
            // Device number is 1-based and padded to two digits, e.g. index 0 prints as 01.
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format("{0} №{1}", Properties.Localization.Ied, (device.DeviceIndex + 1).ToString().PadLeft(2, '0')), 12.0, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10.0, ReportTable.Columns.Count));

            // Every row of the device block, including the MMS and report rows, uses this same
            // indentation.
            int indentation = 10;
            currentRowGroup.Rows.Add(CreateRow(device.TypeDescription, device.TypeString, indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.Port, device.Port.Description, indentation));
            currentRowGroup.Rows.Add(CreateRow(device.DescriptionDescription, device.Description, indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.Reservation, GetBooleanSymbol(device.IsReserving), indentation));
            // The IP is printed through its IPstring property and the TCP port through plain
            // ToString.
            currentRowGroup.Rows.Add(CreateRow(device.IpDescription, device.IP.IPstring, indentation));
            currentRowGroup.Rows.Add(CreateRow(device.TcpPortDescription, device.TcpPort.ToString(), indentation));
            // TcpRole indexes ListTcpRoles and must be within its range.
            currentRowGroup.Rows.Add(CreateRow(device.TcpRoleDescription, device.ListTcpRoles[device.TcpRole], indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.SendPacketsTwiceToSpeedUpTcp, GetBooleanSymbol(device.TcpFast), indentation));
            // Timeout and the TS, TI and TU counts come from ready-made string properties of the
            // device.
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.Timeout, device.TimeoutAfterReceiveString, indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.TsCount, device.NumTsString, indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.TiCount, device.NumTiString, indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.TuCount, device.NumTuString, indentation));
            currentRowGroup.Rows.Add(CreateRow(device.DisableTsOprosaDescription, GetBooleanSymbol(device.DisableTsOprosa), indentation));

            // The cast assumes every device of type Iec61850 is an Iec61850Device.
            ViewModel.Iec61850.ClientClass client = ((Iec61850Device)device).Client;
            // A label row with no value opens the MMS addressing block.
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.Iec61850MMS, "", indentation));
            // Selectors, AP Title and AE Qualifier are printed with ToString, so their text
            // depends on those types.
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.Iec61850MMS_P_Selector, client.Mms.P_Selector.ToString(), indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.Iec61850MMS_S_Selector, client.Mms.S_Selector.ToString(), indentation));
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.Iec61850MMS_T_Selector, client.Mms.T_Selector.ToString(), indentation));
            currentRowGroup.Rows.Add(CreateRow("AP Title", client.Mms.AP_Title.ToString(), indentation));
            currentRowGroup.Rows.Add(CreateRow("AE Qualifier", client.Mms.AE_Qualifer.ToString(), indentation));

            // A client with no reports ends the block after the AE Qualifier row.
            foreach (ViewModel.Iec61850.ClientReportClass rep in client.Reports)
            {
                // Each configured report starts with a marker row, then its fields, option flags,
                // triggers and write flags.
                currentRowGroup.Rows.Add(CreateRow("Report", GetBooleanSymbol(true), indentation));
                // Value fields print as stored; ConfRev, BufTm and IntgPd use their string forms.
                currentRowGroup.Rows.Add(CreateRow("LD", rep.Ld, indentation));
                currentRowGroup.Rows.Add(CreateRow("Name",  rep.Name, indentation));
                currentRowGroup.Rows.Add(CreateRow("RptID", rep.RptID, indentation));
                currentRowGroup.Rows.Add(CreateRow("DataSet", rep.DataSet, indentation));
                currentRowGroup.Rows.Add(CreateRow("ConfRev", rep.ConfRevString, indentation));
                currentRowGroup.Rows.Add(CreateRow("BufTm", rep.BufTmString, indentation));
                currentRowGroup.Rows.Add(CreateRow("IntgPd", rep.IntgPdString, indentation));
                // Option flags, one row per flag, each converted by GetBooleanSymbol.
                currentRowGroup.Rows.Add(CreateRow("sequence_number", GetBooleanSymbol(rep.OptFlds.sequence_number), indentation));
                currentRowGroup.Rows.Add(CreateRow("reporttime-stamp", GetBooleanSymbol(rep.OptFlds.report_time_stamp), indentation));
                currentRowGroup.Rows.Add(CreateRow("reason-for-inclusion", GetBooleanSymbol(rep.OptFlds.reason_for_inclusion), indentation));
                currentRowGroup.Rows.Add(CreateRow("data-set-name", GetBooleanSymbol(rep.OptFlds.data_set_name), indentation));
                currentRowGroup.Rows.Add(CreateRow("data-reference", GetBooleanSymbol(rep.OptFlds.data_reference), indentation));
                currentRowGroup.Rows.Add(CreateRow("buffer-overflow", GetBooleanSymbol(rep.OptFlds.buffer_overflow), indentation));
                currentRowGroup.Rows.Add(CreateRow("entryID", GetBooleanSymbol(rep.OptFlds.entryID), indentation));
                currentRowGroup.Rows.Add(CreateRow("conf-revision", GetBooleanSymbol(rep.OptFlds.conf_revision), indentation));
                // Trigger options follow the option flags in the same one-row-per-flag form.
                currentRowGroup.Rows.Add(CreateRow("data-change", GetBooleanSymbol(rep.TrgOps.data_change), indentation));
                currentRowGroup.Rows.Add(CreateRow("quality-change", GetBooleanSymbol(rep.TrgOps.quality_change), indentation));
                currentRowGroup.Rows.Add(CreateRow("data-update", GetBooleanSymbol(rep.TrgOps.data_update), indentation));
                currentRowGroup.Rows.Add(CreateRow("integrity", GetBooleanSymbol(rep.TrgOps.integrity), indentation));
                currentRowGroup.Rows.Add(CreateRow("general-interrogation", GetBooleanSymbol(rep.TrgOps.general_interrogation), indentation));
                // These rows repeat names used above, but they print the WriteParameters flags,
                // not the values.
                currentRowGroup.Rows.Add(CreateRow("RptID", GetBooleanSymbol(rep.WriteParameters.RptID), indentation));
                // Each write flag is printed as a symbol for the matching report field.
                currentRowGroup.Rows.Add(CreateRow("DatSet", GetBooleanSymbol(rep.WriteParameters.DatSet), indentation));
                currentRowGroup.Rows.Add(CreateRow("OptFlds", GetBooleanSymbol(rep.WriteParameters.OptFlds), indentation));
                currentRowGroup.Rows.Add(CreateRow("BufTm", GetBooleanSymbol(rep.WriteParameters.BufTm), indentation));
                currentRowGroup.Rows.Add(CreateRow("TrgOps", GetBooleanSymbol(rep.WriteParameters.TrgOps), indentation));
                currentRowGroup.Rows.Add(CreateRow("IntgPd", GetBooleanSymbol(rep.WriteParameters.IntgPd), indentation));
            }
        }


        #region UART

        // Интерфейсы
        public override void CreateChannelsTableSettingsUart(TableRowGroup currentRowGroup)
        {
            // Extra rows are added after the inherited UART rows, one column per channel.
            base.CreateChannelsTableSettingsUart(currentRowGroup);


            // Four rows follow, each built the same way: a label cell, then one cell per channel
            // in Channels order, so every row has the channel count plus one cells; with three
            // channels each row has four cells.
            TableRow currentRow = new TableRow();
            CreateCellInRow(currentRow, String.Format(Properties.Localization.UartStopBits), 8);
            // The && short-circuits, so PortSettings is read only after the null check passes; a
            // hidden port prints blank even when it has settings.
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // Channels with hidden port settings or no settings print an empty cell, so the
                // columns stay lined up.
                CreateCellInRow(currentRow, channel.PortSettingsVisibility == System.Windows.Visibility.Visible && channel.PortSettings != null ? channel.PortSettings.StopBits.ToString() : String.Empty, 8);
            }
            // The row joins the group only after all channel cells are in it.
            currentRowGroup.Rows.Add(currentRow);

            // A new TableRow is needed for each setting, because the previous one is already in
            // the group.
            currentRow = new TableRow();
            CreateCellInRow(currentRow, String.Format(Properties.Localization.UartUseIntersymbolTime), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // The use-intersymbol-time flag goes through GetBooleanSymbol, under the same
                // visibility and null rule as stop bits.
                CreateCellInRow(currentRow, channel.PortSettingsVisibility == System.Windows.Visibility.Visible && channel.PortSettings != null ? GetBooleanSymbol(channel.PortSettings.UseIntersymbolTime) : String.Empty, 8);
            }
            currentRowGroup.Rows.Add(currentRow);

            currentRow = new TableRow();
            CreateCellInRow(currentRow, String.Format(Properties.Localization.UartIntersymbolTimeWithUnit), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // Interval values come from string properties of the port settings and are not
                // formatted here.
                CreateCellInRow(currentRow, channel.PortSettingsVisibility == System.Windows.Visibility.Visible && channel.PortSettings != null ? channel.PortSettings.IntersymbolTimeString : String.Empty, 8);
            }
            currentRowGroup.Rows.Add(currentRow);

            currentRow = new TableRow();
            CreateCellInRow(currentRow, String.Format(Properties.Localization.UartWaitIntersymbolTimeWithUnit), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // The wait time follows the same blank-cell rule as the rows above, keeping the
                // channel columns aligned.
                CreateCellInRow(currentRow, channel.PortSettingsVisibility == System.Windows.Visibility.Visible && channel.PortSettings != null ? channel.PortSettings.WaitIntersymbolTimeString : String.Empty, 8);
            }
            currentRowGroup.Rows.Add(currentRow);
        }
        #endregion

        #endregion
    }
}

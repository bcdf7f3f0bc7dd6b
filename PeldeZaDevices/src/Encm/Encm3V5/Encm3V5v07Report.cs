/*
 * Appends the IEC 61850 configuration to the report when the view model holds an IEC 61850 model.
 * Create first writes everything inherited, including the SMS section, and then
 * CreateIEC61850Table calls five builders in a fixed order: main settings, attribute mapping, data
 * sets, reports and GOOSE publishers. Each builder creates its own table, appends it to
 * flowDocument and reassigns ReportTable. The document therefore shows the tables in call order,
 * and afterwards ReportTable points at the last table built. All builders read
 * _viewModel.Iec61850Model directly and write rows through the inherited CreateRow,
 * CreateHeaderRow and CreateCellInRow helpers.
 */
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Отчет для ЭНЦМ3.5-07
    /// </summary>
    /// <remarks>Добавлен IEC61850</remarks>
    public class Encm3V5v07Report : Encm3V5v06Report
    {
        public override void Create()
        {
            base.Create();
            //IEC61850
            if (_viewModel.Iec61850Model != null)
            {
                CreateIEC61850Table();
            }
        }
        /// <summary>
        /// Добавить таблицу для ЭНЦМ3.5-07
        /// </summary>
        public virtual void CreateIEC61850Table()
        {
            // The call order fixes the order of the tables in the document; swapping two calls
            // swaps their tables.
            CreateIEC61850MainSettingsTable();
            CreateIEC61850Mapping();
            CreateIEC61850DataSets();
            CreateIEC61850Report();
            CreateIEC61850Goose();
        }
        /// <summary>
        /// Добавить таблицу основных настроек iec61850
        /// </summary>
        public virtual void CreateIEC61850MainSettingsTable()
        {
            // A fresh two-column table is appended to the document before any row is added.
            // Because it is assigned to ReportTable, the Columns.Count passed to CreateHeaderRow
            // below is 2.
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            ReportTable.Columns.Add(new TableColumn());
            ReportTable.Columns.Add(new TableColumn());
            TableRowGroup currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            //Пустые строки
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            // Each title sits between an empty header row before and after it. Here that gives the
            // overall IEC 61850 title followed by the main-settings subtitle.
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850Description), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));

            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850MainSettings), 12, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));

            //Общие параметры
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850Common), 12, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            // IedName and ApName are passed as stored. Mode is read with a null-conditional, so a
            // missing mode passes null as the value to CreateRow.
            currentRowGroup.Rows.Add(CreateRow(Localization.IedName, _viewModel.Iec61850Model.Common.IedName));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ApName, _viewModel.Iec61850Model.Common.ApName));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850Mode, _viewModel.Iec61850Model.Common.Mode?.Description));
            //MMS
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850MMS), 12, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            // The five MMS addressing values are converted with ToString, and each gets one
            // label-value row.
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850MMS_P_Selector, _viewModel.Iec61850Model.Mms.P_Selector.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850MMS_S_Selector, _viewModel.Iec61850Model.Mms.S_Selector.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850MMS_T_Selector, _viewModel.Iec61850Model.Mms.T_Selector.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850MMSAPTitle, _viewModel.Iec61850Model.Mms.AP_Title.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850MMSAEQualifer, _viewModel.Iec61850Model.Mms.AE_Qualifer.ToString()));
        }
        /// <summary>
        /// Добавить таблицу маппинга
        /// </summary>
        public virtual void CreateIEC61850Mapping()
        {
            // The mapping table has three columns: attribute path, source and mapped value.
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            ReportTable.Columns.Add(new TableColumn());
            ReportTable.Columns.Add(new TableColumn());
            ReportTable.Columns.Add(new TableColumn());
            TableRowGroup currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);
            // This row is created up front and filled below as the column caption row. The same
            // variable is then reused for each attribute row.
            TableRow row = new TableRow();

            //Маппинг
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850Mapping), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            // Caption cells pass the extra argument 12, unlike the data cells below, which use the
            // two-argument form of CreateCellInRow.
            CreateCellInRow(row, String.Format(Localization.Iec61850DataAttribute), 12);
            CreateCellInRow(row, String.Format(Localization.Interface), 12);
            CreateCellInRow(row, String.Format(Localization.Iec61850MappingValue), 12);
            currentRowGroup.Rows.Add(row);

            //Сбор всех атрибутов, у которых включено отображение
            ViewModel.Iec61850.ModelClass modelClass = new ViewModel.Iec61850.ModelClass(_viewModel.Iec61850Model);
            List<ViewModel.Iec61850.MappingNode> MappingNodes = new List<ViewModel.Iec61850.MappingNode>();
            modelClass.ListModelAttributes.Clear();
            foreach (ViewModel.Iec61850.LogicalDevice itemLd in _viewModel.Iec61850Model.Model.ListLogicalDevices)
            {
                // The enabled data-attribute nodes of each logical device are appended in model
                // order, so the output groups attributes by logical device.
                MappingNodes = modelClass.GetDataAttributeEnablesNodes(itemLd);
                foreach (ViewModel.Iec61850.MappingNode itemDA in MappingNodes)
                {
                    modelClass.ListModelAttributes.Add(itemDA);
                }
            }
            //Оформление
            foreach (ViewModel.Iec61850.MappingNode item in modelClass.ListModelAttributes)
            {
                row = new TableRow();
                CreateCellInRow(row, item.FullPath); // какой маппинг идет
                CreateCellInRow(row, item.Source.Description); //источник
                // With a source index of 0 the row ends after two cells and the value column stays
                // empty. Any higher index adds a third cell, chosen in this order: the enumeration
                // value description, then the referenced parameter name, then the stored text.
                if (item.Source.Index > 0)            //в случае с настраиваемым маппингом
                {
                    if (item.IsValueType_Value & item.ListValues != null) //если тип значения - перечисление
                        CreateCellInRow(row, item.EnumValue.Description); //то описание значения
                    else if ((item.DeviceRef != null) && (item.ValueRef != null))//ссылка на параметры не пустая то
                        CreateCellInRow(row, item.ValueRef.FullName);  //выводим имя параметра и его адрес 
                    else                                               //иначе вывод значения записанного в название
                        CreateCellInRow(row, item.ValueString);
                }
                // Every attribute row is added, whether it has two cells or three.
                currentRowGroup.Rows.Add(row);
            }
        }
        /// <summary>
        /// Добавить таблицу dataset
        /// </summary>
        public virtual void CreateIEC61850DataSets()
        {
            // The data-set table has two columns, label and value.
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            ReportTable.Columns.Add(new TableColumn());
            ReportTable.Columns.Add(new TableColumn());
            TableRowGroup currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            //Datasets
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850DataSets), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            // Each data set produces rows for its name, logical device and logical node, then a
            // Parameters subtitle, one row per member and a closing empty header row. A data set
            // with no nodes still gets the subtitle.
            foreach (ViewModel.Iec61850.DataSet item in _viewModel.Iec61850Model.DataSets.ListDataSets)
            {
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850DataSetsName, item.Name));
                // Ld and Ln are read with null-conditionals, so an unset logical device or node
                // passes null as the value.
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850LogicalDevice, item.Ld?.DisplayName));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850LogicalNode, item.Ln?.DisplayName));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Parameters), 15, ReportTable.Columns.Count));
                //Список параметров датасета
                foreach (ViewModel.Iec61850.DataSetParameter node in item.Nodes)
                {
                    // Each member is listed by its full name with an empty value cell.
                    currentRowGroup.Rows.Add(CreateRow(node.FullName, ""));
                }
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            }
        }
        /// <summary>
        /// Добавить таблицу reports
        /// </summary>
        public virtual void CreateIEC61850Report()
        {
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            ReportTable.Columns.Add(new TableColumn());
            ReportTable.Columns.Add(new TableColumn());
            TableRowGroup currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            //Reports
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850Reports), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            // Each report opens with a spacer and its name as a label with an empty value. Its
            // identification rows follow, then the OptFlds and TrgOps subsections, where each flag
            // is shown through GetBooleanSymbol.
            foreach (ViewModel.Iec61850.Report item in _viewModel.Iec61850Model.Reports.ListReports)
            {
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateRow(item.Name, ""));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850LogicalDevice, item.Ld?.DisplayName));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850LogicalNode, item.Ln?.DisplayName));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850DataSetsName, item.Name));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportRptID, item.RptID));
                // The data set reference is read with a null-conditional, so a report without a
                // data set passes null. ConfRev and IntgPd on the next rows are converted with
                // ToString.
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportDataSet, item.DataSet?.Name));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ConfRev, item.ConfRev.ToString()));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportIntgPd, item.IntgPd.ToString()));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850ReportOptFlds), 10, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
                // Six optional-field flags follow, each written as its label next to
                // GetBooleanSymbol of the flag.
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportSequenceNumber, GetBooleanSymbol(item.OptFlds.sequence_number)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportReporttimeStamp, GetBooleanSymbol(item.OptFlds.report_time_stamp)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportReasonForInclusion, GetBooleanSymbol(item.OptFlds.reason_for_inclusion)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportDataSetName, GetBooleanSymbol(item.OptFlds.data_set_name)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportDataReference, GetBooleanSymbol(item.OptFlds.data_reference)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ConfRev, GetBooleanSymbol(item.OptFlds.conf_revision)));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850ReportTrgOps), 10, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
                // Five trigger-option flags follow. No spacer is written after them, because the
                // next report opens with its own spacer row.
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportDataChange, GetBooleanSymbol(item.TrgOps.data_change)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportQualityChange, GetBooleanSymbol(item.TrgOps.quality_change)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportDataUpdate, GetBooleanSymbol(item.TrgOps.data_update)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportIntegrity, GetBooleanSymbol(item.TrgOps.integrity)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ReportGeneralInterrogation, GetBooleanSymbol(item.TrgOps.general_interrogation)));
            }
        }
        /// <summary>
        /// Добавить таблицу goose
        /// </summary>
        public virtual void CreateIEC61850Goose()
        {
            // The GOOSE table again has two columns, label and value.
            ReportTable = new Table();
            flowDocument.Blocks.Add(ReportTable);
            ReportTable.Columns.Add(new TableColumn());
            ReportTable.Columns.Add(new TableColumn());
            TableRowGroup currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            //IEC61850.GooseP
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850GoosePublishers), 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850GooseTimers), 12, ReportTable.Columns.Count));
            // The four timing slots belong to the GoosePublishers collection, not to a single
            // publisher, so they are written once, before the per-publisher loop.
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GoCBs_T0, _viewModel.Iec61850Model.GoosePublishers.TimingSlot0.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GoCBs_T1, _viewModel.Iec61850Model.GoosePublishers.TimingSlot1.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GoCBs_T2, _viewModel.Iec61850Model.GoosePublishers.TimingSlot2.ToString()));
            currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GoCBs_T3, _viewModel.Iec61850Model.GoosePublishers.TimingSlot3.ToString()));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            // Each publisher block holds the enable flag and the identification rows, then a
            // destination-address subsection (octets 5 and 6 and APPID). A VLAN subsection (VID,
            // CFI, user priority) follows, and an empty header row closes the block.
            foreach (ViewModel.Iec61850.GoosePublisher item in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
            {
                // This label is a literal English string rather than a Localization entry.
                currentRowGroup.Rows.Add(CreateRow("GOOSE enabled", GetBooleanSymbol(item.Enable)));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850LogicalDevice, item.Ld?.DisplayName));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseName, item.Name));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseGoID, item.GoID));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850DataSetsName, item.DataSet?.Name));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850ConfRev, item.ConfRev.ToString()));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850GooseDstAddress), 12, ReportTable.Columns.Count));
                // DstAddress and its VLAN are dereferenced directly, while Ld and DataSet above
                // use null-conditionals.
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseAddr5, item.DstAddress.Octet5.ToString()));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseAddr6, item.DstAddress.Octet6.ToString()));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseAPPID, item.DstAddress.APPID.ToString()));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Format(Localization.Iec61850GooseVLAN), 12, ReportTable.Columns.Count));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseVID, item.DstAddress.VLAN.VID.ToString()));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseCFI, item.DstAddress.VLAN.CFI.ToString()));
                currentRowGroup.Rows.Add(CreateRow(Localization.Iec61850GooseUserPriority, item.DstAddress.VLAN.User_priority.ToString()));
                currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            }
        }
    }
}

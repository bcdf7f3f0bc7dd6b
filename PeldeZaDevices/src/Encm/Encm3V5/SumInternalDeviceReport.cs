/*
 * Extends the device report for summing internal devices and Ce6850m devices, writing their
 * settings as rows of WPF table row groups. The CreateDevicesMainSettingTableSetting override
 * switches on device.Type. SumInternal devices get type and description rows followed by a
 * data-set section in a new row group on ReportTable. Ce6850m devices get a short list that
 * includes their ASCII address, Sepam and Bmrz get only type and description, and all other types
 * use the common sequence. The data-set section walks the device's parameters and writes each
 * one's settings and source parameters under its name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class SumInternalDeviceReport : IntermediateDeviceReport
    {
        /// <summary>
        /// Repeats the base class's common sequence step for step. The two are separate copies, so
        /// an edit to one leaves the other unchanged, and reports from the two classes can drift
        /// apart.
        /// </summary>
        public override void CreateDevicesMainSettingTableSetting_Common(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingFarDeviceMaskOr(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingIP(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingIec101(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingEnable101(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingSynch(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingStartAdrTs(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTs(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingStartAdrTsOprosa(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTsOprosa(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingStartAdrTi(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTi(device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.ModbusIed)
                CreateDevicesMainSettingTableSettingModbusSendCommand(device as ModbusDevice, currentRowGroup);

            CreateDevicesMainSettingTableSettingStartAdrTu(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTu(device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.ModbusIed)
                CreateDevicesMainSettingTableSettingModbusTu(device as ModbusDevice,currentRowGroup);

            CreateDevicesMainSettingTableSettingPassword(device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Ipc3)
                CreateDevicesMainSettingTableSettingIpc3(device as Ipc3Device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Ipc17)
                CreateDevicesMainSettingTableSettingIpc17(device as Ipc17Device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Aet)
                CreateDevicesMainSettingTableSettingAet(device as AetDevice, currentRowGroup);

            CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }


        /// <summary>
        /// Writes four label/value rows for a TS sum parameter into the given group. The logical
        /// operation and source parameters are shown as the entries that LogicalType and
        /// SourceParameters select from their lists, not as the raw selectors.
        /// </summary>
        public void CreateTableSumInternalAddressTS(SumInternalDeviceParameterAddressTs _param, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(PeldeZa.Properties.Localization.LogicalOperation ?? "", 
                _param.ListLogicalType[_param.LogicalType]));

            // The inversion flags go through GetBooleanSymbol rather than being written as
            // True/False text.
            currentRowGroup.Rows.Add(CreateRow(PeldeZa.Properties.Localization.InvertParameters ?? "", 
                GetBooleanSymbol(_param.InversionParameters)));

            currentRowGroup.Rows.Add(CreateRow(PeldeZa.Properties.Localization.InvertResults ?? "", 
                GetBooleanSymbol(_param.InversionResult)));

            currentRowGroup.Rows.Add(CreateRow(PeldeZa.Properties.Localization.Parameters ?? "", 
                _param.ListSourceParameters[_param.SourceParameters]));
        }





        /// <summary>
        /// Writes three rows for a TI sum parameter. The value type and coefficient type are looked
        /// up in their lists by the selected ValueType and FactorType, and the coefficient is shown
        /// in its CoefficientIntString form.
        /// </summary>
        public void CreateTableSumInternalAddressTI(SumInternalDeviceParameterAddressTi _param, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            currentRowGroup.Rows.Add(CreateRow(PeldeZa.Properties.Localization.ValueType ?? "", 
                _param.ListValueType[_param.ValueType]));

            currentRowGroup.Rows.Add(CreateRow(PeldeZa.Properties.Localization.CoefficientType ?? "", 
                _param.ListFactorType[_param.FactorType]));

            currentRowGroup.Rows.Add(CreateRow(PeldeZa.Properties.Localization.Coefficient ?? "", _param.CoefficientIntString));

        }

        /// <summary>
        /// Ignores the group it is given: the parameter is replaced by a fresh group that is added
        /// to ReportTable, so the whole data set lands in its own row group after those already on
        /// the table, and the caller's group gets no rows from here.
        /// </summary>
        public virtual void CreateTableSumInternalDataSet(Device _device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            currentRowGroup = new TableRowGroup() { };
            ReportTable.RowGroups.Add(currentRowGroup);

            // The data-set title row is framed by two blank header rows, each built with the
            // table's current column count.
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(Localization.DataSetName, 15, ReportTable.Columns.Count));//Имя набора данных
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));

            // The foreach casts each element to ParameterAddress; an element of any other type
            // throws InvalidCastException.
            foreach(ParameterAddress _param in _device.Parameters)
            {
                // Every parameter starts with a blank row and then a row holding its full name,
                // whether or not it is a TS or TI sum parameter. Other parameter types get only
                // these two rows.
                currentRowGroup.Rows.Add(CreateRow(String.Empty, ""));//Пустая строка
                currentRowGroup.Rows.Add(CreateRow(_param.FullName, ""));

                if (_param is SumInternalDeviceParameterAddressTs)
                {
                    CreateTableSumInternalAddressTS((SumInternalDeviceParameterAddressTs)_param, currentRowGroup);
                    // The list of input parameters is written only when the TS parameter is also a
                    // SumInternalDeviceParameterAddress. Each input becomes one row labelled with
                    // its full name, or an empty label when that name is null.
                    if (_param is SumInternalDeviceParameterAddress) 
                    {
                        SumInternalDeviceParameterAddressTs par = (SumInternalDeviceParameterAddressTs)_param;
                        foreach (SumInternalDeviceInputParameter sumPar in par.ListInputParameters)
                        {
                            currentRowGroup.Rows.Add(CreateRow(sumPar.InputParameter.FullName ?? "", ""));
                        }
                    }
                }

                // This is a separate if, not an else, so the TI block is checked for every
                // parameter independently of the TS block.
                if (_param is SumInternalDeviceParameterAddressTi)
                {
                    CreateTableSumInternalAddressTI((SumInternalDeviceParameterAddressTi)_param, currentRowGroup);
                    if (_param is SumInternalDeviceParameterAddress) {

                        SumInternalDeviceParameterAddressTi par = (SumInternalDeviceParameterAddressTi)_param;
                        foreach (SumInternalDeviceParameterAddressTiElement sumPar in par.ListSumParameters)
                        {
                            // Each summed element becomes one row whose label joins the operation
                            // type's description and the parameter's full name with one space, in
                            // the list's order.
                            currentRowGroup.Rows.Add(CreateRow(sumPar.OperationType.Description + " " + sumPar.Parameter.FullName ?? "", ""));
                        }
                        
                    }
                }
            }
        }
        /// <summary>
        /// Sum devices show only type and description in the caller's group; their data set is
        /// written by CreateTableSumInternalDataSet into a new group.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting_SumInternal(Device device, TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateTableSumInternalDataSet(device, currentRowGroup);
        }

        /// <summary>
        /// The device must be a Ce6850mDevice: for any other type the as-cast yields null and
        /// reading AddressASCII throws NullReferenceException. In this class it is reached only
        /// through the Ce6850m branch of the switch.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSettingAddress(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            TableRow row = CreateRow(String.Format(Localization.Address),
                                      (device as Ce6850mDevice).AddressASCII);
            currentRowGroup.Rows.Add(row);
        }
        public virtual void CreateDevicesMainSettingTableSetting_ce6850m_Params()
        {
        }

        /// <summary>
        /// Ce6850m devices get a shorter list than the common one, with no IP, IEC 101,
        /// synchronisation, address-range or password rows. Their address row sits between the
        /// timeout row and the polling-disable row.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting_ce6850m(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingFarDeviceMaskOr(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingAddress(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }

        public override void CreateDevicesMainSettingTableSetting(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // SumInternal and Ce6850m get their own builders here, while Sepam and Bmrz keep the
            // base behaviour of type and description only.
            switch (device.Type)
            {
                case TypePollingDeviceEnum.SumInternal:
                    CreateDevicesMainSettingTableSetting_SumInternal(device, currentRowGroup);
                    break;
                case TypePollingDeviceEnum.Ce6850m:
                    CreateDevicesMainSettingTableSetting_ce6850m(device, currentRowGroup);
                    break;
                case TypePollingDeviceEnum.Sepam:
                    CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                    break;
                case TypePollingDeviceEnum.Bmrz:
                    CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                    break;
                // Every type not named above, ModbusIed, Ipc3, Ipc17 and Aet included, goes
                // through the overridden common sequence.
                default:
                    CreateDevicesMainSettingTableSetting_Common(device, currentRowGroup);
                    break;
            }
        }
    }
}

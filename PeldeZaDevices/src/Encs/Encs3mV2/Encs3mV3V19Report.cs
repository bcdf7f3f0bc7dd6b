/*
 * Chooses the main-settings layout of the report from each device's polling type and adds a
 * data-set section for SumInternal devices. CreateDevicesMainSettingTableSetting switches on
 * device.Type to one of four layout methods. Each layout calls the inherited row builders in a
 * fixed order into the caller's row group. The SumInternal layout ends by appending a separate row
 * group to ReportTable. That group has a title, and then for each parameter its name, its TS logic
 * settings or TI value settings, and the parameters it combines. Stored selections are turned into
 * display text by looking them up in the lookup lists on the parameter or device.
 */
using System.Windows.Documents;
using PeldeZa.Properties;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    // ReSharper disable once InconsistentNaming
    public class Encs3mV3V19Report : Encs3mV3V18Report
    {
        public void CreateTableSumInternalAddressTS(SumInternalDeviceParameterAddressTs _param, TableRowGroup currentRowGroup)
        {
            // Each TS setting is shown as display text. The stored LogicalType and
            // SourceParameters selections are looked up in their lists, and the two inversion
            // flags go through GetBooleanSymbol. A null localized label becomes an empty string.
            currentRowGroup.Rows.Add(CreateRow(Localization.LogicalOperation ?? "", _param.ListLogicalType[_param.LogicalType]));
            currentRowGroup.Rows.Add(CreateRow(Localization.InvertParameters ?? "", GetBooleanSymbol(_param.InversionParameters)));
            currentRowGroup.Rows.Add(CreateRow(Localization.InvertResults ?? "", GetBooleanSymbol(_param.InversionResult)));
            currentRowGroup.Rows.Add(CreateRow(Localization.Parameters ?? "", _param.ListSourceParameters[_param.SourceParameters]));
        }
        public void CreateTableSumInternalAddressTI(SumInternalDeviceParameterAddressTi _param, TableRowGroup currentRowGroup)
        {
            // TI settings follow the same pattern. ValueType and FactorType select their text from
            // ListValueType and ListFactorType, and the coefficient is written in its string form.
            currentRowGroup.Rows.Add(CreateRow(Localization.ValueType ?? "", _param.ListValueType[_param.ValueType]));
            currentRowGroup.Rows.Add(CreateRow(Localization.CoefficientType ?? "", _param.ListFactorType[_param.FactorType]));
            currentRowGroup.Rows.Add(CreateRow(Localization.Coefficient ?? "", _param.CoefficientIntString));
        }
        /// <summary>
        /// The currentRowGroup argument is not written to. It is replaced at once by a new group
        /// appended to ReportTable, so the data set forms its own group after whatever rows the
        /// caller's group already holds.
        /// </summary>
        public virtual void CreateTableSumInternalDataSet(Device _device, TableRowGroup currentRowGroup)
        {
            currentRowGroup = new TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);
            // The title row sits between two empty header rows, and each of the three spans every
            // column of ReportTable.
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(Localization.DataSetName, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            foreach (var param in _device.Parameters)
            {
                // Each parameter starts with a blank row, followed by a row holding only its full
                // name.
                currentRowGroup.Rows.Add(CreateRow(string.Empty, ""));
                currentRowGroup.Rows.Add(CreateRow(param.FullName, ""));
                // The TS and TI checks are separate ifs rather than else-if, so each one applies
                // on its own. A parameter matching neither adds only the two rows above.
                if (param is SumInternalDeviceParameterAddressTs)
                {
                    CreateTableSumInternalAddressTS((SumInternalDeviceParameterAddressTs)param, currentRowGroup);
                    if (param is SumInternalDeviceParameterAddress)
                    {
                        SumInternalDeviceParameterAddressTs _t = (SumInternalDeviceParameterAddressTs)param;
                        // Inputs are listed one per row by full name, and a null name becomes an
                        // empty string.
                        foreach (SumInternalDeviceInputParameter ip in _t.ListInputParameters)
                        {
                            currentRowGroup.Rows.Add(CreateRow(ip.InputParameter.FullName ?? "", ""));
                        }
                    }
                }
                if (param is SumInternalDeviceParameterAddressTi)
                {
                    CreateTableSumInternalAddressTI((SumInternalDeviceParameterAddressTi)param, currentRowGroup);
                    if (param is SumInternalDeviceParameterAddress)
                    {
                        SumInternalDeviceParameterAddressTi _ti = (SumInternalDeviceParameterAddressTi)param;
                        foreach (SumInternalDeviceParameterAddressTiElement sp in _ti.ListSumParameters)
                        {
                            // Each summed element reads as its operation's description, a space,
                            // and then the parameter's full name.
                            currentRowGroup.Rows.Add(CreateRow(sp.OperationType.Description + " " + sp.Parameter.FullName, ""));
                        }
                    }
                }
            }

        }
        /// <summary>
        /// SumInternal devices show only the type and description rows here, followed by the
        /// separate data-set group.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting_SumInternal(Device device, TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateTableSumInternalDataSet(device, currentRowGroup);
        }
        /// <summary>
        /// This is the default layout, in a fixed row order. General rows come first, then the
        /// start address and count for TS, TsOprosa, TI and TU in that order, with ModbusIed-only
        /// rows after the TS, TI and TU blocks. Password, the Ipc3, Ipc17 or Aet rows and
        /// DisableTsOprosa come last. The casts to ModbusDevice, Ipc3Device, Ipc17Device and
        /// AetDevice require the object's class to match its Type value; otherwise they throw
        /// InvalidCastException.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting_Common(Device device, TableRowGroup currentRowGroup)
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
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                CreateDevicesMainSettingTableSettingSourceTs(device, currentRowGroup);
            }

            CreateDevicesMainSettingTableSettingStartAdrTsOprosa(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTsOprosa(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingStartAdrTi(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTi(device, currentRowGroup);
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                CreateDevicesMainSettingTableSettingModbusSendCommand((ModbusDevice)device, currentRowGroup);
            }

            CreateDevicesMainSettingTableSettingStartAdrTu(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingNumTu(device, currentRowGroup);
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                CreateDevicesMainSettingTableSettingModbusTu((ModbusDevice)device, currentRowGroup);
            }

            CreateDevicesMainSettingTableSettingPassword(device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Ipc3)
            {
                CreateDevicesMainSettingTableSettingIpc3((Ipc3Device)device, currentRowGroup);
            }
            if (device.Type == TypePollingDeviceEnum.Ipc17)
            {
                CreateDevicesMainSettingTableSettingIpc17((Ipc17Device)device, currentRowGroup);
            }
            if (device.Type == TypePollingDeviceEnum.Aet)
            {
                CreateDevicesMainSettingTableSettingAet((AetDevice)device, currentRowGroup);
            }
            CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }

        /// <summary>
        /// This is called only for ModbusIed devices. It adds a row only when ModbusVisibility is
        /// 0, and that row shows the SendCommandTs selection looked up in SendCommandTsList.
        /// </summary>
        private void CreateDevicesMainSettingTableSettingSourceTs(Device device, TableRowGroup currentRowGroup)
        {
            if (device.ModbusVisibility == 0)
            {
                ModbusDevice _device = (ModbusDevice)device;
                TableRow row = CreateRow(_device.SendCommandTsDescription, _device.SendCommandTsList[_device.SendCommandTs]);
                currentRowGroup.Rows.Add(row);
            }
        }
        public virtual void CreateDevicesMainSettingTableSettingAddress(Device device, TableRowGroup currentRowGroup)
        {
            // The cast requires a Ce6850mDevice, which this method reaches through the Ce6850m
            // case of the type switch. The value cell shows AddressASCII.
            TableRow row = CreateRow(string.Format(Localization.Address), ((Ce6850mDevice)device).AddressASCII);
            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// This layout leaves out the IP, address-range, count and password rows of the common
        /// layout and adds the device address row instead.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting_ce6850m(Device device, TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingFarDeviceMaskOr(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingAddress(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }

        /// <summary>
        /// Writes only the type and description rows.
        /// </summary>
        public virtual void CreateDevicesMainSettingTableSetting_OnlySynch(Device device, TableRowGroup currentRowGroup)
        {
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
        }

        /// <summary>
        /// Sepam, Bmrz and SyredorDevice share the two-row layout. Any type not listed gets the common
        /// layout.
        /// </summary>
        public override void CreateDevicesMainSettingTableSetting(Device device, TableRowGroup currentRowGroup)
        {
            switch (device.Type)
            {
                // Each listed type maps to exactly one layout method, and the caller's row group
                // is passed through unchanged.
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
                case TypePollingDeviceEnum.SyredorDevice:
                    CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                    break;

                default:
                    CreateDevicesMainSettingTableSetting_Common(device, currentRowGroup);
                    break;
            }
            
        }
    }
}

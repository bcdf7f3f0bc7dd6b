using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 2.17
    /// </summary>
    public class Encs3mV2V17Report : Encs3mV2V16Report
    {
        #region [Filling of the table]

        /// <summary>
        /// Создание текста таблицы для внутреннего устройства "Суммирование ТС"
        /// </summary>
        /// <param name="_param">Параметр</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public void CreateTableSumInternalAddressTS(SumInternalDeviceParameterAddressTs _param, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // The chosen logical operation is shown by using LogicalType as an index into
            // ListLogicalType. It must be a valid position in that list, or the indexer throws and
            // the whole report fails. A null localized caption is replaced with an empty string,
            // so the row is still added.
            currentRowGroup.Rows.Add(CreateRow(Localization.LogicalOperation ?? "", _param.ListLogicalType[_param.LogicalType]));
            currentRowGroup.Rows.Add(CreateRow(Localization.InvertParameters ?? "", GetBooleanSymbol(_param.InversionParameters)));
            currentRowGroup.Rows.Add(CreateRow(Localization.InvertResults ?? "", GetBooleanSymbol(_param.InversionResult)));
            // SourceParameters is an index into ListSourceParameters and must be within its range.
            currentRowGroup.Rows.Add(CreateRow(Localization.Parameters ?? "", _param.ListSourceParameters[_param.SourceParameters]));
        }

        /// <summary>
        /// Создание текста таблицы для внутреннего устройства "Вычисление ТИ"
        /// </summary>
        /// <param name="_param">Параметр</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public void CreateTableSumInternalAddressTI(SumInternalDeviceParameterAddressTi _param, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // ValueType and FactorType are indices into their display lists. An out-of-range value
            // throws rather than leaving the cell blank.
            currentRowGroup.Rows.Add(CreateRow(Localization.ValueType ?? "", _param.ListValueType[_param.ValueType]));
            currentRowGroup.Rows.Add(CreateRow(Localization.CoefficientType ?? "", _param.ListFactorType[_param.FactorType]));
            // The coefficient is shown through its ready-made string form, not formatted here.
            currentRowGroup.Rows.Add(CreateRow(Localization.Coefficient ?? "", _param.CoefficientIntString));
        }

        /// <summary>
        /// Создать таблицу с параметрами внутреннего устройства "Суммирование ТС"
        /// </summary>
        /// <param name="_device">Устройство с наборами данных для создания таблицы</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public virtual void CreateTableSumInternalDataSet(Device _device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // The incoming row group is replaced by a new one attached to ReportTable. Everything
            // below goes into this new section, and the caller's group gets no rows from this
            // method.
            currentRowGroup = new System.Windows.Documents.TableRowGroup();
            ReportTable.RowGroups.Add(currentRowGroup);

            // Spacer, title, spacer. The values 10 and 15 go to CreateHeaderRow along with the
            // full column count, so each header spans the whole table.
            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(Localization.DataSetName, 15, ReportTable.Columns.Count));

            currentRowGroup.Rows.Add(CreateHeaderRow(string.Empty, 10, ReportTable.Columns.Count));

            // Each parameter gets a blank separator row and a name row, followed by its
            // type-specific rows. If Parameters is empty, only the headers are emitted.
            foreach (var parameter in _device.Parameters)
            {
                currentRowGroup.Rows.Add(CreateRow(string.Empty, ""));
                currentRowGroup.Rows.Add(CreateRow(parameter.FullName, ""));

                // The TS and TI checks are separate ifs, not else-if. A parameter matching both
                // would print both blocks.
                if (parameter is SumInternalDeviceParameterAddressTs)
                {
                    CreateTableSumInternalAddressTS((SumInternalDeviceParameterAddressTs)parameter, currentRowGroup);

                    // Input parameters are listed only when the parameter is also a
                    // SumInternalDeviceParameterAddress. Each input becomes a name row with an
                    // empty value.
                    if (parameter is SumInternalDeviceParameterAddress)
                    {
                        SumInternalDeviceParameterAddressTs item = (SumInternalDeviceParameterAddressTs)parameter;
                        foreach (var param in item.ListInputParameters)
                        {
                            currentRowGroup.Rows.Add(CreateRow(param.InputParameter.FullName ?? "", ""));
                        }
                    }
                }

                if (parameter is SumInternalDeviceParameterAddressTi)
                {
                    CreateTableSumInternalAddressTI((SumInternalDeviceParameterAddressTi)parameter, currentRowGroup);

                    if (parameter is SumInternalDeviceParameterAddress)
                    {
                        SumInternalDeviceParameterAddressTi item = (SumInternalDeviceParameterAddressTi)parameter;
                        foreach (var param in item.ListSumParameters)
                        {
                            // The operation description and the parameter name are joined with one
                            // space. For example, description "+" and name "P1" give "+ P1".
                            currentRowGroup.Rows.Add(CreateRow( param.OperationType.Description +" "+ param.Parameter.FullName, ""));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Создание таблицы с типом устройства в виде таблицы для внутреннего устройства "Суммирование ТС"
        /// </summary>
        /// <param name="device">Устройство с параметрами</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public virtual void CreateDevicesMainSettingTableSetting_SumInternal(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // Тип устройства
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);

            // Комментарий к устройству
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);

            // This comes after the type and description rows. Because it opens its own row group,
            // the data set always follows them in the table.
            CreateTableSumInternalDataSet(device, currentRowGroup);
        }

        /// <summary>
        /// Создание таблицы с типом устройства в виде таблицы для "ИЭД с интерфейсом Ethernet, Бemn, ИЭК-61850-8-1, ИЭК-103"
        /// </summary>
        /// <param name="device">Устройство с параметрами</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public virtual void CreateDevicesMainSettingTableSetting_Common(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // Тип устройства
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);

            // Комментарий к устройству
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);

            // Адрес запроса ET-7000/ET-87xx
            CreateDevicesMainSettingTableSettingFarDeviceMaskOr(device, currentRowGroup);

            // Параметры подключения по Ethernet
            CreateDevicesMainSettingTableSettingIP(device, currentRowGroup);

            // Таймаут после ответа (2.8+)
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);


            // Опрос по протоколу МЭК-60870-5-101  (Жесткое или мягкое управление).
            CreateDevicesMainSettingTableSettingIec101(device, currentRowGroup);

            // Устройство включено (2.8+) Только для МЭК-101.
            CreateDevicesMainSettingTableSettingEnable101(device, currentRowGroup);

            // Опрос по протоколу МЭК-60870-5-101 (Синхронизация).
            CreateDevicesMainSettingTableSettingSynch(device, currentRowGroup);

            // Начальный адрес ТС
            CreateDevicesMainSettingTableSettingStartAdrTs(device, currentRowGroup);

            // Кол-во ТС
            CreateDevicesMainSettingTableSettingNumTs(device, currentRowGroup);

            // Начальный адрес ТС опроса
            CreateDevicesMainSettingTableSettingStartAdrTsOprosa(device, currentRowGroup);

            // Кол-во ТС опроса
            CreateDevicesMainSettingTableSettingNumTsOprosa(device, currentRowGroup);

            // Начальный адрес ТИ
            CreateDevicesMainSettingTableSettingStartAdrTi(device, currentRowGroup);

            // Кол-во ТИ
            CreateDevicesMainSettingTableSettingNumTi(device, currentRowGroup);

            // Добавить параметры для Modbus
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
                CreateDevicesMainSettingTableSettingModbusSendCommand((ModbusDevice)device, currentRowGroup);

            // Начальный адрес ТУ
            CreateDevicesMainSettingTableSettingStartAdrTu(device, currentRowGroup);

            // Кол-во ТУ
            CreateDevicesMainSettingTableSettingNumTu(device, currentRowGroup);

            // Добавить параметры для Modbus
            if (device.Type == TypePollingDeviceEnum.ModbusIed)
                CreateDevicesMainSettingTableSettingModbusTu((ModbusDevice)device, currentRowGroup);

            // Пароль на доступ к данным
            CreateDevicesMainSettingTableSettingPassword(device, currentRowGroup);

            // Each cast relies on device.Type matching the concrete device class. A mismatch
            // throws InvalidCastException.
            if (device.Type == TypePollingDeviceEnum.Ipc3)
                CreateDevicesMainSettingTableSettingIpc3((Ipc3Device)device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Ipc17)
                CreateDevicesMainSettingTableSettingIpc17((Ipc17Device)device, currentRowGroup);

            if (device.Type == TypePollingDeviceEnum.Aet)
                CreateDevicesMainSettingTableSettingAet((AetDevice)device, currentRowGroup);

            // The disable-polling row is always last for these device types.
            CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }

        /// <summary>
        /// Создание таблицы с типом устройства в виде таблицы для этых устройств "ИЭД со стандартным интерфейсом Modbus, ET-7000, ET-87XX, МЭК-101 (МОЭ+RS-232)"
        /// </summary>
        /// <param name="device">Устройство с параметрами</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public virtual void CreateDevicesMainSettingTableSettingAddress(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // The cast to Ce6850mDevice holds because only the Ce6850m branch of the switch
            // reaches this method. Any other device type throws here.
            System.Windows.Documents.TableRow row = CreateRow(
                string.Format(Localization.Address),
                ((Ce6850mDevice)device).AddressASCII);

            currentRowGroup.Rows.Add(row);
        }

        /// <summary>
        /// Создание таблицы с типом устройства в виде таблицы для этых устройств "ИЭД со стандартным интерфейсом Modbus, ET-7000, ET-87XX, МЭК-101 (МОЭ+RS-232)"
        /// </summary>
        /// <param name="device">Устройство с параметрами</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public virtual void CreateDevicesMainSettingTableSetting_ce6850m(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // Row order here sets the order of rows in the printed table for Ce6850m devices.
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingFarDeviceMaskOr(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingTimeoutAfterReceive(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingAddress(device, currentRowGroup);

            CreateDevicesMainSettingTableSettingDisableTsOprosa(device, currentRowGroup);
        }

        /// <summary>
        /// Создание таблицы с типом устройства в виде таблицы для этых устройств "Бemn, ИЭК-61850-8-1, ИЭК-103"
        /// </summary>
        /// <param name="device">Устройство с параметрами</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public virtual void CreateDevicesMainSettingTableSetting_OnlySynch(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // These device types print only the type and description rows.
            CreateDevicesMainSettingTableSettingType(device, currentRowGroup);
            CreateDevicesMainSettingTableSettingDescription(device, currentRowGroup);
        }

        /// <summary>
        /// Создать таблицу устройства
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public override void CreateDevicesMainSettingTableSetting(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // Every type not listed explicitly falls through to the common layout.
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
                case TypePollingDeviceEnum.SyredorDevice:
                    CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                    break;
                default:
                    CreateDevicesMainSettingTableSetting_Common(device, currentRowGroup);
                    break;
            }
        }
        #endregion [Filling of the table]
    }
}

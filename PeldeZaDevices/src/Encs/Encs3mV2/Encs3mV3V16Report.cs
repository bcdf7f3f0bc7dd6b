using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3 версии 1.6
    /// </summary>
    public class Encs3mV3V16Report : Encs3mV2V16Report
    {
        #region [Filling of the table]

        /// <summary>
        /// Создание таблицы с параметрами внутреннего устройства "ИЭД с интерфейсом UDP по МЭК 60870-5-101"
        /// </summary>
        /// <param name="device">Устройство с наборами данных для создания таблицы</param>
        /// <param name="currentRowGroup">Контейнер для таблицы</param>
        public override void CreateDevicesParametersTableSetting(Device device, System.Windows.Documents.TableRowGroup currentRowGroup)
        {
            // For UDP IEC-101 devices with exactly one parameter whose GroupIndex is above zero, a
            // single explanatory header replaces the table. No column header and no parameter rows
            // are emitted in that case.
            if (device.Type == TypePollingDeviceEnum.IedPollingUdpIec101FullDescription)
            {
                if (device.Parameters.Where(x => x.GroupIndex > 0).Count() == 1)
                {
                    currentRowGroup.Rows.Add(CreateHeaderRow(string.Format(Localization.IedPollingUdpIec101FullDescription), 10, ReportTable.Columns.Count));
                    return;
                }
            }

            // In all other cases the Parameter/Group header row comes first. It is then passed to
            // CreateParameter together with the group.
            var rowHeader = CreateRow(string.Format(Localization.Parameter), string.Format(Localization.Group));

            currentRowGroup.Rows.Add(rowHeader);
            CreateParameter(device, currentRowGroup, rowHeader);
        }

        #endregion [Filling of the table]
    }
}

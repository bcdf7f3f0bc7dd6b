/*
 * Adds one row to the base additional-configuration table. The row shows, for each channel,
 * whether the channel is disabled in slave mode.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3.23
    /// </summary>
    public class Encs3mV3V23Report : Encs3mV3V22Report
    {
        #region [Filling of the table]

        /// <summary>
        /// Создание таблицы доп параметров
        /// </summary>
        public override void CreateChannelsTableSettingsAdditionalConfig(TableRowGroup currentRowGroup)
        {

            // The base rows come first, so this row ends up at the bottom of the group.
            base.CreateChannelsTableSettingsAdditionalConfig(currentRowGroup);

            System.Windows.Documents.TableRow row = new System.Windows.Documents.TableRow();


            CreateCellInRow(row, string.Format(Localization.ChanelDisableOnSlaveModePropertyDescription), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // Unlike the UART rows, there is no visibility or null check here, so every
                // channel gets a symbol.
                CreateCellInRow(row, GetBooleanSymbol(channel.DisableOnSlaveMode), 8);
            }

            currentRowGroup.Rows.Add(row);
        }
        #endregion [Filling of the table]
    }
}

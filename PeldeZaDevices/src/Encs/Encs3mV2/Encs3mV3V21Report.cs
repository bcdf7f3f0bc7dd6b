/*
 * Extends the 3.20 report's UART port table with five more rows of per-channel port settings: stop
 * bits, whether intersymbol time is used, the intersymbol time, the intersymbol wait time, and
 * whether the channel answers in slave mode. Each row has a label cell followed by one value cell
 * per channel, in the order of ChannelsSetting.Channels.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3.21
    /// </summary>
    public class Encs3mV3V21Report : Encs3mV3V20Report
    {
        #region [Filling of the table]

        /// <summary>
        /// Создание таблицы порта для UART
        /// </summary>
        public override void CreateChannelsTableSettingsUart(TableRowGroup currentRowGroup)
        {
            // The base rows are written first, so the new rows appear below them in the same row
            // group.
            base.CreateChannelsTableSettingsUart(currentRowGroup);

            System.Windows.Documents.TableRow row = new System.Windows.Documents.TableRow();

            // Every row here follows the same pattern: the label cell comes first, then one cell
            // per channel. With three channels, for example, each row holds four cells.
            CreateCellInRow(row, string.Format(Localization.UartStopBits), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // A channel whose port settings are hidden or missing gets an empty cell rather
                // than no cell. This keeps its column lined up with the other rows.
                CreateCellInRow(row, channel.PortSettingsVisibility != System.Windows.Visibility.Visible || channel.PortSettings == null ?
                    string.Empty : channel.PortSettings.StopBits.ToString(), 8);
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();

            CreateCellInRow(row, string.Format(Localization.UartUseIntersymbolTime), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // The same visibility and null guard applies, and the boolean is shown through
                // GetBooleanSymbol.
                CreateCellInRow(row, channel.PortSettingsVisibility != System.Windows.Visibility.Visible || channel.PortSettings == null ?
                    string.Empty : GetBooleanSymbol(channel.PortSettings.UseIntersymbolTime), 8);
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();

            CreateCellInRow(row, string.Format(Localization.UartIntersymbolTimeWithUnit), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // The time values are taken as preformatted strings from the port settings, and
                // the unit appears in the row label.
                CreateCellInRow(row, channel.PortSettingsVisibility != System.Windows.Visibility.Visible || channel.PortSettings == null ?
                    string.Empty : channel.PortSettings.IntersymbolTimeString, 8);
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();

            CreateCellInRow(row, string.Format(Localization.UartWaitIntersymbolTimeWithUnit), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                CreateCellInRow(row, channel.PortSettingsVisibility != System.Windows.Visibility.Visible || channel.PortSettings == null ?
                    string.Empty : channel.PortSettings.WaitIntersymbolTimeString, 8);
            }

            currentRowGroup.Rows.Add(row);

            row = new System.Windows.Documents.TableRow();

            // The row for answering in slave mode is added last, so it closes the UART section.
            CreateCellInRow(row, string.Format(Localization.AnswerTheChannelsInSlaveMode), 8);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                CreateCellInRow(row, channel.PortSettingsVisibility != System.Windows.Visibility.Visible || channel.PortSettings == null ?
                    string.Empty : GetBooleanSymbol(channel.PortSettings.EnableSendOnSlave), 8);
            }

            currentRowGroup.Rows.Add(row);
        }
        #endregion [Filling of the table]
    }
}

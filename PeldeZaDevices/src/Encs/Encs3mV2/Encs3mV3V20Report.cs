/*
 * Extends the inherited socket section of the channels table with two rows: KeepAlive and its
 * interval in seconds. Each row holds a label cell followed by one cell per channel, in the order
 * of _viewModel.ChannelsSetting.Channels.
 */
using System.Windows.Documents;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    // ReSharper disable once InconsistentNaming
    public class Encs3mV3V20Report : Encs3mV3V19Report
    {
        public override void CreateChannelsTableSettingsSocket(TableRowGroup currentRowGroup)
        {
            // Runs first, so these rows come after the inherited socket rows.
            base.CreateChannelsTableSettingsSocket(currentRowGroup);
            TableRow row;
            #region KeepAlive
            row = new TableRow();
            CreateCellInRow(row, "KeepAlive", 8d);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // A channel whose KeepAliveVisibility is not 0 still gets an empty cell, so every
                // column stays lined up with its channel.
                CreateCellInRow(row, channel.KeepAliveVisibility == 0 ? GetBooleanSymbol(channel.KeepAlive) : string.Empty, 8d);
            }
            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, "KeepAlive Interval, s", 8d);
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                CreateCellInRow(row, channel.KeepAliveVisibility == 0 ? channel.KeepAliveIntervalString : string.Empty, 8d);
            }
            currentRowGroup.Rows.Add(row);
            #endregion
        }
    }
}

/*
 * Extends the channel settings report with one more table row that shows, for each channel,
 * whether its element archives are sent in separate frames, and appends that row after the rows
 * the base class writes for the algorithm section.
 */
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v16Report : Encm3V5v15Report
    {
        public virtual void CreateChannelsTableSettingsArchiveСК11(TableRowGroup currentRowGroup)
        {
            var row = new TableRow();
            var cell = CreateCell(string.Format(Localization.TransmitElementArchivesInSeparateFrames), 8d);
            row.Cells.Add(cell);
            // One cell per channel follows the label cell, in list order, so each value lines up
            // with its channel's column.
            foreach (Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                cell = CreateCell(GetBooleanSymbol(channel.TransmitElementArchivesInSeparateFrames), 8d);
                row.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(row);
        }

        public override void CreateChannelsTableSettingsAlgoritm(TableRowGroup currentRowGroup)
        {
            base.CreateChannelsTableSettingsAlgoritm(currentRowGroup);
            // Runs after the base call, so this row always comes last in the group.
            CreateChannelsTableSettingsArchiveСК11(currentRowGroup);
        }
    }
}

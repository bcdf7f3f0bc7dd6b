/*
 * Adds cut-time rows to the channel algorithm settings table of a report, on top of the inherited
 * table-building steps. The override runs the inherited main and background-quality rows first,
 * then the cut-time rows. The cut-time rows appear only when the settings-level cut-time
 * visibility is Visible. Each of those rows starts with a description cell taken from the first
 * channel, followed by one cell per channel.
 */
using System.Linq;
using System.Windows.Documents;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V5Report : Encs3mV2V4Report
    {
        public virtual void CreateChannelsTableSettingsAlgoritmCutTimeFromTsTi(TableRowGroup currentRowGroup)
        {
            var currentRow = new TableRow();
            // Enumerable.First throws on an empty channel list, so this row needs at least one
            // channel.
            var cell = CreateCell(_viewModel.ChannelsSetting.Channels.First().CutTimeFromTsTiDescription, 8);
            currentRow.Cells.Add(cell);

            foreach (var channel in _viewModel.ChannelsSetting.Channels)
            {
                if (channel.CutTimeVisibility != System.Windows.Visibility.Visible)
                {
                    // A blank cell, not a skipped one, keeps one cell per channel so later
                    // channels stay in their own columns.
                    cell = CreateCell("", 8);
                }
                else
                {
                    cell = CreateCell(GetBooleanSymbol(channel.CutTimeFromTsTi), 8);
                }
                currentRow.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(currentRow);
        }

        public virtual void CreateChannelsTableSettingsAlgoritmCutTimeFromTiiTi(TableRowGroup currentRowGroup)
        {
            var currentRow = new TableRow();
            var cell = CreateCell(_viewModel.ChannelsSetting.Channels.First().CutTimeFromTiiTiDescription, 8);
            currentRow.Cells.Add(cell);

            foreach (var channel in _viewModel.ChannelsSetting.Channels)
            {
                if (channel.CutTimeVisibility != System.Windows.Visibility.Visible)
                {
                    cell = CreateCell("", 8);
                }
                else
                {
                    cell = CreateCell(GetBooleanSymbol(channel.CutTimeFromTiiTi), 8);
                }
                currentRow.Cells.Add(cell);
            }
            currentRowGroup.Rows.Add(currentRow);
        }

        public virtual void CreateChannelsTableSettingsAlgoritmCutTime(TableRowGroup currentRowGroup)
        {
            // When hidden, neither row is added at all, unlike the per-channel blanks.
            if (_viewModel.ChannelsSetting.CutTimeVisibility == System.Windows.Visibility.Visible)
            {
                CreateChannelsTableSettingsAlgoritmCutTimeFromTsTi(currentRowGroup);
                CreateChannelsTableSettingsAlgoritmCutTimeFromTiiTi(currentRowGroup);
            }
        }

        public override void CreateChannelsTableSettingsAlgoritm(TableRowGroup currentRowGroup)
        {
            // The call order fixes the order of the rows in the row group.
            CreateChannelsTableSettingsAlgoritmMain(currentRowGroup);
            CreateChannelsTableSettingsAlgoritmDisableBackgroundQuality(currentRowGroup);
            CreateChannelsTableSettingsAlgoritmCutTime(currentRowGroup);

        }
    }
}

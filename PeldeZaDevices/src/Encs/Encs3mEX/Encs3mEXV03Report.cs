/*
 * Extends the channel socket settings table of the report with two KeepAlive rows. Each row has
 * one cell per channel, appended after the rows the base class already builds. Channels whose
 * KeepAlive setting is hidden in the view-model get an empty cell, so the columns stay aligned
 * with the channel columns above.
 */
using System.Windows;
using System.Windows.Documents;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV03Report : Encs3mEXV02Report
    {

        #region -- Information about device --



        #endregion

        #region -- Common --




        #endregion

        #region -- Network --




        #endregion

        #region -- Routing --



        #endregion

        #region -- RSTP --



        #endregion

        #region -- Async ports (COM ports) --


     



        #endregion

        #region -- Devices --






        #endregion

        #region -- Channels --

        public override void CreateChannelsTableSettingsSocket(TableRowGroup currentRowGroup)
        {
            // The base rows are built first, so the KeepAlive rows always end up at the bottom of
            // this group.
            base.CreateChannelsTableSettingsSocket(currentRowGroup);
            var row = new TableRow();
            CreateCellInRow(row, "KeepAlive", 8);
            foreach (var channelVM in _viewModel.ChannelsSetting.Channels)
            {
                // A hidden KeepAlive setting still gets a cell, an empty one, so every row keeps
                // one cell per channel in Channels order.
                CreateCellInRow(row, channelVM.KeepAliveVisibility == Visibility.Visible ? GetBooleanSymbol(channelVM.KeepAlive) : string.Empty, 8);
            }

            currentRowGroup.Rows.Add(row);
            row = new TableRow();
            CreateCellInRow(row, "KeepAlive Interval, s", 8);
            foreach (var channelVM in _viewModel.ChannelsSetting.Channels)
            {
                // Shows the interval as the view-model's ready-made string, under the same
                // visibility rule as the row above.
                CreateCellInRow(row, channelVM.KeepAliveVisibility == Visibility.Visible ? channelVM.KeepAliveIntervalString : string.Empty, 8);
            }
            currentRowGroup.Rows.Add(row);
        }

        #endregion

        #region -- Addressing --



        #endregion
    }
}

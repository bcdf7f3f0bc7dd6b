/*
 * Extends the BkvV02Report output with three additions. A screensaver row follows the common
 * sections, time source and satellite-sync rows go ahead of the base synchronization rows, and
 * protocol-delay and simulated-GPS rows come after the GLONASS/GPS settings.
 */
using System.Windows.Documents;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Bkv.Report
{
    internal class BkvV03Report : BkvV02Report
    {
        public override void CreateCommonTable()
        {
            base.CreateCommonTable();

            // The appending overload adds 2 more 300-wide columns and a new row group to the
            // current table after the base sections.
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);

            TableRow row = CreateRow("Screensaver", GetBooleanSymbol(_viewModel.Common.EnableScreenSaver));
            currentRowGroup.Rows.Add(row);

        }

        public override void CreateTableSynchSetting(TableRowGroup currentRowGroup)
        {
            // The clock source text is the ListClockSource entry for the selected ClockSource;
            // both of these rows precede the base rows.
            TableRow row = CreateRow(Localization.TimeSource ?? "", _viewModel.Network.Ptp.ListClockSource[_viewModel.Network.Ptp.ClockSource]);
            currentRowGroup.Rows.Add(row);

            row = CreateRow(Localization.SynchTimeWithoutSatellitesPropertyDescription ?? "", GetBooleanSymbol(_viewModel.Common.SynhTimeWithoutSatellite));
            currentRowGroup.Rows.Add(row);

            base.CreateTableSynchSetting(currentRowGroup);
        }

        public override void CreateTableGlonnasGpsSetting(TableRowGroup currentRowGroup)
        {
            base.CreateTableGlonnasGpsSetting(currentRowGroup);

            TableRow row = CreateRow(_viewModel.Common.ApplyProtocolDelayDescription, GetBooleanSymbol(_viewModel.Common.ApplyProtocolDelay));
            currentRowGroup.Rows.Add(row);

            row = CreateRow(_viewModel.Common.IsSimulatedGpsDescription, GetBooleanSymbol(_viewModel.Common.IsSimulatedGps));
            currentRowGroup.Rows.Add(row);
        }
    }
}

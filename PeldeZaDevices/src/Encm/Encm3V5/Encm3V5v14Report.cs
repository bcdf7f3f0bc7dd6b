/*
 * Extends the v13 report. After the common settings produced by the base report, it adds a SIM
 * chapter showing the base SIM and an RS-232 chapter showing whether RS-232 is used as a discrete
 * input.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v14Report : Encm3V5v13Report
    {
        public override void CreateCommonTableSettings(TableRowGroup currentRowGroup)
        {
            base.CreateCommonTableSettings(currentRowGroup);

            // The parameter is replaced by each new chapter's row group, so the rows below go into
            // those chapters and not into the group that was passed in.
            currentRowGroup = CreaterChapterHeader("SIM");
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.BaseSim, _viewModel.Common.BaseSimDescription));

            currentRowGroup = CreaterChapterHeader("RS-232");
            currentRowGroup.Rows.Add(CreateRow(Properties.Localization.UseRs232asDI, GetBooleanSymbol(_viewModel.Common.UseRs232asDI)));
        }
    }
}

/*
 * Extends the V01 report with one extra row in the common main settings table: the archive start
 * setting, with the chosen device's name, or blank when none is chosen.
 */
using System.Windows.Documents;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuV02Report : EnmuV01Report
	{
		public override void CreateCommonTableSettingsMain(TableRowGroup currentRowGroup)
		{
			base.CreateCommonTableSettingsMain(currentRowGroup);
			// TsStartArch
			currentRowGroup.Rows.Add(CreateRow(_viewModel!.Common!.TsStartArchDescription, _viewModel!.Common!.TsStartArchDevice?.Name));
		}
	}
}

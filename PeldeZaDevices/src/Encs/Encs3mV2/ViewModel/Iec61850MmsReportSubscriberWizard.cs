/*
 * Builds and shows a wizard dialog for subscribing to IEC 61850 MMS reports. The constructor gives
 * every page one shared importer instance, so later pages work with what earlier pages loaded into
 * it. The data-assign page is added only when the device has a positive NumTs or NumTi.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class Iec61850MmsReportSubscriberWizard : NotifyPropertyChanged
	{

		#region Fields

		private WizardDialog _dialog;
		private Iec61850MmsReportSubscriberFileImporter _importer;
		private Iec61850Device _device;

		#endregion

		#region Properties

		public Iec61850Device SourceDevice
		{
			get { return _device; }
			set
			{
				_device = value;
				OnPropertyChanged("SourceDevice");
			}
		}

		#endregion


		#region Consructors

		public Iec61850MmsReportSubscriberWizard(Iec61850Device _device)
		{
			this._importer = new Iec61850MmsReportSubscriberFileImporter();
			var pages = new List<PeldeZa.Encs.Common.WizardPageControl>();
			pages.Add(new Iec61850MmsReportSubscriberFileImportPage() { Importer = this._importer });
			pages.Add(new Iec61850MmsReportSubscriberSelectedReportPage() { Importer = this._importer });

			if (_device.NumTs > 0 || _device.NumTi > 0)
				pages.Add(new Iec61850MmsReportSubscriberDataAssignPage() { Importer = this._importer, SourceDevice = _device });

			// The navigator receives the pages in list order: file import, then report selection,
			// then the optional data assignment.
			this._dialog = new WizardDialog(new PeldeZa.Encs.Common.WizardPageNavigator(pages)) { Title = Localization.ReportSubscribeWizard, WindowStartupLocation = WindowStartupLocation.CenterScreen };

		}

		#endregion


		#region Methods

		public bool ShowDialog()
		{
			this._dialog.ShowDialog();

			// A null DialogResult, as when the window closes without one being set, counts as
			// cancelled; only an explicit true returns true.
			if (this._dialog.DialogResult.HasValue && this._dialog.DialogResult.Value)
				return true;
			else
				return false;
		}

		#endregion

		#region Dispose

		public void Dispose()
		{

		}

		#endregion
	}
}

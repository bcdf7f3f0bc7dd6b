/*
 * Wizard page that loads report definitions from a file: it passes the file name typed in its view
 * to the importer. It enables Next only once the importer holds at least one report.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System.Windows;
using System.Windows.Controls;
using	System.Windows.Controls.Primitives;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public class Iec61850MmsReportSubscriberFileImportPage : PeldeZa.Encs.Common.WizardPageControl
	{

		#region Constructors

		public Iec61850MmsReportSubscriberFileImportPage()
		{
			this.Control = new Iec61850MmsReportSubscriberFileImportPageView() { subscriberFileImportPage = this };
		}

		#endregion

		public Iec61850MmsReportSubscriberFileImporter Importer { get; set; }

		public void TryImportReports()
		{
			if (this.Importer != null)
			{
				// The returned flag is not used here; ReadyNext checks Importer.Reports instead.
				bool lResult = this.Importer.TryLoadReports(((Iec61850MmsReportSubscriberFileImportPageView)this.Control).fileNameTextBox.Text);
			}
		}

		public override bool ReadyNext()
		{
			if (this.Importer != null)
				return this.Importer.Reports?.Count > 0;

			return false;
		}

		public override void Reset()
		{
			base.Reset();
		}
	}
}

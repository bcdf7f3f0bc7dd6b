/*
 * Builds the BKV options view from two option pages, added in this order. The first is an IEC 104
 * Ethernet basic-settings page that also carries the production panel and the general diagnostic
 * panel. The second is an SNTP diagnostics page whose diagnostic panel is built around the given
 * NtpController.
 */
using PeldeZa.Devices.Options;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Bkv.Options
{
	public class BkvOptions : DeviceMultiOption
	{
		#region Содержимое вкладок

		//Локальная страница производства
		private BkvProductionPanel _bkvProductionPanel { get; set; }

		private Bkv.Diagnostic.WpfUserControls.DiagnosticPanel _diagnosticPanel { get; set; }
		private Bkv.Diagnostic.WpfUserControls.BkvDiagnosticPanel _ntpDiagnosticPanel { get; set; }
		#endregion

		public BkvOptions(ConfiguratorModel configModel, Bkv104 bkv104, NtpController BkvNtp) : base(OEM.Encs2, Localization.Interface)
		{
			_bkvProductionPanel = new BkvProductionPanel();
			_diagnosticPanel = new Bkv.Diagnostic.WpfUserControls.DiagnosticPanel();
			// Both the NTP diagnostic panel and the SNTP page receive the same controller
			// instance.
			_ntpDiagnosticPanel = new Bkv.Diagnostic.WpfUserControls.BkvDiagnosticPanel(BkvNtp);
			Options.Add(new BkvIec104ProtocolOptions(configModel, bkv104, $"Ethernet ({Localization.BasicSettings})", _bkvProductionPanel, _diagnosticPanel));
			Options.Add(new NtpProtocolOptions(configModel, BkvNtp, Localization.SntpDiagnostics, _ntpDiagnosticPanel));
		}
	}
}

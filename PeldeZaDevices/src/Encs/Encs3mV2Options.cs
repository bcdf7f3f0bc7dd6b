/*
 * Groups Ethernet, serial port and USB GT module option sets for the V2 variant. The alias selects
 * the V2 diagnostic view over other panels of the same name. The Ethernet and serial options share
 * one production panel. Only the Ethernet options receive that diagnostic panel. The USB options
 * use a separate GT diagnostic panel and an EncmController.
 */
using PeldeZa.Devices.Encs.Diagnostic.WpfUserControls;
using PeldeZa.Devices.Encs.Options;
using PeldeZa.Devices.Options;
using PeldeZa.Properties;
using DiagnosticPanel = PeldeZa.Devices.Encs.Diagnostic.Encs3m.Encs3mV2.View.DiagnosticPanel;

namespace PeldeZa.Devices.Encs
{
    public class Encs3mV2Options : DeviceMultiOption
    {
        private Encs3mProductionPanel _productionPanel { get; set; }
        private DiagnosticPanel _diagnosticPanel { get; set; }
        private EncsGtDiagnosticPanel _encsGtDiagnosticPanel { get; set; }
      
        public Encs3mV2Options(ConfiguratorModel configModel, Encs3mV2101 encs101, Encs3mV2104 encs104, EncmController encsGt) 
            : base(OEM.Encs3m_v3, Localization.Interface)
        {
            _productionPanel = new Encs3mProductionPanel();
            _diagnosticPanel = new DiagnosticPanel();
            _encsGtDiagnosticPanel = new EncsGtDiagnosticPanel();

            Options.Add( new Encs3mV2Iec104Options( configModel, encs104, $"Ethernet ({Localization.BasicSettings})", _productionPanel, _diagnosticPanel));
            Options.Add( new Encs3mV2Iec101Options( configModel, encs101, $"Serial Port ({Localization.BasicSettings})", _productionPanel));
            Options.Add( new Encs3mUsbOptions( configModel, encsGt, Localization.UsbGtModuleSettings, _encsGtDiagnosticPanel));
        }
    }
}

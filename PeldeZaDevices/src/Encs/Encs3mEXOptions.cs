/*
 * Groups the three connection variants of one device model, Ethernet, serial port and USB, under
 * one multi-option. One production panel is shared by all three, and one diagnostic panel is
 * shared by the Ethernet and USB options only. The USB options take the diagnostic panel before
 * the production panel.
 */
using PeldeZa.Devices.Options;
using PeldeZa.Properties;
using DiagnosticPanel = PeldeZa.Devices.Encs.Diagnostic.Encs3m.Encs3mEX.View.DiagnosticPanel;

namespace PeldeZa.Devices.Encs
{
    public class Encs3mEXOptions : DeviceMultiOption
    {
        private Encs3mProductionPanel _productionPanel { get; set; }
        private DiagnosticPanel _diagnosticPanel { get; set; }
      
        public Encs3mEXOptions(ConfiguratorModel configModel, Encs3mEX101 encs101, Encs3mEX104 encs104, Encs3mEX101Usb encsUsb) 
            : base(OEM.Encs3m_EX, Localization.Interface)
        {
            _productionPanel = new Encs3mProductionPanel();
            _diagnosticPanel = new DiagnosticPanel();

            Options.Add( new Encs3mEXIec104Options( configModel, encs104, "Ethernet", _productionPanel, _diagnosticPanel));
            Options.Add( new Encs3mEXIec101Options( configModel, encs101, "Serial Port", _productionPanel));
            Options.Add( new Encs3mEXIec101UsbOptions(configModel, encsUsb, "USB", _diagnosticPanel, _productionPanel));
        }
    }
}

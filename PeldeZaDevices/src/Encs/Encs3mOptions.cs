/*
 * Groups two basic-settings option sets, Ethernet and serial port, with a USB GT module option
 * set. One production panel is shared by the Ethernet and serial options. The USB options get a
 * separate GT diagnostic panel and are driven by an EncmController instead of the protocol
 * devices.
 */
using PeldeZa.Devices.Encs.Diagnostic.WpfUserControls;
using PeldeZa.Devices.Encs.Options;
using PeldeZa.Devices.Options;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs
{
    public class Encs3mOptions : DeviceMultiOption
    {
        private Encs3mProductionPanel _encs3mProductionPanel { get; set; }
        private EncsGtDiagnosticPanel _encsGtDiagnosticPanel { get; set; }

        public Encs3mOptions(ConfiguratorModel configModel, Encs101 encs101, Encs104 encs104, EncmController encsGt)
            :base(OEM.Encs3m_v1, Localization.Interface)
        {
            _encs3mProductionPanel = new Encs3mProductionPanel();
            _encsGtDiagnosticPanel = new EncsGtDiagnosticPanel();

            Options.Add(new Encs3mIec104Options(configModel, encs104, $"Ethernet ({Localization.BasicSettings})", _encs3mProductionPanel));
            Options.Add(new Encs3mIec101Options(configModel, encs101, $"Serial Port ({Localization.BasicSettings})", _encs3mProductionPanel));
            Options.Add(new Encs3mUsbOptions(configModel, encsGt, Localization.UsbGtModuleSettings, _encsGtDiagnosticPanel));
        }
    }
}

/*
 * Builds the device's option pages: one production panel is shared by the Ethernet and serial
 * pages, and only the Ethernet page also gets the diagnostic panel.
 */
using PeldeZa.Devices.Enmu.Diagnostic.View;
using PeldeZa.Devices.Options;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuOptions : DeviceMultiOption
    {
        private ProductionPanel _productionPanel { get; set; }
        private DiagnosticPanel _diagnosticPanel { get; set; }

        public EnmuOptions(ConfiguratorModel configModel,
            Enmu101 enmu101,
            Enmu104 enmu104) : base(OEM.EnmuD, Localization.Interface)
        {
            // Both panels are created first because the option pages take them in their
            // constructors.
            _productionPanel = new ProductionPanel();
            _diagnosticPanel = new DiagnosticPanel();
            Options.Add(new EnmuIec104Options(configModel, enmu104, "Ethernet", _productionPanel, _diagnosticPanel));
            Options.Add(new EnmuIec101Options(configModel, enmu101, "Serial Port", _productionPanel));
        }
    }
}

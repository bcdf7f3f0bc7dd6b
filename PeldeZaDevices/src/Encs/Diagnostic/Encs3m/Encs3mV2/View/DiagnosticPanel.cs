using PeldeZa.Devices.Encs.Diagnostic.WpfUserControls;

namespace PeldeZa.Devices.Encs.Diagnostic.Encs3m.Encs3mV2.View
{
    /// <summary>
    /// Diagnostic page of the ENCS-3m V2/V3 Ethernet option (Encs3mV2Options): the identification
    /// of the connected unit. The option hands it its controller with SetDevice.
    /// </summary>
    public class DiagnosticPanel : EncsIdentificationPanel
    {
    }
}

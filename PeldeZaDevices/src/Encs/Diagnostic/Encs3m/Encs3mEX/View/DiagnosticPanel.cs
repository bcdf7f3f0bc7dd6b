using PeldeZa.Devices.Encs.Diagnostic.WpfUserControls;

namespace PeldeZa.Devices.Encs.Diagnostic.Encs3m.Encs3mEX.View
{
    /// <summary>
    /// Diagnostic page of the ENCS-3m EX Ethernet and USB options (Encs3mEXOptions): the
    /// identification of the connected unit. The option hands it its controller with SetDevice.
    /// </summary>
    public class DiagnosticPanel : EncsIdentificationPanel
    {
    }
}

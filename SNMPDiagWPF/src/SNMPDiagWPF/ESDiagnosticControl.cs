namespace SNMPDiagWPF
{
    /// <summary>
    /// The diagnostics control in full mode: the view of ESDiagnosticGPSOnly with every page of the
    /// device polled, not only GPS.
    /// </summary>
    public class ESDiagnosticControl : ESDiagnosticGPSOnly
    {
        public ESDiagnosticControl()
        {
            ((ViewModel)DataContext).IsGPSOnly = false;
        }
    }
}

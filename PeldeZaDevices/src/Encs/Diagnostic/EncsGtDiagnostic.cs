namespace PeldeZa.Devices.Encs.Diagnostic
{
    /// <summary>
    /// What the GT module reports about itself: the diagnostic and test data replies and the
    /// journal, each filled by the controller (EncmController) from its replies.
    /// </summary>
    public class EncsGtDiagnostic
    {
        public EncsGtDiagnosticData DiagnosticData { get; } = new EncsGtDiagnosticData();

        public EncsGtDiagnosticData TestData { get; } = new EncsGtDiagnosticData();

        public EncsGtLogData LogData { get; } = new EncsGtLogData();
    }
}

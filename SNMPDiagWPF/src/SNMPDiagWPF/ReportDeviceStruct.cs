namespace SNMPDiagWPF
{
    /// <summary>
    /// What a GPS test run hands to the report (ViewModel.OnStop): the view model of the device and
    /// its fault slots.
    /// </summary>
    public class ReportDeviceStruct
    {
        public ReportDeviceStruct(ViewModel viewModel, LastErrorTime[] errors)
        {
            ViewModel = viewModel;
            Errors = errors;
        }

        public ViewModel ViewModel { get; }
        public LastErrorTime[] Errors { get; }
    }
}

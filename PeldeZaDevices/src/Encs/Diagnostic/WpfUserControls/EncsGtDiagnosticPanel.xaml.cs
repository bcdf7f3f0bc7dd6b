using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Diagnostic.WpfUserControls
{
    /// <summary>
    /// Diagnostic panel of the GT module on its USB link: reads its diagnostic and test data and its
    /// journal through the controller, and holds the modem terminal.
    /// </summary>
    public partial class EncsGtDiagnosticPanel : UserControl
    {
        private EncmController _device;

        public EncsGtDiagnosticPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when the USB option is chosen; the terminal attaches its handlers to the
        /// controller once.
        /// </summary>
        public void SetDevice(EncmController device)
        {
            if (ReferenceEquals(_device, device))
                return;

            _device = device;
            DataContext = _device.Diagnostic;
            CommandPanel.Diagnostic = _device.Diagnostic;
            TerminalPanel.SetDevice(_device.Terminal);
        }

        private void ReadDiagnosticClick(object sender, RoutedEventArgs e)
        {
            _device?.deviceMainOption?.SetConnection();
            _device?.GetDiagnosticAndTest();
        }

        private void ReadLogClick(object sender, RoutedEventArgs e)
        {
            _device?.deviceMainOption?.SetConnection();
            _device?.GetLogData();
        }
    }
}

using System;
using System.Windows;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Example host of ESDiagnosticGPSOnly: gives the control the address, connects and starts the
    /// polling; closing the window stops it.
    /// </summary>
    public partial class ESDiagnosticHostWindow : Window
    {
        public ESDiagnosticHostWindow()
        {
            InitializeComponent();
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            var vm = (ViewModel)Diagnostic.DataContext;
            Diagnostic.IP = AddressBox.Text;
            vm.InitCommand.Execute(null);
            vm.poolingDevice.Execute(null);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ((ViewModel)Diagnostic.DataContext).Current_CloseWindow();
        }
    }
}

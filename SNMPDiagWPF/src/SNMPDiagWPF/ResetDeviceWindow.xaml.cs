using System.Windows;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Asks for the device password and resets the device of the view model (DataContext) by DevID.
    /// </summary>
    public partial class ResetDeviceWindow : Window
    {
        public ResetDeviceWindow()
        {
            InitializeComponent();
        }

        public int DevID { get; set; }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            var vm = (ViewModel)DataContext;
            vm.Password = PasswordBox.Password;
            vm.ResetDevice(DevID);
            Close();
        }
    }
}

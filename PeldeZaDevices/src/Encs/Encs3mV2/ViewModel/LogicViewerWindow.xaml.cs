using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Логика взаимодействия для LogicViewerWindow.xaml
    /// </summary>
    public partial class LogicViewerWindow : Window
    {
        /// <summary>
        /// InitializeComponent builds the XAML tree; LogicEditor stays null until it runs.
        /// </summary>
        public LogicViewerWindow() => InitializeComponent();
    }
}

using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public partial class LogicViewerWindow : Window
    {
        public LogicViewerWindow()
        {
            // Loads the window layout defined in the matching XAML markup.
            InitializeComponent();
        }
    }
}

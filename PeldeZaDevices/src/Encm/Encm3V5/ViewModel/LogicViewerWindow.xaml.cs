using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Логика взаимодействия для LogicViewerWindow.xaml
    /// </summary>
    public partial class LogicViewerWindow : Window
    {
        /// <summary>
        /// Code-behind for a window whose whole content is the LogicEditor control named in its
        /// XAML.
        /// </summary>
        public LogicViewerWindow()
        {
            // Builds the XAML tree, so the LogicEditor field is null until this call returns.
            InitializeComponent();
        }
    }
}

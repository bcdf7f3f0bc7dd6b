using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Bkv.Diagnostic.WpfUserControls
{
    /// <summary>
    /// Service commands of the unit over IEC 104: time synchronisation, GPS receiver reset and
    /// the coordinates command. The IEC 104 option hands it the controller (SetDevice) when it
    /// becomes the chosen one.
    /// </summary>
    public partial class DiagnosticPanel : UserControl
    {
        private BkvController _device;

        public DiagnosticPanel()
        {
            InitializeComponent();
        }

        public void SetDevice(BkvController device)
        {
            _device = device;
            DataContext = _device;
        }

        private void SynchTimeClick(object sender, RoutedEventArgs e)
        {
            _device?.SynchTime();
        }

        private void ResetGpsClick(object sender, RoutedEventArgs e)
        {
            _device?.ResetGps();
        }

        private void SetCoordinatesClick(object sender, RoutedEventArgs e)
        {
            _device?.SetCoordinates();
        }
    }
}

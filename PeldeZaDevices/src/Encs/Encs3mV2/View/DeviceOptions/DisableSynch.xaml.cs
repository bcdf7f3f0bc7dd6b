using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для DisableSynch.xaml
    /// </summary>
    public partial class DisableSynch : UserControl
    {
        public DisableSynch()
        {
            // Builds the visual tree from DisableSynch.xaml; without it the control renders empty.
            InitializeComponent();
        }
    }
}

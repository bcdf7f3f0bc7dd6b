using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для Reserving.xaml
    /// </summary>
    public partial class Reserving : UserControl
    {
        public Reserving()
        {
            // The backup polling panel; its content comes from Reserving.xaml, loaded here.
            InitializeComponent();
        }
    }
}

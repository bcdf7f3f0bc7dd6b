/*
 * Code-behind for a WPF user control whose content is declared entirely in its XAML markup.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для DisableSynchHeader.xaml
    /// </summary>
    public partial class DisableSynchHeader : UserControl
    {
        public DisableSynchHeader()
        {
            // Loads the markup; named child elements exist only after this call.
            InitializeComponent();
        }
    }
}

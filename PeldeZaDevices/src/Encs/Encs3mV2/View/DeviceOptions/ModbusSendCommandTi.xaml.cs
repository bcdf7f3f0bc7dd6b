/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusSendCommandTi.xaml
    /// </summary>
    public partial class ModbusSendCommandTi : UserControl
    {
        public ModbusSendCommandTi()
        {
            // Builds the control's visual tree from the compiled markup.
            InitializeComponent();
        }

    }
}

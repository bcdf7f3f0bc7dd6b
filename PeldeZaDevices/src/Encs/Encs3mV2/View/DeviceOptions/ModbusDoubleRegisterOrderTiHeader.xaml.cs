/*
 * Code-behind for a second WPF user control, which is likewise built wholly from its XAML and has
 * no state or handlers.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusDoubleRegisterOrderTiHeader.xaml
    /// </summary>
    public partial class ModbusDoubleRegisterOrderTiHeader : UserControl
    {
        public ModbusDoubleRegisterOrderTiHeader()
        {
            // Builds the element tree from the compiled XAML; named elements exist only after this
            // call.
            this.InitializeComponent();
        }
    }
}

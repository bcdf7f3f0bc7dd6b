/*
 * Code-behind for a WPF user control that only loads its XAML-defined content and holds no state
 * or logic.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для ModbusDoubleRegisterOrderTi.xaml
    /// </summary>
    public partial class ModbusDoubleRegisterOrderTi : UserControl
    {
        public ModbusDoubleRegisterOrderTi()
        {
            // This must run in the constructor, or the XAML content is never built.
            this.InitializeComponent();
        }
    }
}

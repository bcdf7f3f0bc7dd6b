/*
 * Code-behind for the LogicDoParameterLogicTuTs WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для LogicDoParameterLogicTuTs.xaml
    /// </summary>
    public partial class LogicDoParameterLogicTuTs : UserControl
    {
        public LogicDoParameterLogicTuTs()
        {
            // Code that touches named child elements has to run after this call.
            InitializeComponent();
        }
        
    }
}

/*
 * Code-behind for the LogicDoParameterTuTs WPF user control; its constructor only builds the
 * declared element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для LogicDoParameterTuTs.xaml
    /// </summary>
    public partial class LogicDoParameterTuTs : UserControl
    {
        public LogicDoParameterTuTs()
        {
            // Named child elements are only available once this call returns.
            InitializeComponent();
        }
        
    }
}

/*
 * Code-behind for the Description WPF user control; its constructor only builds the declared
 * element tree.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для Description.xaml
    /// </summary>
    public partial class Description : UserControl
    {
        public Description()
        {
            // Any added constructor code that reads named elements must come after this call.
            InitializeComponent();
        }
        
    }
}

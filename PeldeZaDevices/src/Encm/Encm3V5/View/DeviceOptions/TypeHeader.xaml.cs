/*
 * Code-behind for the TypeHeader WPF user control, which has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для TypeHeader.xaml
    /// </summary>
    public partial class TypeHeader : UserControl
    {
        public TypeHeader()
        {
            // Named child elements stay null until this call returns.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the IEC 61850 client view. It only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850ClientView.xaml
    /// </summary>
    public partial class Iec61850ClientView : UserControl
    {
        public Iec61850ClientView()
        {
            InitializeComponent();
        }
    }
}

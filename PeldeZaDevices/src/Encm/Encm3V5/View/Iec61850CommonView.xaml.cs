/*
 * Code-behind for the IEC 61850 common view. It only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850CommonView.xaml
    /// </summary>
    public partial class Iec61850CommonView : UserControl
    {
        public Iec61850CommonView()
        {
            InitializeComponent();
        }
    }
}

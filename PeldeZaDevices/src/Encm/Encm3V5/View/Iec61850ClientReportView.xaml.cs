/*
 * Code-behind for the IEC 61850 client report view. It only loads the content defined in XAML.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850ClientReportView.xaml
    /// </summary>
    public partial class Iec61850ClientReportView : UserControl
    {
        public Iec61850ClientReportView()
        {
            InitializeComponent();
        }
    }
}

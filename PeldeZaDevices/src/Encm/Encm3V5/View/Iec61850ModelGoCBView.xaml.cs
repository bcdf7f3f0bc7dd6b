using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850ModelGoCBView.xaml
    /// </summary>
    public partial class Iec61850ModelGoCBView
    {
        /// <summary>
        /// Defined entirely in XAML; no code-behind logic.
        /// </summary>
        public Iec61850ModelGoCBView()
        {
            InitializeComponent();
        }
    }
}

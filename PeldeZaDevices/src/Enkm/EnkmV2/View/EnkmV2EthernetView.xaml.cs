/*
 * Code-behind for a user control that only loads its XAML layout and holds no state or logic of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для EnkmV2EthernetView.xaml
    /// </summary>
    public partial class EnkmV2EthernetView : UserControl
    {
        public EnkmV2EthernetView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the TimeoutAfterReceiveHeader WPF user control; it holds no logic beyond
 * building its declared element tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для TimeoutAfterReceiveHeader.xaml
    /// </summary>
    public partial class TimeoutAfterReceiveHeader : UserControl
    {
        public TimeoutAfterReceiveHeader()
        {
            InitializeComponent();
        }
        
    }
}

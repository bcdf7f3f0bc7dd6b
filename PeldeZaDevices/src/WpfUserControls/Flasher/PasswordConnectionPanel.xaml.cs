/*
 * Fills the user combo box from DeviceHelper.GetUsersList and preselects the first entry. Setting
 * SelectedIndex to 0 assumes that list is not empty.
 */
using PeldeZa.Encs.Common;
using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    /// <summary>
    /// Interaction logic for PasswordConnectionPanel.xaml
    /// </summary>
    public partial class PasswordConnectionPanel : UserControl
    {
        public PasswordConnectionPanel()
        {
            InitializeComponent();
            UserComboBox.ItemsSource = DeviceHelper.GetUsersList();
            UserComboBox.SelectedIndex = 0;
        }
    }
}

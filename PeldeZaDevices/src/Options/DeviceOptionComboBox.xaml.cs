/*
 * Shows a combo box of DeviceOption items, gives the selected item's main option and its position
 * in the list, and passes each selection change on through OptionComboBoxChanged so a parent can
 * read the new choice.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Options
{
    /// <summary>
    /// Interaction logic for DeviceOptionComboBox.xaml
    /// </summary>
    public partial class DeviceOptionComboBox : UserControl
    {
        public event EventHandler<EventArgs> OptionComboBoxChanged;

        public DeviceOptionComboBox()
        {
            InitializeComponent();
        }

        public DeviceMainOption GetDeviceMainOption()
        {
            // With nothing selected this returns null instead of casting.
            if (OptionComboBox.SelectedItem != null)
                return ((DeviceOption)OptionComboBox.SelectedItem).GetDeviceMainOption();

            return null;
        }

        public int GetDeviceCurrentOptionIndex()
        {
            return OptionComboBox.Items.IndexOf(OptionComboBox.SelectedItem);
        }

        private void OptionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sender and arguments are both null, so handlers must call back into this control to
            // learn the selection.
            OptionComboBoxChanged?.Invoke(null, null);
        }
    }
}

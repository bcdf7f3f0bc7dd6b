/*
 * Buttons on this WPF control forward production tasks, reading or writing a serial number and two
 * MAC addresses, to the flasher device held by a referenced view. Each handler casts that view's
 * FlasherDevice to Encs3mController and calls one method on it.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Interaction logic for DevicesProductionPanel.xaml
    /// </summary>
    public partial class DevicesProductionPanel : UserControl
    {
        /// <summary>
        /// Must be assigned before any button is clicked, since every handler dereferences it
        /// without a null check.
        /// </summary>
        public DevicesFlasherView DevicesFlasherViewRef
        {
            get;
            set;
        }

        public DevicesProductionPanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// If FlasherDevice is not an Encs3mController, this cast and each one below throws
        /// InvalidCastException.
        /// </summary>
        private void ReadSerialNumberClick(object sender, RoutedEventArgs e)
        {
            ((Encs3mController)DevicesFlasherViewRef.FlasherDevice).ReadSerialNumber();
        }

        private void WriteSerialNumberClick(object sender, RoutedEventArgs e)
        {
            ((Encs3mController)DevicesFlasherViewRef.FlasherDevice).WriteSerialNumber();
        }

        private void ReadMacAddresClick(object sender, RoutedEventArgs e)
        {
            ((Encs3mController)DevicesFlasherViewRef.FlasherDevice).ReadMacAddress1();
        }

        private void WriteMacAddresClick(object sender, RoutedEventArgs e)
        {
            ((Encs3mController)DevicesFlasherViewRef.FlasherDevice).WriteMacAddress1();
        }

        private void ReadMacAddres2Click(object sender, RoutedEventArgs e)
        {
            ((Encs3mController)DevicesFlasherViewRef.FlasherDevice).ReadMacAddress2();
        }

        private void WriteMacAddres2Click(object sender, RoutedEventArgs e)
        {
            ((Encs3mController)DevicesFlasherViewRef.FlasherDevice).WriteMacAddress2();
        }
    }
}

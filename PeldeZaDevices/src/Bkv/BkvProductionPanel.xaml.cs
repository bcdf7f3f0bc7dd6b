/*
 * Code-behind for the production panel: it shows the OEM name as the group header and forwards
 * each read or write button for serial number, MAC address and production settings to the
 * BkvController. SetDevice must be called before any click, because every handler uses _device
 * without a null check.
 */
using PeldeZa.Properties;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Bkv
{
	/// <summary>
	/// Логика взаимодействия для BkvProductionPanel.xaml
	/// </summary>
	public partial class BkvProductionPanel : UserControl
	{
		private BkvController _device;
		public BkvProductionPanel()
		{
			InitializeComponent();
			BkvGroupBox.Header = OEM.Encs2;
		}

		public void SetDevice(BkvController device)
		{
			_device = device;
			// The controller also becomes the binding source, so the panel's bindings read its
			// properties.
			DataContext = _device;
		}

		private void ReadSerialNumberClick(object sender, RoutedEventArgs e)
		{
			_device.ReadSerialNumber();
		}

		private void WriteSerialNumberClick(object sender, RoutedEventArgs e)
		{
			_device.WriteSerialNumber();
		}

		private void ReadMacAddresClick(object sender, RoutedEventArgs e)
		{
			_device.ReadMacAddress();
		}

		private void WriteMacAddresClick(object sender, RoutedEventArgs e)
		{
			_device.WriteMacAddress();
		}

		private void ReadProductionSettingsClick(object sender, RoutedEventArgs e)
		{
			_device.ReadProductionSettings();
		}

		private void WriteProductionSettingsClick(object sender, RoutedEventArgs e)
		{
			_device.WriteProductionSettings();
		}
	}
}

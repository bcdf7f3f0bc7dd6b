/*
 * Selects the TCP address of the device held by DeviceMainOption. Refresh discovers network
 * devices, filters them by the driver's DeviceTypeId, and lists address and serial pairs. Any
 * address set through IPAddressText disconnects the device before it is stored.
 */
using Es.Devices.Common.Network;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    /// <summary>
    /// Interaction logic for NtpConnectionPanel.xaml
    /// </summary>
    public partial class NtpConnectionPanel : UserControl
    {
        private DeviceMainOption _deviceMainOption;

        public ObservableCollection<IpAddressListItem> IPAddressList { get; set; }
        public string IPAddressText
        {
            get
            {
                return ((IDeviceTcp)_deviceMainOption.GetDevice()).tcpIPConnection.IPAddress;
            }
            set
            {
                // Disconnects before the empty check, so an empty value still drops the connection
                // but keeps the old address. Anything after the first space, such as the "(№…)"
                // suffix from ToString, is cut off.
                _deviceMainOption.Disconnect();
                if (!String.IsNullOrEmpty(value))
                {
                    ((IDeviceTcp)_deviceMainOption.GetDevice()).tcpIPConnection.IPAddress = value.Contains(' ') ? value.Split(' ')[0] : value;
                }
            }
        }

        public NtpConnectionPanel(DeviceMainOption deviceMainOption)
        {
            _deviceMainOption = deviceMainOption;
            InitializeComponent();
            IPAddressList = new ObservableCollection<IpAddressListItem>();
        }

        private void RefreshIPDevicesClick(object sender, RoutedEventArgs e)
        {
            UpdateIPAddressList();
        }

        private void DisconnectTcpButtonClick(object sender, RoutedEventArgs e)
        {
            _deviceMainOption.Disconnect();
        }

        private void UpdateIPAddressList()
        {
            IPAddressList.Clear();
            foreach (var item in GetSuggestions())
            {
                IPAddressList.Add(item);
            }
        }

        private IpAddressListItem[] GetSuggestions()
        {
            NetworkDevice[] devices = Network.Discover(50, 3);
            // A driver must exist for the type filter below. If SetDriver still leaves it null, no
            // device passes the filter.
            if (_deviceMainOption.GetDeviceDriver() == null)
            {
                _deviceMainOption.SetDriver();
            }

            return devices.Where(x => _deviceMainOption.GetDeviceDriver()?.DeviceTypeId.Contains(x.DeviceType) == true).SelectMany(x =>
            {
                string netbiosName = x.NetbiosName.TrimEnd(' ');
                // uint.MaxValue is treated as "no serial" and shown as "n/a". Names ending in
                // "BOOT" after trimming get "BOOT" as their label instead.
                string serial = x.SerialNumber == uint.MaxValue ? "n/a" : x.SerialNumber.ToString();

                if (netbiosName.EndsWith("BOOT"))
                {
                    return new[] { new IpAddressListItem(x.IPAddress.ToString(), "BOOT") };
                }
                return new[] { new IpAddressListItem(x.IPAddress.ToString(), serial) };
            }).ToArray();
        }

        /// <summary>
        /// Applies the typed field text through the IPAddressText setter, disconnecting the device
        /// on every call.
        /// </summary>
        public void UpdateIPAddress()
        {
            IPAddressText = IPAddressField.Text;
        }
    }
}

/*
 * Lists, in a combo box, the USB devices whose type is in a given filter, and keeps the path of
 * the chosen one. InitPanel must run before any listing, because UpdateList calls SetDeviceAccess
 * on the owning option. The list is rebuilt at start, on the refresh button and whenever the USB
 * detector reports changes. GetPath copies the stored path onto a UsbDevice instance before
 * returning it.
 */
using PeldeZa.Devices.Options;
using PeldeZa.Devices.Production.Options;
using Es.Devices.Common.Usb;
using Es.IO.Usb;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    /// <summary>
    /// Логика взаимодействия для UsbConnectionPanel.xaml
    /// </summary>
    public partial class UsbConnectionPanel : UserControl
    {
        #region Fields

        private DeviceMainOption _deviceMainOption;
        private UsbDevice _encsHid;
        string _path = String.Empty;
        UsbDeviceType[] _filter;

        #endregion


        #region Properties

        public string DevicePath
        {
            get
            {
                // Reading the path through GetPath also writes it to the panel's UsbDevice.
                _path = GetPath();
                return _path;
            }
        }

        #endregion


        #region Public methods
        
        public UsbConnectionPanel()
        {
            InitializeComponent();
        }

        public UsbConnectionPanel(DeviceMainOption deviceMainOption, UsbDeviceType[] hidModels)
        {
            InitializeComponent();
            InitPanel(deviceMainOption, hidModels);
        }

        public void InitPanel(DeviceMainOption deviceMainOption, UsbDeviceType[] hidModels)
        {
            _deviceMainOption = deviceMainOption;
            DataContext = this;
            InitUsb(hidModels);
        }
        
        public void InitUsb(UsbDeviceType[] DeviceType)
        {
            _filter = DeviceType;
            _encsHid = new UsbDevice();

            // The combo box is filled before subscribing, so the panel shows devices without
            // waiting for a detector event.
            UpdateList();

            UsbDeviceDetector.DevicesUpdated += (sender, e) => UpdateList();
        }

        private void RefreshUsbDevicesClick(object sender, RoutedEventArgs e)
        {
            UpdateList();
        }

        private void UpdateList()
        {
            var newItems = new List<UsbDeviceSelectorItem>();

            try
            {
                foreach (var device in UsbDeviceDetector.Devices.Where(x => _filter.Contains(x.Type)))
                {
                    newItems.Add(new UsbDeviceSelectorItem(device));
                }

                // A placeholder entry keeps the combo box from being empty when no matching device
                // is present.
                if (newItems.Count == 0)
                {
                    newItems.Add(UsbDeviceSelectorItem.Empty);
                }
            }
            catch (Exception ex)
            {
                // After an exception the list may be partial or empty; it is still assigned below.
                AppServices.Log.Write(ex);
            }

            UsbDevicesComboBox.ItemsSource = newItems;

            // The first item becomes the current choice and supplies the path; with no matching
            // device, that item is the placeholder.
            if (UsbDevicesComboBox.Items.Count != 0)
            {
                UsbDevicesComboBox.SelectedItem = UsbDevicesComboBox.Items[0];
                _path = ((UsbDeviceSelectorItem)UsbDevicesComboBox.SelectedItem).Path;
            }

            _deviceMainOption.SetDeviceAccess();
        }

        public bool GetDeviceAccess()
        {
            // Access depends only on a non-empty path; a null stored path makes GetPath return an
            // empty string, so it gives no access.
            return GetPath() != "";
        }

        public string GetPath()
        {
            if (_path != null)
            {
                return _encsHid.Path = _path;
            }
            {
                return String.Empty;
            }
        }

        private void UsbDevicesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _deviceMainOption.SetDeviceAccess();
            // A null selection, such as while ItemsSource is being replaced, leaves the previous
            // path in place.
            if (UsbDevicesComboBox.SelectedItem != null)
                _path = ((UsbDeviceSelectorItem)UsbDevicesComboBox.SelectedItem).Path;
        }

        #endregion
    }
}

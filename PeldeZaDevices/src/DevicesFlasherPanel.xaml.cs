/*
 * Hosts the buttons that switch the configurator between its configuration, production and
 * diagnostic panels, and the buttons that read the serial number, read settings and write settings
 * through the current device option. All shared state lives in the ConfiguratorSettings model.
 * Panel switches set its CurrentPanelType and CurrentPanel. The production and diagnostic panels
 * are fetched from its DeviceMainOption on each access rather than stored here. The configuration
 * panel is the only child this class creates, and InitConfiguratorSettings must run after
 * ConfiguratorSettings is assigned so that the child sees the same model.
 */
using PeldeZa.Devices.Encs.Encs3m.Model;
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using Belvovex.Common;
using PeldeZa.Properties;
using System.Windows.Threading;
using Microsoft.Win32;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Enmu.Model;
using System.Windows.Interop;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Логика взаимодействия для DevicesFlasherPanel.xaml
    /// </summary>
    public partial class DevicesFlasherPanel : UserControl
    {
        public ConfiguratorModel ConfiguratorSettings { get; set; }

        public DevicesConfigPanel devicesConfigPanel { get; set; }
        /// <summary>
        /// Read on each access, so it follows whichever DeviceMainOption is current; it yields null
        /// when either the settings or the option is null.
        /// </summary>
        public UserControl devicesProductionPanel
        {
            get
            {
                return ConfiguratorSettings?.DeviceMainOption?.GetProductionPanel;
            }
        }
        public UserControl devicesDiagnosticPanel
        {
            get
            {
                return ConfiguratorSettings?.DeviceMainOption?.GetDiagnosticPanel;
            }
        }


        /// <summary>
        /// Both update methods do nothing when the settings or the option is null, because of the
        /// null-conditional chain.
        /// </summary>
        public void UpdateProductionPanel()
        {
            ConfiguratorSettings?.DeviceMainOption?.UpdateProductionPanel();
        }
        public void UpdateDiagnosticPanel()
        {
            ConfiguratorSettings?.DeviceMainOption?.UpdateDiagnosticPanel();
        }
        public DevicesFlasherPanel()
        {
            InitializeComponent();
            DataContext = devicesConfigPanel;

            // The child panel is built while ConfiguratorSettings is still unassigned, so the
            // value copied here is null until InitConfiguratorSettings copies it again.
            devicesConfigPanel = new DevicesConfigPanel();
            devicesConfigPanel.ConfiguratorSettings = ConfiguratorSettings;

        }

        /// <summary>
        /// Pushes the current model into the configuration panel and only then lets it initialize,
        /// so the panel initializes against the assigned model.
        /// </summary>
        public void InitConfiguratorSettings()
        {
            this.devicesConfigPanel.ConfiguratorSettings = ConfiguratorSettings;
            
            this.devicesConfigPanel.InitConfiguratorSettings();

        }

        private void DevicesSettingsClick(object sender, RoutedEventArgs e)
        {
            this.ConfiguratorSettings.CurrentPanelType = PanelType.Configuration;
            this.ConfiguratorSettings.CurrentPanel = this.devicesConfigPanel;
        }

        private void DevicesProductionClick(object sender, RoutedEventArgs e)
        {
            this.ConfiguratorSettings.CurrentPanelType = PanelType.Production;
            // If no device option is selected, the getter yields null and CurrentPanel becomes
            // null as well.
            this.ConfiguratorSettings.CurrentPanel = this.devicesProductionPanel;
        }

        private void DevicesDiagnosticClick(object sender, RoutedEventArgs e)
        {
            this.ConfiguratorSettings.CurrentPanelType = PanelType.Diagnostic;
            this.ConfiguratorSettings.CurrentPanel = this.devicesDiagnosticPanel;
        }

        /// <summary>
        /// Called at the start of every read and write action so that no device view model keeps
        /// polling while the operation runs.
        /// </summary>
        private void EndPolling()
        {
            foreach (var viewModel in ConfiguratorSettings.ListDeviceViewModel)
            {
                viewModel.EndPolling();
            }
        }
        
        private void ReadSerialNumberClick(object sender, RoutedEventArgs e)
        {
            // Dispatcher.Invoke is synchronous, so the click handler returns only after the queued
            // read has finished.
            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                EndPolling();
                ConfiguratorSettings.DeviceMainOption.ReadSerialNumber();

            }));            
        }


        private void ReadSettingsClick(object sender, RoutedEventArgs e)
        {
            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                EndPolling();
                ConfiguratorSettings.DeviceMainOption.ReadSettings();

            }));
        }

        private void WriteSettingsClick(object sender, RoutedEventArgs e)
        {
            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                EndPolling();
                // With no device selected, the write stops here, but polling has already been
                // ended by then.
                if(ConfiguratorSettings.SelectedDeviceViewModel == null)
                {
                    return;
                }
                DeviceViewModel selDevice = ConfiguratorSettings.GetCurrentSelectedDeviceViewModel();
                // The write is refused when the selected device's version does not match the
                // active device option, and both names are shown in the message.
                if (!ConfiguratorSettings.DeviceMainOption.DeviceEquals( selDevice.deviceInfo.version))
                {
                    MessageBox.Show(string.Format("{0} ({1} -> {2})", Localization.WriteSettingsInDifferentIedTypeError,
                        selDevice.DeviceName, ConfiguratorSettings.DevicesOptions.SubName));
                    return;
                }

                // The view-model check runs before the model check; the first non-empty message is
                // shown and aborts the write.
                string error = selDevice.CheckViewModel();
                if (!string.IsNullOrEmpty(error))
                {
                    MessageBox.Show(string.Format("{0}", error));
                    return;
                }
                error = selDevice.CheckModel();
                if (!string.IsNullOrEmpty(error))
                {
                    MessageBox.Show(string.Format("{0}",error));
                    return;
                }
                // обновляем дату перед записью

                selDevice.deviceInfo.Date = new DeviceDate(DateTime.Now);

                // The date is stamped only after both checks pass, so a rejected write leaves the
                // device's date unchanged.
                ConfiguratorSettings.DeviceMainOption.WriteSettings(selDevice);
            }));
        }
    }
}

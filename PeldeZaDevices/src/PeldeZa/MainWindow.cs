using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Devices;
using PeldeZa.Devices.Bkv.Options;
using PeldeZa.Devices.Encm;
using PeldeZa.Devices.Encs;
using PeldeZa.Devices.Enmu;
using PeldeZa.Devices.Options;

namespace PeldeZa
{
    /// <summary>
    /// The main window: the flasher view (options, identification, toolbar, log, status bar) with
    /// the connection choice in its options area, the current panel (device tree, production or
    /// diagnostics) and the editor of the selected tree node.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow(MainViewModel main)
        {
            Title = "PeldeZa " + AppServices.AppVersion;
            Width = 1280;
            Height = 800;

            var view = new DevicesFlasherView();
            var cfg = new ConfiguratorModel();
            main.Configurator.model = cfg;
            view.ConfiguratorSettings = cfg;

            // The families and, inside each, the ways to reach it, fed from the view's controllers.
            var options = new DeviceMultiOption(Properties.Localization.Ied, Properties.Localization.Interface);
            options.Options.Add(new Encs3mOptions(cfg, view.encs101, view.encs104, view.enkm));
            options.Options.Add(new Encs3mV2Options(cfg, view.encs3mV2101, view.encs3mV2104, view.enkm));
            options.Options.Add(new Encs3mEXOptions(cfg, view.encs3mEX101, view.encs3mEX104, view.encs3mEX101Usb));
            options.Options.Add(new Encm3V5Options(cfg, view.encm3V5101, view.encm3V5104, view.encm3V5101Usb));
            options.Options.Add(new BkvOptions(cfg, view.bkv104, view.bkvNtp));
            options.Options.Add(new EnmuOptions(cfg, view.enmu101, view.enmu104));
            options.Options.Add(new EnkmV2Options(cfg, view.enkmEthernet, view.enkmSerial));
            cfg.DevicesOptions = options;

            view.InitConfiguratorSettings();

            // The options area: the family, its connection, and the connection's panel.
            var optionsArea = new StackPanel();
            optionsArea.Children.Add(options.Panel);
            optionsArea.Children.Add(Bound(cfg, "DevicesOptions.SelectedOption.Panel"));
            optionsArea.Children.Add(Bound(cfg, "DevicesOptions.SelectedOption.SelectedOption.Panel"));
            view.DevicesOptionsContentControl.Content = optionsArea;

            foreach (var family in options.Options)
                family.SetDeviceCurrentOptionIndex(0);
            options.SetDeviceCurrentOptionIndex(0);

            cfg.CurrentPanel = view.devicesFlasherPanel.devicesConfigPanel;
            cfg.CurrentPanelType = PanelType.Configuration;

            var layout = new Grid();
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(420) });
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(320) });
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var currentPanel = Bound(cfg, "CurrentPanel");
            var nodeEditor = Bound(cfg, "SelectedNodeViewModel.Panel");
            Grid.SetColumn(currentPanel, 1);
            Grid.SetColumn(nodeEditor, 2);
            layout.Children.Add(view);
            layout.Children.Add(currentPanel);
            layout.Children.Add(nodeEditor);
            Content = layout;
        }

        /// <summary>
        /// Writes an exception to the exception log.
        /// </summary>
        public void LogToFile(System.Exception exception)
        {
            AppServices.Log.Write(exception);
        }

        private static ContentControl Bound(ConfiguratorModel cfg, string path)
        {
            var control = new ContentControl();
            control.SetBinding(ContentControl.ContentProperty, new Binding(path) { Source = cfg });
            return control;
        }
    }
}

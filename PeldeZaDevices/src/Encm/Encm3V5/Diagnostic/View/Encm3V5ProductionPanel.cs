using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PeldeZa.Devices.Encm.Encm3V5.Diagnostic.View
{
    /// <summary>
    /// Производственная панель ЭНКМ-3 v5: серийный номер и аппаратные опции (Encm3V5ProductionHardwarePanel)
    /// </summary>
    public class Encm3V5ProductionPanel : UserControl
    {
        private Encm3V5Controller _device;
        private readonly Encm3V5ProductionHardwarePanel _hardwarePanel = new Encm3V5ProductionHardwarePanel();

        public Encm3V5ProductionPanel()
        {
            var panel = new StackPanel { Margin = new Thickness(5) };

            var serial = new Grid();
            serial.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            serial.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            serial.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            serial.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var label = new TextBlock { Text = "Serial number", Margin = new Thickness(3), VerticalAlignment = VerticalAlignment.Center };
            var read = new Button { Content = "Read", Margin = new Thickness(3) };
            read.Click += (s, e) => _device?.ReadSerialNumber();
            var text = new TextBox { Margin = new Thickness(3) };
            text.SetBinding(TextBox.TextProperty, new Binding("deviceInformation.serialNumber"));
            var write = new Button { Content = "Write", Margin = new Thickness(3) };
            write.Click += (s, e) => _device?.WriteSerialNumber();

            Grid.SetColumn(read, 1);
            Grid.SetColumn(text, 2);
            Grid.SetColumn(write, 3);
            serial.Children.Add(label);
            serial.Children.Add(read);
            serial.Children.Add(text);
            serial.Children.Add(write);

            panel.Children.Add(serial);
            panel.Children.Add(_hardwarePanel);
            Content = panel;
        }

        public void SetDevice(Encm3V5Controller device)
        {
            _device = device;
            DataContext = device;
            _hardwarePanel.SetDevice(device);
        }
    }
}

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PeldeZa.Devices.Encm.Encm3V5.Diagnostic.View
{
    /// <summary>
    /// Панель диагностики ЭНКМ-3 v5: диагностика портов и каналов, тестовые данные, диагностика
    /// модема GSM и таблица NAT; команды уходят в контроллер подключения.
    /// </summary>
    public class Encm3V5DiagnosticPanel : UserControl
    {
        private Encm3V5Controller _device;

        public Encm3V5DiagnosticPanel()
        {
            var panel = new StackPanel { Margin = new Thickness(5) };

            var buttons = new WrapPanel();
            buttons.Children.Add(NewButton("Diagnostics", () => _device?.DiagnosticCommand(Enumerable.Range(1, 16).Select(i => (byte)i).ToList())));
            buttons.Children.Add(NewButton("Test", () => _device?.TestCommand()));
            buttons.Children.Add(NewButton("GSM", () => _device?.GsmDiagnosticCommand()));
            buttons.Children.Add(NewButton("NAT", () =>
            {
                if (_device == null) return;
                _device.NatClass.ReadAll();
                _device.ReadNatEntryDataCommand();
            }));
            panel.Children.Add(buttons);

            panel.Children.Add(NewGrid("Diagnostic.ListEthPort"));
            panel.Children.Add(NewGrid("Diagnostic.ListChannels"));

            var test = new TextBlock { Margin = new Thickness(3), TextWrapping = TextWrapping.Wrap };
            test.SetBinding(TextBlock.TextProperty, new Binding("Test.DataString"));
            panel.Children.Add(test);

            var gsm = new TextBlock { Margin = new Thickness(3) };
            gsm.SetBinding(TextBlock.TextProperty, new MultiBinding
            {
                StringFormat = "SIM {0}, CSQ {1}, {2} {3}",
                Bindings =
                {
                    new Binding("GsmDiagnostic.DiagnosticData.Sim"),
                    new Binding("GsmDiagnostic.DiagnosticData.SignalLevel"),
                    new Binding("GsmDiagnostic.DiagnosticData.Operator"),
                    new Binding("GsmDiagnostic.DiagnosticData.Ip"),
                }
            });
            panel.Children.Add(gsm);

            panel.Children.Add(NewGrid("NatClass.Entries"));

            Content = new ScrollViewer { Content = panel };
        }

        private static Button NewButton(string text, System.Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(3), MinWidth = 80 };
            button.Click += (s, e) => action();
            return button;
        }

        private static DataGrid NewGrid(string path)
        {
            var grid = new DataGrid { Margin = new Thickness(3), IsReadOnly = true, AutoGenerateColumns = true };
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(path));
            return grid;
        }

        public void SetDevice(Encm3V5Controller device)
        {
            _device = device;
            DataContext = device;
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// The ports page: the serial ports and the UDP polling ports (DataContext: EnmuViewModel).
    /// </summary>
    public class PortsView : UserControl
    {
        public PortsView()
        {
            var panel = new StackPanel { Margin = new Thickness(4) };
            var uarts = new DataGrid { AutoGenerateColumns = false, Margin = new Thickness(2) };
            uarts.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("AsyncPorts.ListAsyncPorts"));
            uarts.Columns.Add(new DataGridTextColumn { Header = Localization.Port, Binding = new Binding("Name"), IsReadOnly = true });
            uarts.Columns.Add(new DataGridTextColumn { Header = "Baudrate", Binding = new Binding("Baudrate") });
            uarts.Columns.Add(new DataGridTextColumn { Header = "Parity", Binding = new Binding("Parity") });
            uarts.Columns.Add(new DataGridCheckBoxColumn { Header = "Synch", Binding = new Binding("Synch") });
            uarts.Columns.Add(new DataGridTextColumn { Header = "RS485 delay", Binding = new Binding("Rs485DelayString") });
            uarts.Columns.Add(new DataGridTextColumn { Header = "RxTRG", Binding = new Binding("RxTrgString") });
            panel.Children.Add(uarts);
            var udp = new DataGrid { AutoGenerateColumns = false, Margin = new Thickness(2) };
            udp.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("UdpPorts.ListUdpPorts"));
            udp.Columns.Add(new DataGridTextColumn { Header = Localization.Port, Binding = new Binding("Name"), IsReadOnly = true });
            udp.Columns.Add(new DataGridTextColumn { Header = "IP broadcast", Binding = new Binding("IP_broadcast.IPstring") });
            udp.Columns.Add(new DataGridTextColumn { Header = "Local port", Binding = new Binding("LocalPort") });
            udp.Columns.Add(new DataGridTextColumn { Header = "Remote port", Binding = new Binding("RemotePort") });
            udp.Columns.Add(new DataGridCheckBoxColumn { Header = "VLAN", Binding = new Binding("UseVlan") });
            udp.Columns.Add(new DataGridTextColumn { Header = "VLAN ID", Binding = new Binding("VlanString") });
            panel.Children.Add(udp);
            Content = new ScrollViewer { Content = panel, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private static void AddRow(Panel panel, string label, string path)
        {
            var row = new DockPanel { Margin = new Thickness(2) };
            row.Children.Add(new TextBlock { Text = label, Width = 200 });
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            row.Children.Add(box);
            panel.Children.Add(row);
        }
    }
}

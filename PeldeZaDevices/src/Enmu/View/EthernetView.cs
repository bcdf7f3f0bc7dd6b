using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// The network page: address, mask and gateway of each LAN (DataContext: EnmuViewModel).
    /// </summary>
    public class EthernetView : UserControl
    {
        public EthernetView()
        {
            var panel = new StackPanel { Margin = new Thickness(4) };
            var grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = false, Margin = new Thickness(2) };
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("NetWorkLans.ListNetWorkLans"));
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.Name, Binding = new Binding("Name"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.IpAddress, Binding = new Binding("MyIP.IPstring") });
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.SubnetMask, Binding = new Binding("Subnet.IPstring") });
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.Gateway, Binding = new Binding("Gateway.IPstring") });
            panel.Children.Add(grid);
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
